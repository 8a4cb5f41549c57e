/*
 * Deletes, inserts and lists file attachment records, each tied to a row elsewhere by a reference
 * id plus a reference table name. InsertFileAttach flattens a FileAttach model into parameters and
 * returns the new id from an output parameter. GetFileAttachList filters by the same reference
 * pair and an optional type code. The three procedure names carry different prefixes, so each
 * method keeps its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BELTATRO.Core.Codes;
using BELTATRO.Core.Models;
using BELTATRO.Core.Interfaces;

namespace BELTATRO.DAL.Infra
{
    public class FileDAL : DALBase.DALBase, IFileDAL
    {
        public void DeleteFileAttach(int fileAttachID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_DeleteFileAttach", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@file_attach_id", SqlDbType.Int, 4, fileAttachID);
            ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// fileAttach is dereferenced without a check, so a null model throws
        /// NullReferenceException. Only its FileAttachType may be null, which sends a null type id.
        /// </summary>
        public int InsertFileAttach(int referenceID, string referenceTable, FileAttach fileAttach, int appUserID)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Distribution_InsertFileAttach", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@reference_id", SqlDbType.Int, referenceID);
            AddSqlParameter(sqlCommand, "@reference_table", SqlDbType.NVarChar, referenceTable);
            AddSqlParameter(sqlCommand, "@file_attach_type_id", SqlDbType.Int, fileAttach.FileAttachType?.CodeID);
            AddSqlParameter(sqlCommand, "@file_path", SqlDbType.NVarChar, fileAttach.FilePath);
            AddSqlParameter(sqlCommand, "@file_name", SqlDbType.NVarChar, fileAttach.FileName);
            AddSqlParameter(sqlCommand, "@extension", SqlDbType.NVarChar, fileAttach.Extension);
            AddSqlParameter(sqlCommand, "@file_size", SqlDbType.Decimal, fileAttach.FileSize);
            AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            AddSqlParameter(sqlCommand, "@out_file_attach_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(sqlCommand);

            // The id is read after ExecuteNonQuery has filled the output parameter; a DBNull there
            // makes Convert.ToInt32 throw.
            return Convert.ToInt32((sqlCommand.Parameters["@out_file_attach_id"].Value));
        }

        public DataTable GetFileAttachList(int referenceID,string referenceTable, Code fileAttachType)
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Production_GetFileAttachList", CommandType.StoredProcedure);
            AddSqlParameter(sqlCommand, "@reference_id", SqlDbType.Int, 4, referenceID);
            AddSqlParameter(sqlCommand, "@reference_table", SqlDbType.NVarChar, referenceTable);
            // A null fileAttachType sends a null type id rather than throwing; how that null
            // filters the list is up to the procedure.
            AddSqlParameter(sqlCommand, "@file_attach_type_id", SqlDbType.Int, fileAttachType?.CodeID);

            DataSet ds = ExecuteDataSet(sqlCommand);
            // When no result tables come back, the method returns null, not an empty DataTable, so
            // callers must check for null.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];                
            }
            return null;
        }
    }
}
