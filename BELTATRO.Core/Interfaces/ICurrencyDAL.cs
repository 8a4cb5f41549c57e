/*
 * Declares one parameterless read returning currencies as a DataSet.
 */
using System.Data;

namespace BELTATRO.Core.Interfaces
{
    public interface ICurrencyDAL
    {
        DataSet GetAllCurrencies();
    }
}
