using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace BELTATRO.Tests
{
    /// <summary>The table builders and DAL doubles the test classes share.</summary>
    internal static class TestSupport
    {
        /// <summary>
        /// A table with the given comma-separated columns and rows. A column named "name:Type" has that System type,
        /// any other the type of its first value that is not null or DBNull (object when it has none); null goes in as DBNull.
        /// </summary>
        internal static DataTable Table(string columns, params object[][] rows)
        {
            var table = new DataTable();
            string[] names = columns.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                string[] nameType = names[i].Trim().Split(':');
                object sample = rows.Select(r => i < r.Length ? r[i] : null).FirstOrDefault(v => v != null && v != DBNull.Value);
                table.Columns.Add(nameType[0], nameType.Length > 1 ? Type.GetType("System." + nameType[1]) : sample?.GetType() ?? typeof(object));
            }
            foreach (object[] row in rows)
                table.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            return table;
        }

        /// <summary>A DataSet holding the given tables in order, as a procedure returns its result sets.</summary>
        internal static DataSet Set(params DataTable[] tables)
        {
            var dataSet = new DataSet();
            dataSet.Tables.AddRange(tables);
            return dataSet;
        }

        /// <summary>
        /// ICodeDAL and ICurrencyDAL double: GetAllCodes answers with the rows given for the code type
        /// (code_id, code_name, code_description, code_translation[, code_sub_type_id, code_sub_type_name]) and keeps the type and culture it was asked for;
        /// GetAllCurrencies answers with the currency rows given (currency_id, currency_code). The other members throw,
        /// but InsertCode and InsertCodeTranslation can be overridden by a test that saves codes.
        /// </summary>
        internal class CodeDALDouble : ICodeDAL, ICurrencyDAL
        {
            private readonly Func<string, object[][]> _codes;
            private readonly object[][] _currencies;
            public string RequestedType, RequestedCulture;

            public CodeDALDouble(Func<string, object[][]> codes, params object[][] currencies)
            {
                _codes = codes;
                _currencies = currencies;
            }

            public DataSet GetAllCodes(string code_type_name, string culture)
            {
                RequestedType = code_type_name;
                RequestedCulture = culture;
                return Set(Table("code_id,code_name,code_description,code_translation,code_sub_type_id:Int32,code_sub_type_name:String", _codes(code_type_name)));
            }

            public DataSet GetAllCurrencies() => Set(Table("currency_id,currency_code", _currencies));

            public DataSet GetCodeTypes() => throw new NotSupportedException();
            public DataSet GetCodes(int codeTypeID, int? subCodeTypeID, string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetCodeByID(int codeID) => throw new NotSupportedException();
            public DataSet GetSubCodeTypes(int codeTypeId) => throw new NotSupportedException();
            public virtual int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public virtual int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID) => throw new NotSupportedException();
            public void DeleteCodeTranslation(int codeTranslationID) => throw new NotSupportedException();
            public void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void UpdateCodeTranslation(int codeTranslationID, int codeID, int cultureID, string translation, int appUserID) => throw new NotSupportedException();
            public void DeleteCode(int codeID, int appUserID) => throw new NotSupportedException();
            public DataSet GetCodeTypeByName(string codeTypeName) => throw new NotSupportedException();
            public int InsertCodeType(string codeTypeName, string codeTypeDescription, bool isPrimary, bool isEditable, int? codeTypeID, int appUserID) => throw new NotSupportedException();
            public DataTable GetCodeSubTypes(string codeTypeName) => throw new NotSupportedException();
        }

        /// <summary>ILoginUser double: the signed-in user, known by its id only.</summary>
        internal class LoginUserDouble : ILoginUser
        {
            public LoginUserDouble(int appUserID) => AppUserID = appUserID;

            public int AppUserID { get; set; }
            public string UserAccount { get; set; }
            public string Name { get; set; }
            public OrganizationalUnit OrganizationalUnit { get; set; }
            public string Email { get; set; }
            public string EmployeeNumber { get; set; }
            public AppUser CreatedBy { get; set; }
            public DateTime CreatedDate { get; set; }
            public AppUser ModifiedBy { get; set; }
            public DateTime ModifiedDate { get; set; }
            public bool DeletedFlag { get; set; }
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public bool checkPasswordForLoginUser(string userAccount, string password) => throw new NotSupportedException();
        }
    }
}
