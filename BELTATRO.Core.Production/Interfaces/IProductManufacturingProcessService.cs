using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Production.Models;
using System.Collections.ObjectModel;
using AppUser = BELTATRO.Core.Interfaces.ILoginUser;

namespace BELTATRO.Core.Production.Interfaces
{
    /// <summary>
    /// Service over IProductManufacturingProcessDAL working with Product and route models.
    /// </summary>
    public interface IProductManufacturingProcessService
    {
        /// <summary>
        /// show product manufacturing process list
        /// </summary>
        /// <param name="product">input product</param>
        /// <returns>product manufacturing process list</returns>
        ObservableCollection<ProductManufacturingProcess> GetProductManufacturingProcesses(Product product);
        /// <summary>
        /// update product manufacturing process
        /// </summary>
        /// <param name="entity">input product entity</param>
        /// <param name="productManufacturingProcessList">input product manufacturing processes</param>
        /// <param name="loginUser">app user</param>
        void UpdateProductManufacturingProcesses(Product entity, ObservableCollection<ProductManufacturingProcess> productManufacturingProcessList, AppUser loginUser);
        /// <summary>
        /// show product manufacturing process by product manufacturing process id
        /// </summary>
        /// <param name="productManufacturingProcessID">product manufacturing process id</param>
        /// <param name="product">product</param>
        /// <returns>product manufacturing process information</returns>
        ProductManufacturingProcess GetProductManufacturingProcessByID(int productManufacturingProcessID, 
            Product product);
        /// <summary>
        /// Show production BOM consumption by product ID
        /// </summary>
        /// <param name="productID">input product ID</param>
        /// <returns>production BOM consumption output</returns>
        ObservableCollection<ProductionBOMConsumption> GetProductionBOMConsumptionByProductID(int productID);
        /// <summary>
        /// get product manufacturing process by product id
        /// </summary>
        /// <param name="productID">input product id</param>
        /// <returns>product manufacturing process list</returns>
        ObservableCollection<ProductManufacturingProcess> GetProductManufacturingProcessByProductID(int productID);

        /// <summary>
        /// YK variant of the route listing, kept apart from GetProductManufacturingProcesses.
        /// </summary>
        ObservableCollection<ProductManufacturingProcess> GetYKProductManufacturingProcesses(Product entity);
        /// <summary>
        /// Saves the whole YK route list for the product in one call, paired with
        /// GetYKProductManufacturingProcesses.
        /// </summary>
        void UpdateYKProductManufacturingProcesses(Product entity, ObservableCollection<ProductManufacturingProcess> productManufacturingProcessList, AppUser loginUser);
    }
}
