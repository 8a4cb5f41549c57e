/*
 * Declares storage of file-attachment records keyed by a reference id plus a reference table name,
 * with listing also filtered by an attachment-type Code.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Models;
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface IFileDAL
    {
        void DeleteFileAttach(int fileAttachID);

        int InsertFileAttach(int referenceID, string referenceTable, FileAttach fileAttach, int appUserID);

        DataTable GetFileAttachList(int referenceID, string referenceTable, Code fileAttachType);
    }
}
