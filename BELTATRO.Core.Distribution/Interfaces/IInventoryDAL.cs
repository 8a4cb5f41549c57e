/*
 * Declares inventory reads, which return a DataSet or a DataTable. It also declares one update,
 * which takes an Inventory model and an ILoginUser and returns an int.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IInventoryDAL
    {
        /// <summary>
        /// A paged, filtered listing. productType2 is passed as a Code, each nullable desc flag
        /// sorts one column, and the total and filtered row counts are returned through ref.
        /// </summary>
        DataSet GetInventoriesByFilter(uint pageNumber, uint pageRowCount,
            string productName, string productNumber, Code productType2, string locationName, string lotNumber, string standard,
            bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLoactionName, bool? descLotNumber, bool? descQty, bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        DataSet GetInventoryiesBySalesOrder(int salesOrderID);
        DataSet GetInventoryiesByProduct(int productID);
        int UpdateInventory(Models.Inventory inventory, ILoginUser loginUser);
        DataTable GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber);
        DataSet GetInventoriesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// lotID and locationID are nullable, so a caller can leave either one unset.
        /// </summary>
        DataTable GetInventory(int productID, int? lotID, int? locationID);
        DataTable GetInventoriesByProductID(int productID, string lotNumber);
        DataTable GetInventoriesByLotNumber(int productID, string lotNumber);
        /// <summary>
        /// Keyed by sales order, product and lot number together.
        /// </summary>
        DataTable GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber);
        DataSet GetInventoriesForIntermediateProduct(int productID);

    }
}
