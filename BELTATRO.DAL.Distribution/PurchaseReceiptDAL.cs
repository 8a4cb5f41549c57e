/*
 * Reads and writes purchase receipts, which this code stores as inventory transactions. A receipt
 * header goes through USP_Distribution_PostInventTrans and each receipt line through
 * USP_Distribution_PostInventTransLine. Headers and lines are tied by InventTransID, so a caller
 * inserts the header first, puts the returned key on each PurchaseReceiptLine, and then inserts
 * the lines. Reads return either a whole DataSet or the first table of one, with null when the
 * procedure yields no result set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.DAL.Distribution
{
    public class PurchaseReceiptDAL : DALBase.DALBase, IPurchaseReceiptDAL
    {
        #region "Constructor"
        public PurchaseReceiptDAL() : base() { }
        #endregion

        #region "IPurchaseReceiptDAL members"
        public DataSet GetPurchaseReceiptByPurchaseOrderID(int purchaseOrderID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetPurchaseReceiptByPurchaseOrderID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Returns only the first result table, or null when the DataSet has none. A table with
        /// zero rows is still returned, so callers must check for both null and no rows.
        /// </summary>
        public DataTable GetPurchaseReceiptRecord(int purchaseOrderID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetPurchaseReceiptRecord", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, 4, purchaseOrderID);

            DataSet ds = ExecuteDataSet(cmd);
            if (ds.Tables.Count > 0) { return ds.Tables[0]; }
            else return null;
        }
        public DataTable GetPurchaseReceiptLineRecord(int inventTransId)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetPurchaseReceiptLineRecord", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@invent_trans_id", SqlDbType.Int, 4, inventTransId);

            DataSet ds = ExecuteDataSet(cmd);
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }
        public int InsertPurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_PostInventTrans", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@transaction_type", SqlDbType.VarChar, 50, purchaseReceipt.TransactionType.CodeName);
            AddSqlParameter(cmd, "@transaction_date", SqlDbType.DateTime, purchaseReceipt.TransactionDate);
            AddSqlParameter(cmd, "@vendor_id", SqlDbType.Int, purchaseReceipt.Vendor.VendorID);
            AddSqlParameter(cmd, "@purchase_order_id", SqlDbType.Int, purchaseReceipt.PurchaseOrderID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);
            AddSqlParameter(cmd, "@o_invent_trans_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);

            return Convert.ToInt32(cmd.Parameters["@o_invent_trans_id"].Value);
        }
        public int InsertPurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_PostInventTransLine", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@invent_trans_id", SqlDbType.Int, purchaseReceiptLine.InventTransID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, purchaseReceiptLine.Product.ProductID);
            AddSqlParameter(cmd, "@location_to_id", SqlDbType.Int, purchaseReceiptLine.LocationTo?.LocationID);
            AddSqlParameter(cmd, "@lot_id", SqlDbType.Int, purchaseReceiptLine.Lot?.LotID);

            AddSqlParameter(cmd, "@purchase_order_line_id", SqlDbType.Int, purchaseReceiptLine.PurchaseOrderLineID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, purchaseReceiptLine.ReceiptQty);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);

            AddSqlParameter(cmd, "@o_result", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@o_result"].Value);

        }

        public int UpdatePurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdateInventTrans", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@invent_trans_id", SqlDbType.Int, purchaseReceipt.InventTransID);
            AddSqlParameter(cmd, "@transaction_type_id", SqlDbType.Int, purchaseReceipt.TransactionType?.CodeID);
            AddSqlParameter(cmd, "@transaction_date", SqlDbType.DateTime, purchaseReceipt.TransactionDate);
            AddSqlParameter(cmd, "@vendor_id", SqlDbType.Int, purchaseReceipt.Vendor?.VendorID);
            AddSqlParameter(cmd, "@ref_po_id", SqlDbType.Int, 1, purchaseReceipt.PurchaseOrderID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);

            AddSqlParameter(cmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);

            return Convert.ToInt32(cmd.Parameters["@output_id"].Value);

        }

        public int UpdatePurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_UpdateInventTransLine", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@invent_trans_id", SqlDbType.Int, purchaseReceiptLine.InventTransID);
            AddSqlParameter(cmd, "@invent_trans_line_id", SqlDbType.Int, purchaseReceiptLine.InventTransLineID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, purchaseReceiptLine.Product.ProductID);
            AddSqlParameter(cmd, "@location_to", SqlDbType.Int, purchaseReceiptLine.LocationTo?.LocationID);
            AddSqlParameter(cmd, "@lot_id", SqlDbType.Int, purchaseReceiptLine.Lot?.LotID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, purchaseReceiptLine.ReceiptQty);
            AddSqlParameter(cmd, "@ref_po_line_id", SqlDbType.NVarChar, purchaseReceiptLine.PurchaseOrderLineID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, loginUser.AppUserID);

            AddSqlParameter(cmd, "@output_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);

            return Convert.ToInt32(cmd.Parameters["@output_id"].Value);

        }

        /// <summary>
        /// Looks up one line by InventTransLineID and, like the other table readers here, returns
        /// the first table or null.
        /// </summary>
        public DataTable GetPurchaseReceiptLineByLineID(int purchaseReceiptLineID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Distribution_GetInventTransLineByLineID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@invent_trans_line_id", SqlDbType.Int, purchaseReceiptLineID);


            DataSet ds = ExecuteDataSet(cmd);
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }
        #endregion

    }
}
