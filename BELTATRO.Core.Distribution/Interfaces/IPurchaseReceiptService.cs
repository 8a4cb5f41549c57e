/*
 * Model-level receipt contract keyed by purchase order. It returns one PurchaseReceipt per order
 * and the receipt history as InventTrans records, and declares insert and update with the acting
 * ILoginUser.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IPurchaseReceiptService
    {
        PurchaseReceipt GetPurchaseReceiptByPurchaseOrderID(int purchaseOrderID);

        ObservableCollection<InventTrans> GetPurchaseReceiptRecord(int purchaseOrderID);

        /// <summary>
        /// Takes a collection of Inventory objects alongside the receipt and returns an int.
        /// </summary>
        int InsertPurchaseReceipt(PurchaseReceipt purchaseReceipt, ObservableCollection<Inventory> inventories, ILoginUser loginUser);

        int UpdatePurchaseReceipt(PurchaseReceipt purchaseReceipt, ILoginUser loginUser);
    }
}
