/*
 * Declares the contract for working with production orders: paged and filtered lookups, creating
 * and updating a sales production together with its list of orders, moving an order through save,
 * start, resume, stop and complete calls, and reading attributes, quality check lists, file
 * attachments and a report data set. Reads take model objects or ids and return
 * ObservableCollection or single models. Writes also take an ILoginUser. Several methods use ref
 * parameters so the implementation can hand values back alongside the return value.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductionOrderService
    {
        ObservableCollection<ProductionOrder> GetProductionOrdersBySalesProduction(SalesProduction salesProduction);
        /// <summary>
        /// Returns one page of orders. pageNumber and pageRowCount are unsigned, so negative values
        /// cannot be passed. The two ref counters let the implementation write row totals back in
        /// the same call.
        /// </summary>
        ObservableCollection<ProductionOrder> GetProductionOrdersByFilter(uint pageNumber, uint pageRowCount, bool chkDelete, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        ProductionOrder GetProductionOrderByID(ProductionOrder productionOrder);
        ObservableCollection<ProductionOrder> GetProductionOrdersForProductionQIByFilter(uint pageNumber, uint pageRowCount, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        ObservableCollection<ProductionOrder> GetProductionOrdersForInProductionQIByFilter(uint pageNumber, uint pageRowCount, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);

        /// <summary>
        /// Returns an int, unlike UpdateSalesProduction, so the caller receives a value from the
        /// insert. Both methods take the same sales production, process attribute, order list and
        /// user.
        /// </summary>
        int AddSalesProduction(SalesProduction salesProduction, SalesLineProcessAttribute salesLineProcessAttribute, ObservableCollection<ProductionOrder> entityList, ILoginUser loginUser);
        void UpdateSalesProduction(SalesProduction salesProduction, SalesLineProcessAttribute salesLineProcessAttribute, ObservableCollection<ProductionOrder> entityList, ILoginUser loginUser);

        /// <summary>
        /// Save, start, resume and complete take the ProductionOrder itself, while stop and
        /// complete-work below take a ProductionOrderResult instead.
        /// </summary>
        void SaveProduction(ProductionOrder selectedProductionOrder, ILoginUser loginUser);
        void StartProduction(ProductionOrder selectedProductionOrder, ILoginUser loginUser);
        void ResumeProduction(ProductionOrder selectedProductionOrder, ILoginUser loginUser);
        /// <summary>
        /// err is passed by ref, so the implementation can write a message into it for the caller
        /// to read after the call. productionNegative is a nullable bool, so it may be left unset.
        /// UpdateInventTrans has the same shape.
        /// </summary>
        void CompleteProduction(ProductionOrder selectedProductionOrder, ILoginUser loginUser, bool? productionNegative, ref string err);

        void StopProduction(ProductionOrderResult productionOrderResult, ILoginUser loginUser);
        void CompleteWorkForProduction(ProductionOrderResult productionOrderResult, ILoginUser loginUser);

        void UpdateProductionOrderResult(ProductionOrderResult productionOrderResult, ILoginUser loginUser);
        void UpdateProductionForDefaultLocations(ProductionOrder productionOrder, ILoginUser loginUser);

        void UpdateInventTrans(ProductionOrder selectedProductionOrder, ILoginUser loginUser, bool? productionNegative, ref string err);

        bool CheckEquipmentAvailability(ProductionOrder productionOrder, Equipment equipment);
        void DeleteProductionOrder(ProductionOrder productionOrder, ILoginUser loginUser);
        QualityCheckList GetProductionQualityCheckListByProductionOrderID(int productionOrderID);
        void UpdateProductionOrderStatus(ProductionOrder productionOrder, Code productionOrderStatus, ILoginUser loginUser);
        ObservableCollection<ProductManufacturingProcess> GetProductManufacturingProcessByProductID(int productID);
        ObservableCollection<ProductionOrder> GetNewProductionOrders(Product item);
        ObservableCollection<ProductionOrderExtraAttribute> GetProductionOrderExtraAttributes(ProductionOrder productionOrder, ObservableCollection<ExtraAttributeValue> extraAttributeValues);
        ObservableCollection<ExtraAttributeValue> GetExtraAttributeValues(ProductionOrder productionOrder);
        ObservableCollection<ProductionOrderQualityAttribute> GetProductionOrderQualityAttributes(ProductionOrder entity, ObservableCollection<ExtraAttributeValue> extraAttributeValues);
        bool CheckSecondPrintingProcess(ProductionOrder productionOrder);
        /// <summary>
        /// Takes the order as an int id rather than a ProductionOrder object, unlike most members
        /// here, and returns a bool.
        /// </summary>
        bool SaveUploadFile(int productionOrder, ObservableCollection<FileAttach> fileAttaches, ILoginUser loginUser);
        ObservableCollection<FileAttach> GetFileAttachList(int productionorderID, Code fileAttachType);
        /// <summary>
        /// Unlike the other reads, returns an untyped DataSet, so callers reach its tables and
        /// columns by name.
        /// </summary>
        DataSet GetProductionOrderStandardReport(int productionOrderID);
        void DeleteAttachFile(FileAttach fileAttach);
    }
}
