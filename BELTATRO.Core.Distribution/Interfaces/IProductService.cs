/*
 * Declares the product contract at the model level. It returns Product, FileAttach and attribute
 * objects, with lists as ObservableCollection values. Writes take a whole Product with the acting
 * ILoginUser instead of loose columns and an appUserID. Filters on product types are collections
 * of Code objects. Attribute and image reads take a Product or a productID, depending on the
 * method.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.ObjectModel;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IProductService
    {
        ObservableCollection<Product> GetProducts(String searchText, bool chkDelete);
        /// <summary>
        /// The type filters are ObservableCollection&lt;Code&gt; values, in the positions where
        /// IProductDAL takes the DataTables tPTF1 and tPTF2. Paging and the ref counters match the
        /// DAL form.
        /// </summary>
        ObservableCollection<Product> GetProductsByFilter(uint pageNumber, uint pageRowCount,
            String productNumberFilter, String productNameFilter,
            ObservableCollection<Code> productType1Filter, ObservableCollection<Code> productType2Filter,
            String productDescriptionFilter, String standardFilter,
            bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard,
            bool chkDelete,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// The SYBEVAN list's form: adds customer, vendor and location filters with their sort
        /// flags, and a search text.
        /// </summary>
        ObservableCollection<Product> GetProductsByFilter(uint pageNumber, uint pageRowCount,
            String productNumberFilter, String productNameFilter,
            ObservableCollection<Code> productType1Filter, ObservableCollection<Code> productType2Filter,
            String productDescriptionFilter, String standardFilter,
            String productCustomerFilter, String productVendorFilter, String productLocationFilter,
            bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard,
            bool? descOrderProductCustomer, bool? descOrderProductVendor, bool? descOrderProductLocation,
            String searchText, bool chkDelete,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        Product GetProductByID(int productID);
        /// <summary>
        /// True when another product with the same specification exists.
        /// </summary>
        bool ChkProduct(Product product, ILoginUser loginUser);
        /// <summary>
        /// Named AddProduct where the DAL says InsertProduct; it returns an int, as the DAL insert
        /// does.
        /// </summary>
        int AddProduct(Product product, ILoginUser LoginUser);
        void UpdateProduct(Product product, ILoginUser loginUser);

        void DeleteProduct(Product product, ILoginUser loginUser);
        /// <summary>
        /// Unlike IProductDAL.GetProductsBySearchText, this search has ref counters for total and
        /// filtered rows.
        /// </summary>
        ObservableCollection<Product> GetEntitesBySearchText(
           uint pageNumber, uint pageRowCount, string searchText,
           string productType2Code, ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Two overloads save an image, one from a FileAttach and one from raw bytes; both return
        /// an int.
        /// </summary>
        int SaveProductImage(Product product, FileAttach fileAttach, ILoginUser loginUser);
        int SaveProductImage(Product product, byte[] image, ILoginUser loginUser);
        byte[] LoadProductImage(Product product);
        ObservableCollection<FileAttach> GetProductImageListByProductID(int productID);
        /// <summary>
        /// Takes a whole Product, not an ID, and returns a single ProductProductAttribute where the
        /// DAL returns a DataSet.
        /// </summary>
        ProductProductAttribute GetProductProductAttributeByProductID(Product item);
        ProductProcessAttribute GetProductProcessAttributeByProductID(Product item);

        /// <summary>
        /// Takes a collection of FileAttach objects and no ILoginUser.
        /// </summary>
        void DeleteProductImages(ObservableCollection<FileAttach> fileAttachs);
        Product GetIntermediateProduct(Product endProduct);
    }
}
