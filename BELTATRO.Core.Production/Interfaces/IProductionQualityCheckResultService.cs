/*
 * Declares the model-level contract for production quality check results, exchanging
 * ObservableCollection and model objects where IProductionQualityCheckResultDAL uses DataSet rows
 * and ids. Writes go through one save method that takes the whole entity and a login user.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Production.Models;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Production.Interfaces
{
    public interface IProductionQualityCheckResultService
    {
        ObservableCollection<ProductionQualityCheckResult> GetProductionQualityCheckResultByProductionOrder(ProductionOrder productionOrder, string qualityCheckType);

        /// <summary>
        /// err is passed by ref, so the implementation can write a message back for the caller to
        /// check after saving.
        /// </summary>
        void SaveProductionQualityCheckResult(
            ProductionQualityCheckResult selectedEntity, ILoginUser loginUser, ref string err);

        /// <summary>
        /// The caller supplies the QualityValue list alongside the result id.
        /// </summary>
        ObservableCollection<ProductionQualityCheckResultDetails> GetProductionQualityCheckResultDetailsList(int productionQualityCheckResultID, 
            ObservableCollection<QualityValue> qualityValues);

        ObservableCollection<ProductionQualityResult> GetProductionQualityResultByDates(DateTime fromDate, DateTime toDate);

        ObservableCollection<ProductionQualityResultDetails> GetProductionQualityResultDetailsByDates(DateTime fromDate, DateTime toDate);
        
        ProductionQualityCheckResult GetProductionQualityCheckResult(int productionOrderID, int qualityChecktypeID);

        /// <summary>
        /// Returns a single double, where the DAL method of the same name returns a DataTable.
        /// </summary>
        double GetProductionQualityCheckResultPassedQtyByProductionOrderID(int productionID, string qualityCheckType);


    }
}
