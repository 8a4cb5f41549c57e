/*
 * Declares data-access calls for the process attributes of a sales line: insert, update, delete,
 * and reads by sales order or by sales line.
 */
using System.Data;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface ISalesLineProcessAttributeDAL
    {
        int InsertSalesLineProcessAttribute(int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID);
        /// <summary>
        /// The attribute id is a nullable int here and in the delete, while the insert returns a
        /// plain int.
        /// </summary>
        void UpdateSalesLineProcessAttribute(int? salesLineProcessAttributeID, int salesOrderID, int salesLineID, int woodPatternID, string changeableLabelText, string specialNotes, int appUserID);
        void DeleteSalesLineProcessAttribute(int? salesLineProcessAttributeID);

        DataSet GetSalesLineProcessAttributesBySalesOrderID(int salesOrderID);
        DataSet GetSalesLineProcessAttributesBySalesLineID(int salesLineID);
    }
}
