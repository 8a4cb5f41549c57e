/*
 * Declares reads and writes of nonconformity records: reads come back as a DataSet selected by the
 * sales production's ID, and writes take the Conformity model with the acting ILoginUser.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    /// <summary>
    /// 부적합 처리 데이터 액세스.
    /// </summary>
    public interface IConformityDAL
    {
        DataSet GetConformities(int salesProductionID);
        void DeleteConformity(int conformityID);
        int InsertConformity(Conformity conformity, ILoginUser loginUser);
        int UpdateConformity(Conformity conformity, ILoginUser loginUser);
    }
}
