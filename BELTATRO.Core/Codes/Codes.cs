using BELTATRO.Core.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// Base of every code list (UOMCodes, PaymentMethodCodes, ...): the codes of one code type in
    /// the current culture. GetAllCodes reads USP_Infra_GetAllCodes, whose first result table holds
    /// one row per code with the columns code_id (int), code_name (nvarchar),
    /// code_description (nvarchar, null allowed), code_translation (nvarchar, the name in
    /// @culture, null allowed), code_sub_type_id (int, null allowed) and code_sub_type_name
    /// (nvarchar, null allowed).
    /// </summary>
    public abstract class Codes
    {
        private readonly ICodeDAL _codeDAL;

        /// <summary>
        /// Loads the list of the given code type at once, so that every holder finds it filled.
        /// </summary>
        protected Codes(ICodeDAL codeDAL, string codeTypeName)
        {
            _codeDAL = codeDAL;
            GetAllCodes(codeTypeName);
        }

        public ObservableCollection<Code> ListOfCodes { get; } = new ObservableCollection<Code>();

        /// <summary>
        /// Brings the list up to date with the codes of the named type in place: a code already
        /// listed keeps its object (so the selections of open screens hold), new codes are added
        /// and codes no longer returned are removed.
        /// </summary>
        public void GetAllCodes(string codeTypeName)
        {
            DataSet dataSet = _codeDAL.GetAllCodes(codeTypeName, Culture.culture);
            List<DataRow> rows = dataSet.Tables[0].Rows.Cast<DataRow>().ToList();
            foreach (Code gone in ListOfCodes.Where(c => !rows.Any(r => (int)r["code_id"] == c.CodeID)).ToList())
                ListOfCodes.Remove(gone);
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dataRow = rows[i];
                Code code = ListOfCodes.FirstOrDefault(c => c.CodeID == (int)dataRow["code_id"]);
                if (code == null)
                    ListOfCodes.Insert(i, code = new Code { CodeID = (int)dataRow["code_id"] });
                code.CodeName = dataRow["code_name"] as string;
                code.CodeDescription = dataRow["code_description"] as string;
                code.CodeTranslation = dataRow["code_translation"] as string;
                code.SubCodeTypeID = dataRow["code_sub_type_id"] as int?;
                code.SubCodeTypeName = dataRow["code_sub_type_name"] as string;
            }
        }
    }
}
