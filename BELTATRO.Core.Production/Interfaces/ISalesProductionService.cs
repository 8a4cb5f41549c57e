/*
 * Declares the model-level contract for sales productions. It covers paged lists of productions
 * and of sales lines, lookups by line, product or production order, a search by product, customer,
 * order number and due dates, and a single save that takes the production together with its
 * product and process attribute models.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface ISalesProductionService
    {
        ObservableCollection<SalesProduction> GetSalesProductionListByPage(uint pageNumber, uint pageRowCount,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        ObservableCollection<SalesLine> GetSalesLineListByPage(uint pageNumber, uint pageRowCount,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        ObservableCollection<SalesProduction> GetSalesProductionsBySalesLine(SalesLine entity);
        /// <summary>
        /// Names SalesProduction by its full namespace; it is the same type the other members reach
        /// through the using directive.
        /// </summary>
        ProductionProductAttribute GetProductionProductAttributeByProductID(BELTATRO.Core.Production.Models.SalesProduction salesProduction, Product product);
        ProductionProcessAttribute GetProductionProcessAttributeByProductID(BELTATRO.Core.Production.Models.SalesProduction salesProduction, Product product);
        /// <summary>
        /// Takes ProductProductAttribute and ProductProcessAttribute, which are different types
        /// from the ProductionProductAttribute and ProductionProcessAttribute returned by the two
        /// reads above.
        /// </summary>
        void SaveSalesProduction(SalesProduction entity, ProductProductAttribute productProductAttribute, ProductProcessAttribute productProcessAttribute, ILoginUser loginUser);

        SalesProduction GetSalesProductionByProductionOrderID(int productionOrderID);
        ObservableCollection<SalesProduction> GetSalesProductions(int productID, int customerID, string salesOrderNumber, DateTime fromDueDate, DateTime toDueDate);
    }
}
