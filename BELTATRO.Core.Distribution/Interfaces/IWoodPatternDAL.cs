/*
 * Defines wood pattern data access. The paged search returns a whole DataSet and takes no ref
 * counts, while the purchase-receipt and pattern-type lookups return a single DataTable. Inserts
 * and updates take a WoodPattern model plus the acting appUserID.
 */
using System.Data;

using BELTATRO.Core.Distribution.Models;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IWoodPatternDAL
    {
        DataSet GetWoodPatternsBySearchText(string searchText, uint pageNumber, uint pageRowCount);
        int DeleteWoodPattern(int woodPatternID);
        void UpdateWoodPattern(WoodPattern woodPattern, int appUserID);
        int InsertWoodPattern(WoodPattern woodPattern, int appUserID);

        bool ChkWoodPatternForDuplication(int woodPatternID, string woodPatternCode);

        DataTable GetPurchaseReceiptToWoodPattern(int purchaseOrderID);
        DataTable GetWoodPatternsByWoodPatternTypeID(BELTATRO.Core.Codes.Code woodPatternType); 
    }
}
