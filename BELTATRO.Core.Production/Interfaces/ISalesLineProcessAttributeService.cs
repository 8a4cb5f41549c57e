/*
 * Declares reads of sales line process attributes as models: a collection for a whole sales order,
 * or a single entry for one sales line.
 */
using BELTATRO.Core.Distribution.Models;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface ISalesLineProcessAttributeService
    {
        ObservableCollection<SalesLineProcessAttribute> GetSalesLineProcessAttributesBySalesOrderID(SalesOrder salesOrder);
        SalesLineProcessAttribute GetSalesLineProcessAttributesBySalesLineID(SalesLine salesLine);
    }
}
