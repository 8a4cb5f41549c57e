/*
 * Fetches the currency list through the parameterless USP_Infra_GetAllCurrencies procedure and
 * returns its DataSet unchanged.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.DALBase;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Infra
{
    public class CurrencyDAL : DALBase.DALBase, ICurrencyDAL
    {
        public DataSet GetAllCurrencies()
        {
            SqlCommand sqlCommand = GetSqlCommand("USP_Infra_GetAllCurrencies", CommandType.StoredProcedure);
            
            return ExecuteDataSet(sqlCommand);
        }
    }
}
