/*
 * Declares model-level operations on codes and code types, returning Code and CodeType objects and
 * ObservableCollections where the data-access side returns DataSets.
 */
using BELTATRO.Core.Codes;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Interfaces
{
    public interface ICodeService
    {
        ObservableCollection<CodeType> GetCodeTypes();

        /// <summary>
        /// Takes CodeType objects in place of the ids the data-access GetCodes takes.
        /// </summary>
        ObservableCollection<Code> GetCodes(CodeType codeType, CodeType subCodeType, string searchText, bool chkDelete);

        Code GetCodeByID(int codeID);

        ObservableCollection<CodeType> GetSubCodeTypes(int codeTypeId);

        int AddCode(Code entity, ILoginUser loginUser);

        void UpdateCode(Code entity, ILoginUser loginUser);

        /// <summary>
        /// Takes the whole Code entity, while the data-access delete takes only an id.
        /// </summary>
        void DeleteCode(Code entity, ILoginUser loginUser);

        CodeType GetCodeTypeByName(string codeTypeName);

        /// <summary>
        /// Starts lowercase, unlike the other members, so callers must use it as spelled.
        /// </summary>
        int addCodeType(CodeType newCodeType, ILoginUser loginUser);
    }
}
