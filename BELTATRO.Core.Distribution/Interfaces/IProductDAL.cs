/*
 * Declares the data-access contract for products. It covers listings with and without paging,
 * single-product reads, and insert, update and delete of products and their attributes. It also
 * covers images, product and process attribute sets, product number generation and the
 * intermediate-product lookup. Reads return ADO.NET DataSet, DataTable or byte[] values. Writes
 * take loose scalar columns instead of model objects; only InsertProductImage takes a Product and
 * a FileAttach. Each insert, update and delete method takes an appUserID. Only the two
 * GetProductsByFilter overloads report row counts, through ref uint parameters.
 */
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Models;
using System;
using System.Data;

namespace BELTATRO.Core.Distribution.Interfaces
{
    public interface IProductDAL
    {
        /// <summary>
        /// Unpaged read: it has no page arguments or row counters, so the whole result comes back
        /// in one DataSet. chkDelete is passed through as a plain flag alongside searchText.
        /// </summary>
        DataSet GetProducts(String searchText, bool chkDelete);
        /// <summary>
        /// Paged filter query: pageNumber and pageRowCount pick the page, and the string filters
        /// and the DataTable filters tPTF1 and tPTF2 narrow the rows. Each nullable descOrder flag
        /// belongs to one column and may be left null. The two counters are ref, so the
        /// implementation writes both totals back to the caller alongside the returned DataSet.
        /// </summary>
        DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount,
            String productNumberFilter, String productNameFilter,
            DataTable tPTF1, DataTable tPTF2, String productDescriptionFilter, String standardFilter,
            bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1,
            bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard, bool chkDelete,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// The SYBEVAN list's form: adds the customer, vendor and location filters, their sort
        /// flags and a search text.
        /// </summary>
        DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount,
            String productNumberFilter, String productNameFilter,
            DataTable tPTF1, DataTable tPTF2, String productDescriptionFilter, String standardFilter,
            String productCustomerFilter, String productVendorFilter, String productLocationFilter,
            bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1,
            bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard,
            bool? descOrderProductCustomer, bool? descOrderProductVendor, bool? descOrderProductLocation,
            String searchText, bool chkDelete,
            ref uint numberOfTotalRows, ref uint numberOfFilteredRows);
        /// <summary>
        /// Returns a DataSet even for one product. IProductService declares a method of the same
        /// name that returns a Product instead.
        /// </summary>
        DataSet GetProductByID(int productID);
        /// <summary>
        /// True when another product than productID has the same name and standard.
        /// </summary>
        bool ChkProduct(int productID, string productName, string standard);
        /// <summary>
        /// Every product column is a separate argument. The nullable ints (types, uomID, barcode
        /// types, soldToID, boughtFromID, the four productCategpry ids and endProductID) may be
        /// null. The doubles, unitDecimalPoint and the bool flags must always be given. The method
        /// returns an int.
        /// </summary>
        int InsertProduct(string productNumber, string productName, int? productType1ID, int? productType2ID, String productDescription,
            int? uomID, int unitDecimalPoint, String standard, bool inventoryControlled, bool serialTracked,
            double listPrice, double currentCost, bool taxable, String barcode, int? barcodeTypeID, String manufacturerBarcode, int? manufacturerBarcodeTypeID,
            int? soldToID, int? boughtFromID,
            int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID,
            double height, double width, double depth, double weight,
            int? endProductID, int appUserID);
        /// <summary>
        /// Takes the same column list as InsertProduct, preceded by the productID to change, and
        /// returns nothing.
        /// </summary>
        void UpdateProduct(int productID, string productNumber, string productName, int? productType1ID, int? productType2ID, String productDescription,
            int? uomID, int unitDecimalPoint, String standard, bool inventoryControlled, bool serialTracked,
            double listPrice, double currentCost, bool taxable, String barcode, int? barcodeTypeID, String manufacturerBarcode, int? manufacturerBarcodeTypeID,
            int? soldToID, int? boughtFromID,
            int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID,
            double height, double width, double depth, double weight,
            int? endProductID, int appUserID);

        /// <summary>
        /// Takes the acting appUserID as well as the ID. The purchase and sales line deletes in the
        /// other DAL interfaces take only an ID.
        /// </summary>
        void DeleteProduct(int productID, int appUserID);
        /// <summary>
        /// Paged by pageNumber and pageRowCount but, unlike GetProductsByFilter, has no ref row
        /// counters. The product type is given as a productType2Code string, not as a DataTable.
        /// </summary>
        DataSet GetProductsBySearchText(uint pageNumber, uint pageRowCount, string searchText, string productType2Code);
        /// <summary>
        /// The attribute value can be given in three forms: productAttributeValueID,
        /// productAttributeTextValue and productAttributeNumericValue. The ID and the numeric value
        /// are nullable.
        /// </summary>
        int InsertProductAttribute(int productID, int extraAttributeID, int? productAttributeValueID, String productAttributeTextValue, double? productAttributeNumericValue, int appUserID);
        void UpdateProductAttribute(int productAttributeID, int productID, int extraAttributeID, int? productAttributeValueID, String productAttributeTextValue, double? productAttributeNumericValue, int appUserID);
        void DeleteProductAttribute(int productAttributeID, int appUserID);
        /// <summary>
        /// The only write here that takes model objects (Product and FileAttach) instead of scalar
        /// columns; it returns an int.
        /// </summary>
        int InsertProductImage(Product product, FileAttach productImage, int appUserID);
        /// <summary>
        /// Returns the image bytes keyed by productID alone.
        /// </summary>
        byte[] GetProductImage(int productID);
        /// <summary>
        /// Replaces the image bytes for the productID; no image ID is involved.
        /// </summary>
        void UpdateProductImage(int productID, byte[] productImage, int appUserID);
        /// <summary>
        /// Returns a DataTable for the product, where GetProductImage returns a single byte[].
        /// </summary>
        DataTable GetProductImageListByProductID(int productID);
        /// <summary>
        /// Holds two parallel material groups, material1 and material2, with the same fields in
        /// each. Each group has type, backsheet, adhesive and vendor IDs, sizes, a color count, a
        /// CMYK flag and ten color strings. These are followed by adhesive, coating, paper tube and
        /// foil fields. salesLineID is nullable.
        /// </summary>
        int InsertProductProductAttribute(int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID);
        /// <summary>
        /// Takes the same argument list as InsertProductProductAttribute, preceded by
        /// productProductAttributeID, and returns nothing.
        /// </summary>
        void UpdateProductProductAttribute(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID);
        void DeleteProductProductAttribute(int productProductAttributeID, int appUserID);
        /// <summary>
        /// Process attribute columns: equipment type, cylinder sizes, scale-down rate, spacing,
        /// roll and cutting types, print width, sheets per set, arrangement, backsheet numbering,
        /// engraving, resolution and dot density. Almost all of them are nullable.
        /// </summary>
        int InsertProductProcessAttribute(int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID);
        void UpdateProductProcessAttribute(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID);
        /// <summary>
        /// Takes a product ID and a second ID named productCusomtID; the process counterpart below
        /// takes productProcessAttributeID in that position.
        /// </summary>
        void UpdateProductForProductProductAttribute(int productID, int productCusomtID, int appUserID);
        void UpdateProductForProductProcessAttribute(int productID, int productProcessAttributeID, int appUserID);
        DataSet GetProductProductAttributeByProductID(int productID);
        DataSet GetProductProcessAttributeByProductID(int productID);
        /// <summary>
        /// Takes the same parameters as UpdateProductProductAttribute but returns an int instead of
        /// void.
        /// </summary>
        int UpdateProductProductAttributeForNewSalesProduction(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID);
        /// <summary>
        /// Takes the same parameters as UpdateProductProcessAttribute except printWidth, and
        /// returns an int instead of void.
        /// </summary>
        int UpdateProductProcessAttributeForNewSalesProduction(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID);
        /// <summary>
        /// Produces a product number from a customerID. GenerateProductNumber below works from a
        /// productType string instead.
        /// </summary>
        string GenerateProductNumberByCustomer(int customerID);
        String GenerateProductNumber(string productType);
        /// <summary>
        /// Takes a productID. The service version takes the end Product and returns a Product, and
        /// InsertProduct and UpdateProduct carry a nullable endProductID.
        /// </summary>
        DataSet GetIntermediateProduct(int productID);

    }
}
