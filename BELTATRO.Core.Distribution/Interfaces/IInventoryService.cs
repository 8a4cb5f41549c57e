/*
 * Returns inventory as Inventory models or ObservableCollections of them, mirroring IInventoryDAL.
 * Three of the reads take Product or SalesOrder objects where the data-access layer takes IDs.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IInventoryService
    {
        /// <summary>
        /// Follows the same paging contract as IInventoryDAL.GetInventoriesByFilter: a page number
        /// and page size, nullable sort flags, and total and filtered row counts through ref.
        /// </summary>
        ObservableCollection<Inventory> GetInventoriesByFilter(uint pageNumber, uint pageRowCount,
            string productName, string productNumber, Code productType2, string locationName, string lotNumber, string standard,
            bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLocationName, bool? descLotNumber, bool? descQty, bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        ObservableCollection<Models.Inventory> GetInventoriesByProduct(Product product);
        ObservableCollection<Inventory> GetInventoriesBySalesOrder(SalesOrder salesOrder);
        ObservableCollection<Inventory> GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber);
        int UpdateInventory(Models.Inventory inventory, ILoginUser loginUser);
        /// <summary>
        /// Paged like the filter listing, but with a single searchText and no sort flags.
        /// </summary>
        ObservableCollection<Inventory> GetEntitesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Returns a single Inventory for one product. The lot and location are optional nullable
        /// IDs.
        /// </summary>
        Models.Inventory GetInventory(int productID, int? lotID, int? locationID);
        ObservableCollection<Models.Inventory> GetInventoriesByProductID(int productID, string lotNumber);
        ObservableCollection<Models.Inventory> GetInventoriesByLotNumber(int productID, string lotNumber);
        ObservableCollection<Models.Inventory> GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber);
        ObservableCollection<Inventory> GetInventoriesForIntermediateProduct(Product product);
    }
}
