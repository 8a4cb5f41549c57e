/*
 * Wraps one WebDAV resource for folder creation, uploads, stream reads and deletes, and maps
 * file-attachment rows from the file data layer into FileAttach models. The constructor builds a
 * single WebdavSession from application settings and one Resource on top of it, which every WebDAV
 * method then shares. Server paths get a "/" and local paths a "\" appended when the separator is
 * missing. DeleteFileAttach ties both sides together by removing the stored file and then its
 * database row.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Infra.Model;
using BELTATRO.Core.Interfaces;
using Prism.Services.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using BELTATRO.Core.Models;
using System.Net;
using Independentsoft.Webdav;

namespace BELTATRO.Infra.Services {
    public class FileService : ServiceBase, IFileService {

        IDialogService _dialogService;
        IFileDAL _fileDAL;
        AppConfig _appConfig;
        NetworkCredential _credential;
        WebdavSession _session;
        Resource _resource;
        FileAttachTypeCodes _fileAttachTypeCodes;
        public event PropertyChangedEventHandler PropertyChanged;

        public FileService(IDialogService dialogService, AppConfig appConfig, IFileDAL fileDAL, FileAttachTypeCodes fileAttachTypeCodes ) {
            _dialogService = dialogService;
            _appConfig = appConfig;
            _fileDAL = fileDAL;
            _fileAttachTypeCodes = fileAttachTypeCodes;

            // Credentials come from the WebdavUserName and WebdavPassword app settings; a missing
            // key yields null here rather than an error.
            _credential = new NetworkCredential(ConfigurationManager.AppSettings["WebdavUserName"],
                                                            ConfigurationManager.AppSettings["WebdavPassword"]);

            _session = new WebdavSession(_credential);
            _resource = new Resource(_session);

        }

        // 폴더 생성
        // path : 생성할 폴더까지의 경로
        // folderName : 폴더 명
        public void MakeFolder(string path, string folderName) {
            // Appends "/" only when it is missing, so "a/b" and "a/b/" with folderName "c" both
            // give "a/b/c". An existing folder is not created again.
            if (!path.EndsWith("/")) {
                path += "/";
            }
            bool exist = _resource.Exists(path + folderName);

            if (!exist)
                _resource.CreateFolder(path + folderName);
        }

        // 파일 업로드
        // serverPath : 서버 업로드 경로
        // serverFileName : 서버 업로드 후 파일이름
        // localPath : 로컬 파일 경로
        // localFileName : 로컬 파일 이름
        // 로컬 파일을 서버에 업로드
        public bool UploadFile(string serverPath, string serverFileName, string localPath, string localFileName) {

            // Example: serverPath "docs", serverFileName "7_x.pdf", localPath "C:\tmp",
            // localFileName "x.pdf" uploads "C:\tmp\x.pdf" to "docs/7_x.pdf". Any exception turns
            // into false, so the caller learns whether it failed but not why.
            if (!serverPath.EndsWith("/")) {
                serverPath += "/";
            }
            if (!localPath.EndsWith("\\")) {
                localPath += "\\";
            }
            try {
                _resource.UploadFile(serverPath + serverFileName, localPath + localFileName);

                return true;
            }
            catch (Exception) {

                return false;
            }

        }

        private static void UploadProgress(object sender, ProgressEventArgs e) {
            Console.WriteLine(e.Progress);

            if (e.IsComplete) {

            }

        }

        public FileStream DownloadFile(string path, string fileName) {
            return null;
        }

        public Stream GetFileByStream(string filePath) {
            // The path is used exactly as given, with no separator handling; the caller owns the
            // returned stream and has to dispose it.
            return _resource.GetInputStream(filePath);

        }

        /// <summary>
        /// fileName must be the full server path, since it goes straight to Exists.
        /// </summary>
        public bool isExistFile(string fileName) {
            if (_resource.Exists(fileName))
                return true;
            else
                return false;
        }

        public void DeleteFile(string serverFilePath, string serverFileName) {
            try {
                // Any exception from joining or deleting is caught and dropped, so
                // DeleteFileAttach still goes on to the database delete.
                if (!serverFilePath.EndsWith("/")) {
                    serverFilePath += "/";
                }
                _resource.Delete(serverFilePath + serverFileName);

            }
            catch (Exception) {

            }

        }

        public void DeleteFileAttach(FileAttach fileAttach) {
            // Builds the stored name as FileAttachID, "_", FileName and Extension, with no dot
            // added: ID 42, "report" and ".pdf" give "42_report.pdf".
            DeleteFile(fileAttach.FilePath, fileAttach.FileAttachID.ToString() + "_" + fileAttach.FileName + fileAttach.Extension);

            _fileDAL.DeleteFileAttach(fileAttach.FileAttachID);

        }

        public int InsertFileAttach(int referenceID, string referenceTable, FileAttach fileAttach, int appUserID) {
            return _fileDAL.InsertFileAttach(referenceID, referenceTable, fileAttach, appUserID);
        }

        public ObservableCollection<FileAttach> GetFileAttachList(int referenceID, string referenceTable, Code fileAttachType) {
            ObservableCollection<FileAttach> fileAttachs = new ObservableCollection<FileAttach>();
            DataTable dataTable = _fileDAL.GetFileAttachList(referenceID, referenceTable, fileAttachType);

            foreach (DataRow dr in dataTable.Rows) {
                FileAttach fileAttach = new FileAttach();
                fileAttach.FileAttachID = dr.Field<int>("file_attach_id");
                fileAttach.ReferenceTable = dr.Field<string>("reference_table");
                fileAttach.ReferenceID = dr.Field<int>("reference_id");
                // A DBNull file_attach_type_id turns into an empty string, so the lookup runs only
                // for a real value. An ID missing from FileAttachTypeCodes leaves FileAttachType
                // null.
                if(!string.IsNullOrEmpty(dr["file_attach_type_id"].ToString())) {
                    fileAttach.FileAttachType = _fileAttachTypeCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int>("file_attach_type_id"));
                }
                fileAttach.FilePath = dr.Field<string>("file_path");
                fileAttach.FileName = dr.Field<string>("file_name");
                fileAttach.Extension = dr.Field<string>("extension");
                // file_size is read as decimal and converted to double through its string form.
                fileAttach.FileSize = double.Parse(dr.Field<decimal>("file_size").ToString());

                fileAttachs.Add(fileAttach);
            }
            return fileAttachs;
        }
    }
}
