using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;
using System.Data;

namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// Base of every code list (UOMCodes, PaymentMethodCodes, ...): the codes of one code type in
    /// the current culture. GetAllCodes reads USP_Infra_GetAllCodes, whose first result table holds
    /// one row per code with the columns code_id (int), code_name (nvarchar),
    /// code_description (nvarchar, null allowed) and code_translation (nvarchar, the name in
    /// @culture, null allowed).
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
        /// Replaces the list with the codes of the named type.
        /// </summary>
        public void GetAllCodes(string codeTypeName)
        {
            ListOfCodes.Clear();
            DataSet dataSet = _codeDAL.GetAllCodes(codeTypeName, Culture.culture);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                ListOfCodes.Add(new Code
                {
                    CodeID = (int)dataRow["code_id"],
                    CodeName = dataRow["code_name"] as string,
                    CodeDescription = dataRow["code_description"] as string,
                    CodeTranslation = dataRow["code_translation"] as string
                });
            }
        }
    }
}
