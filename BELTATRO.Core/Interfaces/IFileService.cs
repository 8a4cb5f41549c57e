/*
 * Combines file operations on server paths (existence checks, folders, upload, download and
 * streams) with the attachment-record operations of the data-access interface, returning
 * FileAttach models instead of a DataTable.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Models;
using System.Collections.ObjectModel;
using System.IO;

namespace BELTATRO.Core.Interfaces
{
    public interface IFileService
    {
        bool isExistFile(string fileName);

        void MakeFolder(string path, string folderName);

        /// <summary>
        /// Returns a bool where the other file operations return nothing or a stream.
        /// </summary>
        bool UploadFile(string serverPath, string serverFileName, string localPath, string localFileName);

        FileStream DownloadFile(string path, string fileName);

        Stream GetFileByStream(string filePath);

        /// <summary>
        /// Takes the FileAttach model, where the data-access delete takes only its id.
        /// </summary>
        void DeleteFileAttach(FileAttach fileAttach);

        int InsertFileAttach(int referenceID, string referenceTable, FileAttach fileAttach, int appUserID);

        ObservableCollection<FileAttach> GetFileAttachList(int referenceID, string referenceTable, Code fileAttachType);
    }
}
