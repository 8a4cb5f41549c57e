/*
 * Reads and writes inventory rows through stored procedures, using the helpers inherited from
 * DALBase. The paged list methods pass paging, filter and sort arguments straight through and
 * return the whole DataSet. The lookup methods that return a DataTable hand back only the first
 * result table, or null when the procedure returns no result set. UpdateInventory takes the
 * product, lot, location and quantity from an Inventory model and returns the key the procedure
 * writes to its output parameter.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Declares no fields; each call builds and runs its own command.
    /// </summary>
    public class InventoryDAL : DALBase.DALBase, IInventoryDAL
    {
        public DataSet GetInventoriesByFilter(uint pageNumber, uint pageRowCount, string productName, string productNumber, Code productType2, string locationName, string lotNumber, string standard, bool? descProductName, bool? descProductNumber, bool? descProductType2, bool? descLocationName, bool? descLotNumber, bool? descQty, bool? descStandard, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesByFilter", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            this.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);

            this.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 40, productName);
            this.AddSqlParameter(sqlCommand, "@product_number", SqlDbType.NVarChar, 40, productNumber);
            // The null-conditional lets productType2 be null. A missing type then sends a null id
            // instead of throwing.
            this.AddSqlParameter(sqlCommand, "@product_type2_id", SqlDbType.Int, 40, productType2?.CodeID);
            this.AddSqlParameter(sqlCommand, "@location_name", SqlDbType.NVarChar, 100, locationName);
            this.AddSqlParameter(sqlCommand, "@lot_number", SqlDbType.NVarChar, 100, lotNumber);
            this.AddSqlParameter(sqlCommand, "@standard", SqlDbType.NVarChar, 100, standard);
            this.AddSqlParameter(sqlCommand, "@sort_by_product_name", SqlDbType.Bit, 1, descProductName);
            this.AddSqlParameter(sqlCommand, "@sort_by_product_number", SqlDbType.Bit, 1, descProductNumber);
            this.AddSqlParameter(sqlCommand, "@sort_by_product_type2", SqlDbType.Bit, 1, descProductType2);
            this.AddSqlParameter(sqlCommand, "@sort_by_location_name", SqlDbType.Bit, 1, descLocationName);
            this.AddSqlParameter(sqlCommand, "@sort_by_lot_number", SqlDbType.Bit, 1, descLotNumber);
            this.AddSqlParameter(sqlCommand, "@sort_by_qty", SqlDbType.Bit, 1, descQty);
            this.AddSqlParameter(sqlCommand, "@sort_by_standard", SqlDbType.Bit, 1, descStandard);

            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// These parameters use the overload without a size. The method returns the first result
        /// table, or null if the procedure produced no result set at all. A procedure that runs but
        /// matches nothing yields an empty table, not null, so callers must handle both cases.
        /// </summary>
        public DataTable GetInventoriesByLocation(int locationID, string productNumber, string productName, string lotNumber)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesByLocation", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_number", SqlDbType.NVarChar, productNumber);
            this.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, productName);
            this.AddSqlParameter(sqlCommand, "@location_id", SqlDbType.Int, locationID);
            this.AddSqlParameter(sqlCommand, "@lot_number", SqlDbType.NVarChar, lotNumber);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Returns every result set the procedure produces for one sales order.
        /// </summary>
        public DataSet GetInventoryiesBySalesOrder(int salesOrderID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesBySalesOrder", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);

            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// Returns every result set the procedure produces for one product.
        /// </summary>
        public DataSet GetInventoryiesByProduct (int productID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesByProduct", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);

            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// Product is dereferenced without a null check, so a null Product or loginUser throws
        /// NullReferenceException before any command is built. Lot and Location may be null, in
        /// which case a null id is sent.
        /// </summary>
        public int UpdateInventory(Inventory inventory, ILoginUser loginUser)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_UpdateInventory", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, inventory.Product.ProductID);
            this.AddSqlParameter(sqlCommand, "@lot_id", SqlDbType.Int, inventory.Lot?.LotID);
            this.AddSqlParameter(sqlCommand, "@location_id", SqlDbType.Int, inventory.Location?.LocationID);
            this.AddSqlParameter(sqlCommand, "@qty", SqlDbType.Decimal, inventory.Qty);
            this.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            // Marked as Output and seeded with 0, so the value the procedure assigns is available
            // once execution finishes.
            this.AddSqlParameter(sqlCommand, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            this.ExecuteNonQuery(sqlCommand);

            // Read only after ExecuteNonQuery has run. A DBNull output makes Convert.ToInt32
            // throw.
            return Convert.ToInt32(sqlCommand.Parameters["@output_id"].Value);
        }

        /// <summary>
        /// Is the free-text counterpart of GetInventoriesByFilter: it sends one search string,
        /// capped at 50 characters, together with the paging values.
        /// </summary>
        public DataSet GetInventoriesBySearchText(uint pageNumber, uint pageRowCount, string searchText, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesBySearchText", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            this.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            this.AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);

            return this.ExecuteDataSet(sqlCommand);
        }

        /// <summary>
        /// Fetches the inventory for one product, optionally narrowed by lot and location, where a
        /// null id is sent as given. The result is the first table, or null if no result set came
        /// back.
        /// </summary>
        public DataTable GetInventory(int productID, int? lotID, int? locationID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventory", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            this.AddSqlParameter(sqlCommand, "@lot_id", SqlDbType.Int, 4, lotID);
            this.AddSqlParameter(sqlCommand, "@location_id", SqlDbType.Int, 4, locationID);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Narrows one product's inventory by lot number and uses the same first-table-or-null
        /// handling as GetInventory.
        /// </summary>
        public DataTable GetInventoriesByProductID(int productID, string lotNumber)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoryiesByProductID", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            this.AddSqlParameter(sqlCommand, "@lot_number", SqlDbType.NVarChar, lotNumber);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Takes the same arguments as GetInventoriesByProductID but calls a different procedure.
        /// Its return handling is identical.
        /// </summary>
        public DataTable GetInventoriesByLotNumber(int productID, string lotNumber)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoryiesByLotNumber", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            this.AddSqlParameter(sqlCommand, "@lot_number", SqlDbType.NVarChar, lotNumber);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Looks up rows for a combination of sales order, product and lot number. It returns the
        /// first table, or null when the procedure yields no result set.
        /// </summary>
        public DataTable GetPossibleSalesIssueReturn(int salesOrderID, int productID, string lotNumber)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetPossibleSalesIssueReturn", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            this.AddSqlParameter(sqlCommand, "@lot_number", SqlDbType.NVarChar, lotNumber);

            DataSet dataSet = this.ExecuteDataSet(sqlCommand);

            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            else return null;
        }

        /// <summary>
        /// Returns every result set the procedure produces for one product id.
        /// </summary>
        public DataSet GetInventoriesForIntermediateProduct(int productID)
        {
            SqlCommand sqlCommand = this.GetSqlCommand("USP_Distribution_GetInventoriesForIntermediateProduct", CommandType.StoredProcedure);

            this.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);

            return this.ExecuteDataSet(sqlCommand);
        }
    }
}
