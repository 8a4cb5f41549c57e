/*
 * Describes one attached file as observable properties: where it is stored, its name parts, size,
 * a type code, and a table-name and ID pair naming the record it belongs to. Each setter stores
 * the value and then calls the inherited OnPropertyChanged, with no equality check. It can also
 * carry a list of further FileAttach objects.
 */
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Models
{
    public class FileAttach : Classes.DomainObject
    {
        #region Variables
        private int _fileAttachID;
        private string _referenceTable;
        private int _referenceID;
        private Core.Codes.Code _fileAttachType;
        private string _filePath;
        private string _fileName;
        private string _extension;
        private double _fileSize;
        private ObservableCollection<FileAttach> _fileAttachList;
        private string _originalFileName;

        #endregion

        #region Properties
        public int FileAttachID
        {
            get => _fileAttachID;
            set
            {
                _fileAttachID = value;
                OnPropertyChanged(nameof(FileAttachID));
            }
        }
        /// <summary>
        /// ReferenceTable and ReferenceID are set independently, and nothing here keeps the pair
        /// consistent. ReferenceID stays 0 until it is assigned.
        /// </summary>
        public string ReferenceTable
        {
            get => _referenceTable;
            set
            {
                _referenceTable = value;
                OnPropertyChanged(nameof(ReferenceTable));
            }
        }
        public int ReferenceID
        {
            get => _referenceID;
            set
            {
                _referenceID = value;
                OnPropertyChanged(nameof(ReferenceID));
            }
        }
        public Core.Codes.Code FileAttachType
        {
            get => _fileAttachType;
            set
            {
                _fileAttachType = value;
                OnPropertyChanged(nameof(FileAttachType));
            }
        }
        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                OnPropertyChanged(nameof(FilePath));
            }
        }
        /// <summary>
        /// FileName, OriginalFileName and Extension are separate strings. None of them is derived
        /// from another or from FilePath.
        /// </summary>
        public string FileName
        {
            get => _fileName;
            set
            {
                _fileName = value;
                OnPropertyChanged(nameof(FileName));
            }
        }
        public string Extension
        {
            get => _extension;
            set
            {
                _extension = value;
                OnPropertyChanged(nameof(Extension));
            }
        }
        /// <summary>
        /// Stored as a double with no unit or range check, so a negative value is accepted.
        /// </summary>
        public double FileSize
        {
            get => _fileSize;
            set
            {
                _fileSize = value;
                OnPropertyChanged(nameof(FileSize));
            }
        }
        /// <summary>
        /// Unlike the list properties in AppUser and Menu, this one is not created on demand and
        /// reads as null until assigned. Its items are FileAttach objects, so attachments can nest.
        /// </summary>
        public ObservableCollection<FileAttach> FileAttachList
        {
            get => _fileAttachList;
            set
            {
                _fileAttachList = value;
                OnPropertyChanged(nameof(FileAttachList));
            }
        }
        public string OriginalFileName
        {
            get => _originalFileName;
            set
            {
                _originalFileName = value;
                OnPropertyChanged(nameof(OriginalFileName));
            }
        }
        #endregion
    }
}
