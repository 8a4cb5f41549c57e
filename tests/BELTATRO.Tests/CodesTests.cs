using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>The code lists fill themselves from USP_Infra_GetAllCodes through ICodeDAL.</summary>
    public class CodesTests
    {
        /// <summary>ICodeDAL double answering GetAllCodes with rows shaped like the procedure's result.</summary>
        private class CodeDALDouble : ICodeDAL
        {
            public string RequestedType, RequestedCulture;

            public DataSet GetAllCodes(string code_type_name, string culture)
            {
                RequestedType = code_type_name;
                RequestedCulture = culture;
                var table = new DataTable();
                table.Columns.Add("code_id", typeof(int));
                table.Columns.Add("code_name", typeof(string));
                table.Columns.Add("code_description", typeof(string));
                table.Columns.Add("code_translation", typeof(string));
                table.Rows.Add(1, "EA", "each", "개");
                table.Rows.Add(2, "BOX", DBNull.Value, DBNull.Value);
                var dataSet = new DataSet();
                dataSet.Tables.Add(table);
                return dataSet;
            }

            public DataSet GetCodeTypes() => throw new NotSupportedException();
            public DataSet GetCodes(int codeTypeID, int? subCodeTypeID, string searchText, bool chkDelete) => throw new NotSupportedException();
            public DataSet GetCodeByID(int codeID) => throw new NotSupportedException();
            public DataSet GetSubCodeTypes(int codeTypeId) => throw new NotSupportedException();
            public int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID) => throw new NotSupportedException();
            public void DeleteCodeTranslation(int codeTranslationID) => throw new NotSupportedException();
            public void UpdateCode(int codeID, string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void UpdateCodeTranslation(int codeTranslationID, int codeID, int cultureID, string translation, int appUserID) => throw new NotSupportedException();
            public void DeleteCode(int codeID, int appUserID) => throw new NotSupportedException();
            public DataSet GetCodeTypeByName(string codeTypeName) => throw new NotSupportedException();
            public int InsertCodeType(string codeTypeName, string codeTypeDescription, bool isPrimary, bool isEditable, int? codeTypeID, int appUserID) => throw new NotSupportedException();
            public DataTable GetCodeSubTypes(string codeTypeName) => throw new NotSupportedException();
        }

        [Fact]
        public void ACodeListLoadsItsTypeInTheCurrentCultureAndReloadsWithoutDuplicates()
        {
            var dal = new CodeDALDouble();
            var uom = new UOMCodes(dal);

            Assert.Equal("UOM", dal.RequestedType);
            Assert.Equal(Culture.culture, dal.RequestedCulture);
            var each = uom.ListOfCodes.Single(c => c.CodeID == 1);
            Assert.Equal(("EA", "each", "개"), (each.CodeName, each.CodeDescription, each.CodeTranslation));
            Assert.Null(uom.ListOfCodes.Single(c => c.CodeID == 2).CodeDescription);

            uom.GetAllCodes("UOM");
            Assert.Equal(new[] { 1, 2 }, uom.ListOfCodes.Select(c => c.CodeID));
        }
    }
}
