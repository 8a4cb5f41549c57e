/*
 * Turns the DAL's product-route DataSets into ProductManufacturingProcess lists and writes edited
 * lists back. Every read goes through ToProcesses, which builds one item per row, marks an item
 * selected when it carries a route ID, and leaves each item Normal and initialized.
 * UpdateProductManufacturingProcesses then walks the same list and inserts, updates or deletes
 * each item by its selection, its ID and its Action, and resets every item to Normal. The YK
 * variants differ only in which DAL read they call; saving is shared.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Common.Services;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Transactions;
using AppUser = BELTATRO.Core.Interfaces.ILoginUser;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Product routes over IProductManufacturingProcessDAL. USP_Production_GetProductManufacturingProcessesByProductID
    /// (and its YK twin) return one row per manufacturing process, joined to the product's route:
    /// manufacturing_process_id, manufacturing_process_name, product_manufacturing_process_id (null
    /// when the process is not on the route), unit_production_qty, unit_production_uom_id,
    /// is_last_process, process_order, special_notes, quality_check_list_id, quality_check_list_name.
    /// A row on the route comes back selected (IsSelected).
    /// </summary>
    public class ProductManufacturingProcessService : ServiceBase, IProductManufacturingProcessService
    {
        private readonly IProductManufacturingProcessDAL _productManufacturingProcessDAL;
        /// <summary>
        /// Lookup list for unit_production_uom_id. A null ID or an ID missing from ListOfCodes
        /// leaves UnitProductionUOM null.
        /// </summary>
        private readonly UOMCodes _uomCodes;

        public ProductManufacturingProcessService(IProductManufacturingProcessDAL productManufacturingProcessDAL, UOMCodes uomCodes)
        {
            _productManufacturingProcessDAL = productManufacturingProcessDAL;
            _uomCodes = uomCodes;
        }

        /// <summary>
        /// Returns every manufacturing process, on the route or not, so that processes can be
        /// ticked on and off; product must not be null.
        /// </summary>
        public ObservableCollection<ProductManufacturingProcess> GetProductManufacturingProcesses(Product product)
        {
            return ToProcesses(_productManufacturingProcessDAL.GetProductManufacturingProcesses(product.ProductID), product.ProductID);
        }

        public ObservableCollection<ProductManufacturingProcess> GetYKProductManufacturingProcesses(Product entity)
        {
            return ToProcesses(_productManufacturingProcessDAL.GetYKProductManufacturingProcesses(entity.ProductID), entity.ProductID);
        }

        /// <summary>
        /// Only the steps on the route, in the procedure's order.
        /// </summary>
        public ObservableCollection<ProductManufacturingProcess> GetProductManufacturingProcessByProductID(int productID)
        {
            // Example: if the procedure returns five processes and only the second and fourth have
            // a product_manufacturing_process_id, ToProcesses gives the others ID 0, and this
            // filter keeps the two route rows.
            return new ObservableCollection<ProductManufacturingProcess>(
                ToProcesses(_productManufacturingProcessDAL.GetProductManufacturingProcesses(productID), productID).Where(p => p.ProductManufacturingProcessID != 0));
        }

        public ProductManufacturingProcess GetProductManufacturingProcessByID(int productManufacturingProcessID, Product product)
        {
            // Reads a single route row by its ID, so the product supplies only ProductID to the
            // model. Returns null when the DataSet has no table or no row.
            return ToProcesses(_productManufacturingProcessDAL.GetProductManufacturingProcessByID(productManufacturingProcessID), product.ProductID).FirstOrDefault();
        }

        /// <summary>
        /// A selected process without an ID is put on the route, a selected one changed since
        /// loading is updated, and one taken off (no longer selected) is deleted, all in one
        /// transaction.
        /// </summary>
        public void UpdateProductManufacturingProcesses(Product entity, ObservableCollection<ProductManufacturingProcess> productManufacturingProcessList, AppUser loginUser)
        {
            // All writes share one TransactionScope. If any DAL call throws, Complete is not
            // reached and disposing the scope rolls them back; IDs and Actions already set on
            // earlier items in memory are not restored.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                foreach (ProductManufacturingProcess pmp in productManufacturingProcessList)
                {
                    // Cases are tried in this order. Selected with ID 0: insert, and keep the
                    // returned ID. Selected with an ID and Action Update: update. Unselected with
                    // an ID: delete. Anything else (unselected and new, or selected and unchanged)
                    // writes nothing. Example: a process ticked for the first time has ID 0 and is
                    // inserted; unticking it after a save deletes it.
                    if (pmp.IsSelected && pmp.ProductManufacturingProcessID == 0)
                        pmp.ProductManufacturingProcessID = _productManufacturingProcessDAL.InsertProductManufacturingProcess(pmp.ManufacturingProcess.ManufacturingProcessID, entity.ProductID,
                            pmp.UnitProductionQty, pmp.UnitProductionUOM?.CodeID, pmp.IsLastProcess, pmp.ProcessOrder, pmp.SpecialNotes, pmp.QualityCheckList?.QualityCheckListID, loginUser.AppUserID);
                    else if (pmp.IsSelected && pmp.Action == ListAction.Update)
                        _productManufacturingProcessDAL.UpdateProductManufacturingProcess(pmp.ProductManufacturingProcessID, pmp.ManufacturingProcess.ManufacturingProcessID, entity.ProductID,
                            pmp.UnitProductionQty, pmp.UnitProductionUOM?.CodeID, pmp.IsLastProcess, pmp.ProcessOrder, pmp.SpecialNotes, pmp.QualityCheckList?.QualityCheckListID, loginUser.AppUserID);
                    else if (!pmp.IsSelected && pmp.ProductManufacturingProcessID != 0)
                    {
                        _productManufacturingProcessDAL.DeleteProductManufacturingProcess(pmp.ProductManufacturingProcessID, loginUser.AppUserID);
                        // Resetting the ID makes the item count as new again, so selecting it once
                        // more inserts a fresh route row instead of updating the deleted one.
                        pmp.ProductManufacturingProcessID = 0;
                    }
                    // Every item, written or not, goes back to Normal. A second save without edits
                    // therefore writes nothing: inserted items now have IDs, and deleted ones are
                    // unselected with ID 0.
                    pmp.Action = ListAction.Normal;
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Saves a YK list through the same DAL calls and rules as the standard list.
        /// </summary>
        public void UpdateYKProductManufacturingProcesses(Product entity, ObservableCollection<ProductManufacturingProcess> productManufacturingProcessList, AppUser loginUser)
        {
            UpdateProductManufacturingProcesses(entity, productManufacturingProcessList, loginUser);
        }

        /// <summary>
        /// GetProductionBOMConsumptionByProductID returns production_bom_consumption_id,
        /// product_manufacturing_process_id, production_bom_type_id, product_id, product_number,
        /// product_name, qty.
        /// </summary>
        public ObservableCollection<ProductionBOMConsumption> GetProductionBOMConsumptionByProductID(int productID)
        {
            ObservableCollection<ProductionBOMConsumption> consumptions = new ObservableCollection<ProductionBOMConsumption>();
            // One consumption per row. The int columns are read with Field<int>, so a DBNull in
            // any of them throws.
            foreach (DataRow dr in _productManufacturingProcessDAL.GetProductionBOMConsumptionByProductID(productID).Rows)
            {
                consumptions.Add(new ProductionBOMConsumption
                {
                    ProductionBOMConsumptionID = dr.Field<int>("production_bom_consumption_id"),
                    ProductManufacturingProcessID = dr.Field<int>("product_manufacturing_process_id"),
                    ProductionBOMTypeID = dr.Field<int>("production_bom_type_id"),
                    Product = new Product { ProductID = dr.Field<int>("product_id"), ProductNumber = dr.Field<string>("product_number"), ProductName = dr.Field<string>("product_name") },
                    Qty = getDouble(dr["qty"])
                });
            }
            return consumptions;
        }

        /// <summary>
        /// Shared mapper for all reads. It builds one item per row of the first table and defaults
        /// the nullable columns: no route ID becomes 0, no is_last_process becomes false, no
        /// process_order becomes 0. An off-route process therefore still yields a complete item.
        /// </summary>
        private ObservableCollection<ProductManufacturingProcess> ToProcesses(DataSet ds, int productID)
        {
            ObservableCollection<ProductManufacturingProcess> processes = new ObservableCollection<ProductManufacturingProcess>();
            // A DataSet without tables gives an empty list instead of an index error.
            if (ds.Tables.Count == 0)
                return processes;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Read once so that a QualityCheckList object is created only when the row links
                // one; otherwise the property stays null.
                int? qualityCheckListID = dr.Field<int?>("quality_check_list_id");
                ProductManufacturingProcess pmp = new ProductManufacturingProcess
                {
                    ProductManufacturingProcessID = dr.Field<int?>("product_manufacturing_process_id") ?? 0,
                    ProductID = productID,
                    ManufacturingProcess = new ManufacturingProcess { ManufacturingProcessID = dr.Field<int>("manufacturing_process_id"), ManufacturingProcessName = dr.Field<string>("manufacturing_process_name") },
                    UnitProductionQty = dr["unit_production_qty"] == System.DBNull.Value ? (double?)null : getDouble(dr["unit_production_qty"]),
                    UnitProductionUOM = _uomCodes.ListOfCodes.ToList().Find(c => c.CodeID == dr.Field<int?>("unit_production_uom_id")),
                    IsLastProcess = dr.Field<bool?>("is_last_process") ?? false,
                    ProcessOrder = dr.Field<int?>("process_order") ?? 0,
                    SpecialNotes = dr.Field<string>("special_notes"),
                    QualityCheckList = qualityCheckListID.HasValue ? new QualityCheckList { QualityCheckListID = qualityCheckListID.Value, QualityCheckListName = dr.Field<string>("quality_check_list_name") } : null
                };
                // Selection is derived from the route ID alone: route rows start ticked and the
                // others unticked, which is the state UpdateProductManufacturingProcesses compares
                // against.
                pmp.IsSelected = pmp.ProductManufacturingProcessID != 0;
                // Loaded rows start unchanged; an edit after this marks them Update.
                pmp.Action = ListAction.Normal;
                pmp.IsInitialized = true;
                processes.Add(pmp);
            }
            return processes;
        }
    }
}
