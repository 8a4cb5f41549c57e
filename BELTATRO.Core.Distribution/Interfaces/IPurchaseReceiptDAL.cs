/*
 * Declares data access for purchase receipts: reads keyed by purchase order, a line read by line
 * ID, and inserts and updates of receipts and receipt lines. Inserts and updates take model
 * objects with the acting ILoginUser. No delete method is declared.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPurchaseReceiptDAL
    {
        DataSet GetPurchaseReceiptByPurchaseOrderID(int purchaseOrderID);

        DataTable GetPurchaseReceiptRecord(int purchaseOrderID);

        /// <summary>
        /// Keyed by purchaseOrderID like the receipt record read above, not by a receipt or line
        /// ID.
        /// </summary>
        DataTable GetPurchaseReceiptLineRecord(int purchaseOrderID);

        int InsertPurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser);

        int InsertPurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser);

        int UpdatePurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser);

        int UpdatePurchaseReceiptLine(PurchaseReceiptLine purchaseReceiptLine, ILoginUser loginUser);

        /// <summary>
        /// The only read here keyed by a receipt line ID.
        /// </summary>
        DataTable GetPurchaseReceiptLineByLineID(int purchaseReceiptLineiD);
    }
}
