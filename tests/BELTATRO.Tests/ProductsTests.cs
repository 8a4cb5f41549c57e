/*
 * Drives the product, code, extra-attribute, wood-pattern, manufacturing-process and
 * quality-check-list services through hand-written DAL doubles, which log each write as a string
 * and answer reads with fixed DataSets or IDs. Each test then compares the logged call sequence,
 * and the objects the service mapped back, with exact expectations. Set and Table from TestSupport
 * build those DataSets from a comma-separated column list, where a suffix such as ":Int32" names a
 * column type. A single CodeDAL double feeds every code list a service looks up, so the codes the
 * tests assert on come from its CodeRows. Every test creates its own doubles and shares only the
 * static User.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using BELTATRO.Core.Production.Interfaces;
using BELTATRO.Infra.Models;
using BELTATRO.Infra.Services;
using BELTATRO.Module.Distribution.Services;
using FastReport;
using FastReport.Export.Html;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static BELTATRO.Tests.TestSupport;

namespace BELTATRO.Tests
{
    /// <summary>
    /// Products, product and extra attributes, wood patterns and the product's production dialogs,
    /// through their services with DAL doubles answering like the procedures.
    /// </summary>
    public class ProductsTests
    {
        /// <summary>
        /// AppUserID 7 is the value that closes many expected call strings, such as "InsertCode
        /// Gloss 2 8 7" or "Insert W-3 5 7", showing that the services pass the login user's ID on
        /// to each write.
        /// </summary>
        private static readonly ILoginUser User = new LoginUser(null) { AppUserID = 7 };

        /// <summary>ICodeDAL and ICurrencyDAL double: the code lists the services load; InsertCode records its values.</summary>
        private class CodeDAL : CodeDALDouble
        {
            /// <summary>
            /// Keyed by code type name, with one row of ID, name, description and a trailing null.
            /// The IDs are the ones the tests resolve: 10 becomes "Goods", 20 becomes "Product", 30
            /// becomes "EA", and 71 is the product attribute value checked when a product is read.
            /// </summary>
            private static readonly Dictionary<string, object[]> CodeRows = new Dictionary<string, object[]>
            {
                ["ProductType2"] = new object[] { 20, "Product", "제품", null },
                ["UOM"] = new object[] { 30, "EA", "개", null },
                ["ProductType1"] = new object[] { 10, "Goods", "상품", null },
                ["Culture"] = new object[] { 1, "en-US", "English", null },
                ["MaterialType"] = new object[] { 40, "Paper", "종이", null },
                ["ProductCategory2"] = new object[] { 50, "Sticker", "스티커", null },
                ["BarcodeType"] = new object[] { 60, "EAN13", "EAN-13", null },
                ["ProductAttribute"] = new object[] { 71, "Gloss", "유광", null },
            };

            /// <summary>
            /// The writes in the order they happened, so tests can compare the whole sequence with
            /// one Assert.Equal.
            /// </summary>
            public List<string> Calls = new List<string>();

            /// <summary>
            /// The lambda gives the base one row for a known type and an empty row array for any
            /// type missing from CodeRows. The second argument is a fixed row, ID 1 with "KRW",
            /// passed to the base.
            /// </summary>
            public CodeDAL() : base(type => CodeRows.TryGetValue(type, out object[] row) ? new[] { row } : new object[0][], new object[] { 1, "KRW" }) { }

            /// <summary>
            /// Returns 55 for every new code, and the translation test expects
            /// "InsertCodeTranslation 55 ...". This shows the service hands the new code's ID to
            /// each translation it inserts. Description and deleted flag are not logged, so they
            /// are not checked.
            /// </summary>
            public override int InsertCode(string codeName, string codeDescription, int codeTypeID, int? subCodeTypeID, bool deletedFlag, int appUserID) { Calls.Add($"InsertCode {codeName} {codeTypeID} {subCodeTypeID} {appUserID}"); return 55; }
            /// <summary>
            /// Logs the code ID, culture and text of each translation insert. Its return value of 1
            /// is not asserted anywhere.
            /// </summary>
            public override int InsertCodeTranslation(int codeID, int cultureID, string translation, int appUserID) { Calls.Add($"InsertCodeTranslation {codeID} {cultureID} {translation}"); return 1; }
        }

        /// <summary>IProductDAL double: records the writes, keeps the stored image and answers reads with procedure-shaped tables.</summary>
        private class ProductDAL : IProductDAL
        {
            /// <summary>
            /// Shared by every logging member below, so a test sees the product, attribute,
            /// process-attribute and image writes as one ordered list.
            /// </summary>
            public List<string> Calls = new List<string>();
            /// <summary>
            /// Returned as is by GetProductByID, so a test shapes the product read by adding tables
            /// and editing rows in this same DataSet between calls.
            /// </summary>
            public DataSet ProductByID = new DataSet();
            /// <summary>
            /// Stays null until a test assigns it, and it is the only answer GetProductsByFilter
            /// gives.
            /// </summary>
            public DataSet ProductsByFilter;
            /// <summary>
            /// Set by UpdateProductImage and returned by GetProductImage, which gives the image a
            /// save-then-load round trip. It is null before any save.
            /// </summary>
            public byte[] Image;

            /// <summary>
            /// The argument is logged as "Product" in the first test, so the service passes the
            /// product type 2 code name. The fixed number "P-000001" then appears in the
            /// InsertProduct entry.
            /// </summary>
            public string GenerateProductNumber(string productType) { Calls.Add("GenerateNewNumber " + productType); return "P-000001"; }
            /// <summary>
            /// Logs only the type 2 ID, standard, end product ID and user. A null endProductID
            /// prints as nothing, which is why the expected entry has two spaces before the 7.
            /// Returns 100, the product ID the rest of that test expects.
            /// </summary>
            public int InsertProduct(string productNumber, string productName, int? productType1ID, int? productType2ID, string productDescription, int? uomID, int unitDecimalPoint, string standard, bool inventoryControlled, bool serialTracked, double listPrice, double currentCost, bool taxable, string barcode, int? barcodeTypeID, string manufacturerBarcode, int? manufacturerBarcodeTypeID, int? soldToID, int? boughtFromID, int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID, double height, double width, double depth, double weight, int? endProductID, int appUserID)
            { Calls.Add($"InsertProduct {productNumber} {productName} {productType2ID} {standard} {endProductID} {appUserID}"); return 100; }
            /// <summary>
            /// Returns 200 plus the extra attribute ID, so each saved row's new ID tells which
            /// insert it came from: attribute 3 gets 203 and sub code type 8 gets 208. Null value
            /// IDs and null text print as empty.
            /// </summary>
            public int InsertProductAttribute(int productID, int extraAttributeID, int? productAttributeValueID, string productAttributeTextValue, double? productAttributeNumericValue, int appUserID)
            { Calls.Add($"InsertProductAttribute {productID} {extraAttributeID} {productAttributeValueID} {productAttributeTextValue}"); return 200 + extraAttributeID; }
            /// <summary>
            /// Logs the ID of each attribute row the service removes.
            /// </summary>
            public void DeleteProductAttribute(int productAttributeID, int appUserID) => Calls.Add("DeleteProductAttribute " + productAttributeID);
            /// <summary>
            /// Logs only print width, sheets per set and arrangement. The returned 300 is the ID
            /// the service must then link with UpdateProductForProductProcessAttribute.
            /// </summary>
            public int InsertProductProcessAttribute(int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
            { Calls.Add($"InsertProductProcessAttribute {productID} printWidth={printWidth} sheetPerSet={sheetPerSet} arrangement={arrangement}"); return 300; }
            /// <summary>
            /// Logs the link call, for example "UpdateProductForProductProcessAttribute 100 300",
            /// to show the new process attribute ID reached the product.
            /// </summary>
            public void UpdateProductForProductProcessAttribute(int productID, int productProcessAttributeID, int appUserID) => Calls.Add($"UpdateProductForProductProcessAttribute {productID} {productProcessAttributeID}");
            /// <summary>
            /// Logs only the product ID and keeps the bytes in Image. The entry "UpdateProductImage
            /// 100" shows SaveProductImage used the ID that AddProduct wrote back into the product.
            /// </summary>
            public void UpdateProductImage(int productID, byte[] productImage, int appUserID) { Calls.Add("UpdateProductImage " + productID); Image = productImage; }
            public byte[] GetProductImage(int productID) => Image;
            public DataSet GetProductByID(int productID) => ProductByID;
            /// <summary>
            /// Answers true only when standard is "taken", so a test picks the duplicate answer
            /// through the product it passes, and the log shows which fields the service forwarded.
            /// </summary>
            public bool ChkProduct(int productID, string productName, string standard) { Calls.Add($"ChkProduct {productID} {productName} {standard}"); return standard == "taken"; }
            /// <summary>
            /// The overload with customer, vendor and location filters. It logs those filters, the
            /// customer sort flag, the search text and the row count of the type 2 table, which
            /// shows how many codes the service turned into table rows. It never sets the ref
            /// counts, so any counts the caller gets must come from the service reading the
            /// returned tables.
            /// </summary>
            public DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount, string productNumberFilter, string productNameFilter, DataTable tPTF1, DataTable tPTF2, string productDescriptionFilter, string standardFilter, string productCustomerFilter, string productVendorFilter, string productLocationFilter, bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard, bool? descOrderProductCustomer, bool? descOrderProductVendor, bool? descOrderProductLocation, string searchText, bool chkDelete, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
            { Calls.Add($"GetProductsByFilter {productCustomerFilter} {productVendorFilter} {productLocationFilter} {descOrderProductCustomer} {searchText} {tPTF2.Rows.Count}"); return ProductsByFilter; }
            /// <summary>
            /// This and every other member that throws NotSupportedException is one the tests must
            /// not reach. A service change that starts calling one fails the test with that
            /// exception, not with a wrong call list.
            /// </summary>
            public DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount, string productNumberFilter, string productNameFilter, DataTable tPTF1, DataTable tPTF2, string productDescriptionFilter, string standardFilter, bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2, bool? descOrderProductDescription, bool? descOrderStandard, bool chkDelete, ref uint numberOfTotalRows, ref uint numberOfFilteredRows) => throw new NotSupportedException();
            public DataSet GetProducts(string searchText, bool chkDelete) => throw new NotSupportedException();
            public void UpdateProduct(int productID, string productNumber, string productName, int? productType1ID, int? productType2ID, string productDescription, int? uomID, int unitDecimalPoint, string standard, bool inventoryControlled, bool serialTracked, double listPrice, double currentCost, bool taxable, string barcode, int? barcodeTypeID, string manufacturerBarcode, int? manufacturerBarcodeTypeID, int? soldToID, int? boughtFromID, int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID, double height, double width, double depth, double weight, int? endProductID, int appUserID) => throw new NotSupportedException();
            public void DeleteProduct(int productID, int appUserID) => throw new NotSupportedException();
            public DataSet GetProductsBySearchText(uint pageNumber, uint pageRowCount, string searchText, string productType2Code) => throw new NotSupportedException();
            public void UpdateProductAttribute(int productAttributeID, int productID, int extraAttributeID, int? productAttributeValueID, string productAttributeTextValue, double? productAttributeNumericValue, int appUserID) => throw new NotSupportedException();
            public int InsertProductImage(Product product, FileAttach productImage, int appUserID) => throw new NotSupportedException();
            public DataTable GetProductImageListByProductID(int productID) => throw new NotSupportedException();
            /// <summary>
            /// Logs the product and material 1 type and returns 400. That is the ID expected in the
            /// later link entry "UpdateProductForProductProductAttribute 100 400".
            /// </summary>
            public int InsertProductProductAttribute(int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID) { Calls.Add($"InsertProductProductAttribute {productID} {material1TypeID}"); return 400; }
            public void UpdateProductProductAttribute(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID) => throw new NotSupportedException();
            public void DeleteProductProductAttribute(int productProductAttributeID, int appUserID) => throw new NotSupportedException();
            public void UpdateProductProcessAttribute(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID) => throw new NotSupportedException();
            /// <summary>
            /// Logs the link of a newly inserted material attribute to its product.
            /// </summary>
            public void UpdateProductForProductProductAttribute(int productID, int productCusomtID, int appUserID) => Calls.Add($"UpdateProductForProductProductAttribute {productID} {productCusomtID}");
            public DataSet GetProductProductAttributeByProductID(int productID) => throw new NotSupportedException();
            public DataSet GetProductProcessAttributeByProductID(int productID) => throw new NotSupportedException();
            public int UpdateProductProductAttributeForNewSalesProduction(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID) => throw new NotSupportedException();
            public int UpdateProductProcessAttributeForNewSalesProduction(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID) => throw new NotSupportedException();
            public string GenerateProductNumberByCustomer(int customerID) => throw new NotSupportedException();
            public DataSet GetIntermediateProduct(int productID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Takes the ProductDAL class rather than the interface, so the derived ProductLookupDAL
        /// can be passed as well. The argument order must follow the ProductService constructor.
        /// </summary>
        private static ProductService NewProductService(ProductDAL dal)
        {
            // One CodeDAL backs every code list, so any code ID in a product table resolves only
            // through CodeRows. Types without an entry load no codes.
            var codes = new CodeDAL();
            return new ProductService(dal, new ProductType1Codes(codes), new ProductType2Codes(codes), new UOMCodes(codes), new ProductCategory1Codes(codes),
                new ProductCategory2Codes(codes), new BarcodeTypeCodes(codes), new Currencies(codes), new FileAttachTypeCodes(codes), new MaterialTypeCodes(codes),
                new BackSheetTypeCodes(codes), new AdhesiveTypeCodes(codes), new CoatingTypeCodes(codes), new IsPartialAdhesiveCodes(codes), new PaperTubeTypeCodes(codes),
                new FoilTypeCodes(codes), new EquipmentTypeCodes(codes), new RollTypeCodes(codes), new CuttingTypeCodes(codes), new EngravingTypeCodes(codes),
                new PrintingResolutionCodes(codes), new DotDensityCodes(codes), new ProductAttributeCodes(codes), null, null);
        }

        /// <summary>
        /// Checks the whole add path in order: number, product row, each added attribute, process
        /// attribute and its link. It then checks that the image is stored under the new ID and
        /// that a later update inserts and links a material attribute.
        /// </summary>
        [Fact]
        public void AProductWithAttributesAndAnImageIsSavedAndReadBack()
        {
            var dal = new ProductDAL();
            var service = NewProductService(dal);
            // ProductType2's CodeName "Product" becomes the argument of GenerateProductNumber. The
            // process attribute's three logged fields are the ones set here.
            var product = new Product { ProductName = "라벨", Standard = "50x30", ProductType2 = new Code { CodeID = 20, CodeName = "Product" },
                                        ProductProcessAttribute = new ProductProcessAttribute { PrintWidth = 12.5, SheetPerSet = 4, Arrangement = "2x2" } };
            // Value ID 31 and no text produce "InsertProductAttribute 100 3 31 " with a trailing
            // space for the null text.
            product.ProductAttributeList.Add(new ProductAttribute { Action = ListAction.Add, ExtraAttribute = new ExtraAttribute { ExtraAttributeID = 3 },
                                                                    ProductAttributeValue = new ExtraAttributeValue { ExtraAttributeValueID = 31 } });
            // A SYBEVAN row: a sub code type of the product attribute codes.
            product.ProductAttributeList.Add(new ProductAttribute { Action = ListAction.Add, SubCodeType = new CodeType { CodeTypeID = 8 }, ProductAttributeTextValue = "광택" });

            // AddProduct returns the ID from InsertProduct and also stores it on the product. The
            // image save below relies on that stored ID.
            int productID = service.AddProduct(product, User);
            service.SaveProductImage(product, new byte[] { 1, 2, 3 }, User);

            Assert.Equal(100, productID);
            // The expected order shows that attributes are inserted before the process attribute,
            // and that the image write comes only from the separate SaveProductImage call.
            Assert.Equal(new[]
            {
                "GenerateNewNumber Product", "InsertProduct P-000001 라벨 20 50x30  7",
                "InsertProductAttribute 100 3 31 ", "InsertProductAttribute 100 8  광택",
                "InsertProductProcessAttribute 100 printWidth=12.5 sheetPerSet=4 arrangement=2x2", "UpdateProductForProductProcessAttribute 100 300",
                "UpdateProductImage 100"
            }, dal.Calls);
            // 203 and 208 come from the double's 200-plus-ID rule, proving each row received the
            // ID of its own insert.
            Assert.Equal(new[] { 203, 208 }, product.ProductAttributeList.Select(pa => pa.ProductAttributeID));
            // After saving, every row is back to Normal. This is why the later UpdateProduct logs
            // no attribute inserts.
            Assert.All(product.ProductAttributeList, pa => Assert.Equal(ListAction.Normal, pa.Action));
            // Reads back the bytes the double kept from the save above.
            Assert.Equal(new byte[] { 1, 2, 3 }, service.LoadProductImage(product));

            // Material attributes added on a later save are linked to the product, as on the first.
            product.ProductProductAttribute = new ProductProductAttribute { Material1Type = new Code { CodeID = 40 }, Action = ListAction.Insert };
            // Clearing the log leaves only the update's own calls for the next assertion.
            dal.Calls.Clear();
            // The double's UpdateProduct throws, so this passes only while the service's update
            // path sends no product row write to it. The expected log shows only the material
            // attribute insert and its link.
            service.UpdateProduct(product, User);
            // 400 is the double's fixed answer for the material attribute insert, and it reaches
            // the product through the link call.
            Assert.Equal(new[] { "InsertProductProductAttribute 100 40", "UpdateProductForProductProductAttribute 100 400" }, dal.Calls);
        }

        /// <summary>
        /// Reads a product from one procedure-shaped row, then from the longer table layout with
        /// stored attributes, and finally from an empty table.
        /// </summary>
        [Fact]
        public void AProductIsReadWithItsSavedFieldsAndAttributesAndAMissingOneIsNull()
        {
            var dal = new ProductDAL();
            var service = NewProductService(dal);
            // Type IDs 10, 20 and 30 and barcode type 60 resolve through CodeRows. Category 2 is
            // 40 here, which CodeRows does not list, yet the product still reports CodeID 40. End
            // product 9 comes back as a product reference with that ID.
            dal.ProductByID = Set(Table("product_id:Int32,product_number,product_name,product_type1_id:Int32,product_type2_id:Int32,product_description,uom_id:Int32,unit_decimal_point:Int32,standard,inventory_controlled:Boolean,serial_tracked:Boolean,list_price:Decimal,current_cost:Decimal,currency_id:Int32,taxable:Boolean,product_category1_id:Int32,product_category2_id:Int32,product_category3_id:Int32,product_category4_id:Int32,height:Decimal,width:Decimal,depth:Decimal,weight:Decimal,barcode,barcode_type_id:Int32,manufacturer_barcode,manufacturer_barcode_type_id:Int32,vendor_id:Int32,end_product_id:Int32,serial_barcode_size_from:Int32,serial_barcode_size_to:Int32,lot_managed:Boolean,created_date:DateTime,modified_date:DateTime",
                new object[] { 5, "P-5", "라벨", 10, 20, null, 30, 0, "50x30", true, false, 1.5m, 1m, 1, true, null, 40, null, null, 0m, 0m, 0m, 0m, "B5", null, "M5", 60, null, 9, 0, 0, false, DateTime.Today, DateTime.Today }));

            // Only table 0 exists at this point, so the product is read from the first table
            // alone.
            Product product = service.GetProductByID(5);
            Assert.Equal("P-5", product.ProductNumber);
            Assert.Equal("Product", product.ProductType2.CodeName);
            // With a single table in the set, the product reports no intermediate product.
            Assert.False(product.HasIntermediateProduct);
            Assert.Equal((40, "M5", 60, 9), (product.ProductCategory2.CodeID, product.ManufacturerBarcode, product.ManufacturerBarcodeType.CodeID, product.EndProduct.ProductID));

            // The SYBEVAN form: category 2 from its own list, and the stored attribute rows after the seven other tables.
            dal.ProductByID.Tables[0].Rows[0]["product_category2_id"] = 50;
            // Seven empty tables fill indexes 1 to 7, so the attribute table added next sits at
            // index 8, where the service reads stored attributes.
            dal.ProductByID.Tables.AddRange(Enumerable.Range(1, 7).Select(i => new DataTable()).ToArray());
            // Attribute row 208 for sub code type 8, with value ID 71. 71 is the "Gloss" row of
            // the ProductAttribute codes, so the value list can select it.
            dal.ProductByID.Tables.Add(Table("product_attribute_id:Int32,extra_attribute_id:Int32,code_type_name,code_type_description,product_attribute_value_id:Int32,product_attribute_text_value,product_attribute_numeric_value:Decimal",
                new object[] { 208, 8, "Finish", "마감", 71, "광택", null }));
            // Same DataSet, now with category 2 set to 50 and the attribute table present. 50 is
            // the ID CodeRows lists for ProductCategory2.
            product = service.GetProductByID(5);
            ProductAttribute attribute = product.ProductAttributeList.Single();
            // A freshly read attribute must be in the Normal state, with its value list's current
            // item on code 71.
            Assert.Equal((50, 208, 8, "광택", 71, ListAction.Normal), (product.ProductCategory2.CodeID, attribute.ProductAttributeID, attribute.SubCodeType.CodeTypeID,
                attribute.ProductAttributeTextValue, ((Code)attribute.ProductAttributeValues.CurrentItem).CodeID, attribute.Action));
            // Once the screen has initialised the product, choosing another value marks the stored row for the update.
            product.SetInitialization();
            // Moving the current value after SetInitialization turns the stored row into Modified,
            // so a later save would update it. Without SetInitialization the load itself would not
            // count as a change, as the Normal state above shows.
            attribute.ProductAttributeValues.MoveCurrentTo(null);
            Assert.Equal(ListAction.Modified, attribute.Action);

            // With no product row left, the service returns null rather than an empty product.
            dal.ProductByID.Tables[0].Rows.Clear();
            Assert.Null(service.GetProductByID(5));
        }

        /// <summary>
        /// Checks that every filter reaches the DAL overload that takes customer, vendor and
        /// location. It also checks the row counts read from the second table, the customer and
        /// vendor mapping, and that the duplicate check passes the product's fields on.
        /// </summary>
        [Fact]
        public void TheSybevanListFiltersByCustomerVendorAndLocationAndTheDuplicateCheckAsksTheDAL()
        {
            var dal = new ProductDAL();
            var service = NewProductService(dal);
            // The product table has a customer but a null vendor. The second table carries the
            // counts: 9 in total and 1 after filtering.
            dal.ProductsByFilter = Set(
                Table("product_id:Int32,product_number,product_name,product_type1_id:Int32,product_type2_id:Int32,standard,product_description,unit_decimal_point:Int32,uom_id:Int32,customer_id:Int32,customer_name,vendor_id:Int32,vendor_name",
                      new object[] { 5, "P-5", "라벨", 10, 20, "50x30", null, 0, 30, 4, "한빛", null, null }),
                Table("total_row_count:Int32,filtered_row_count:Int32", new object[] { 9, 1 }));
            // The double never writes these, so the values asserted below come from the service
            // reading the second table.
            uint total = 0, filtered = 0;

            // Six null sort flags come before the true one, so true lands on the customer sort,
            // which the log shows as "True". The type 2 collection holds one code, which becomes
            // the single row counted in the log.
            var products = service.GetProductsByFilter(1, 20, null, null, new ObservableCollection<Code>(), new ObservableCollection<Code> { new Code { CodeID = 20 } },
                null, null, "한빛", "대한", "1창고", null, null, null, null, null, null, true, null, null, "라벨", false, ref total, ref filtered);

            // The logged row count of 1 is the table the service built from the one type 2 code.
            Assert.Equal("GetProductsByFilter 한빛 대한 1창고 True 라벨 1", dal.Calls.Single());
            Assert.Equal((9u, 1u), (total, filtered));
            // Customer 4 with its name becomes SoldTo. The null vendor_id leaves BoughtFrom null
            // rather than an empty vendor.
            Assert.Equal("한빛", products.Single().SoldTo.CustomerName);
            Assert.Null(products.Single().BoughtFrom);
            // True only because Standard is "taken", the one value the double treats as already
            // used.
            Assert.True(service.ChkProduct(new Product { ProductID = 5, ProductName = "라벨", Standard = "taken" }, User));
            Assert.Equal("ChkProduct 5 라벨 taken", dal.Calls.Last());
        }

        /// <summary>
        /// Checks that a code with a sub code type is inserted with both type IDs, and that its
        /// added translation then gets the new code ID.
        /// </summary>
        [Fact]
        public void ACodeTypeProductAttributeIsSavedWithItsTranslation()
        {
            var dal = new CodeDAL();
            // CodeType 2 and SubCodeType 8 become the codeTypeID and subCodeTypeID logged as "2
            // 8".
            var code = new Code { CodeName = "Gloss", CodeType = new CodeType { CodeTypeID = 2 }, SubCodeType = new CodeType { CodeTypeID = 8 } };
            code.CodeTranslationList.Add(new CodeTranslation { Action = ListAction.Add, Culture = new Code { CodeID = 1 }, Translation = "광택" });

            // The culture list reads from the same double, whose Culture row has ID 1, matching
            // the translation's culture.
            new CodeService(dal, new CultureCodes(dal)).AddCode(code, User);

            // 55 is the double's answer to InsertCode, so the translation insert uses the ID of
            // the code just written.
            Assert.Equal(new[] { "InsertCode Gloss 2 8 7", "InsertCodeTranslation 55 1 광택" }, dal.Calls);
        }

        /// <summary>IExtraAttributeDAL double recording the value and translation writes.</summary>
        private class ExtraAttributeDAL : IExtraAttributeDAL
        {
            /// <summary>
            /// Value and translation writes in order. The value insert returns 40 and the
            /// translation insert returns 41, so the test can check where each ID ends up.
            /// </summary>
            public List<string> Calls = new List<string>();
            /// <summary>
            /// Logs the value name, owning extra attribute and user. The description and deleted
            /// flag are not logged.
            /// </summary>
            public int InsertExtraAttributeValue(string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID) { Calls.Add($"InsertValue {extraAttributeValueName} {extraAttributeID} {appUserID}"); return 40; }
            public int InsertExtraAttributeValueTranslation(int extraAttributeValueID, int codeID, string translation, int appUserID) { Calls.Add($"InsertTranslation {extraAttributeValueID} {codeID} {translation}"); return 41; }
            /// <summary>
            /// Logs the value ID with the new name, which shows the update used the ID returned by
            /// the earlier insert.
            /// </summary>
            public void UpdateExtraAttributeValue(int extraAttributeValueID, string extraAttributeValueName, string extraAttributeValueDescription, int extraAttributeID, bool deletedFlag, int appUserID) => Calls.Add($"UpdateValue {extraAttributeValueID} {extraAttributeValueName}");
            /// <summary>
            /// Logs the translation ID and text; an update without the ID from the earlier insert
            /// would show a different number here.
            /// </summary>
            public void UpdateExtraAttributeValueTranslation(int extraAttributeValueTranslationID, int extraAttributeValueID, int codeID, string translation, int appUserID) => Calls.Add($"UpdateTranslation {extraAttributeValueTranslationID} {translation}");
            /// <summary>
            /// Logs only the ID of the removed translation.
            /// </summary>
            public void DeleteExtraAttributeValueTranslation(int extraAttributeValueTranslationID) => Calls.Add($"DeleteTranslation {extraAttributeValueTranslationID}");
            public DataSet GetExtraAttributes(bool? deletedFlag) => throw new NotSupportedException();
            public DataSet GetExtraAttributeByID(int selectedExtraAttributeID) => throw new NotSupportedException();
            public DataSet GetExtraAttributeValues(int extraAttributeID, string searchText, bool? deletedFlag) => throw new NotSupportedException();
            public DataSet GetAllExtraAttributeValues(bool? deletedFlag) => throw new NotSupportedException();
            public DataSet GetExtraAttributeValueByID(int selectedExtraAttributeValueID) => throw new NotSupportedException();
            public void DeleteExtraAttributeValue(int extraAttributeValueID, int appUserID) => throw new NotSupportedException();
            public int InsertExtraAttribute(string extraAttributeName, string extraAttributeDescription, int extraAttributeGroup, int extraAttributeValueType, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, int appUserID) => throw new NotSupportedException();
            public int InsertExtraAttributeTranslation(int extraAttributeID, int codeID, string translation, int appUserID) => throw new NotSupportedException();
            public void UpdateExtraAttribute(int extraAttributeID, string extraAttributeName, string extraAttributeDescription, int extraAttributeGroup, int extraAttributeValueType, int? numberOfLines, int? decimalPosition, string unitText, bool checkBoxDefaultValue, bool deletedFlag, int appUserID) => throw new NotSupportedException();
            public void DeleteExtraAttribute(int extraAttributeID, int appUserID) => throw new NotSupportedException();
            public void UpdateExtraAttributeTranslation(int extraAttributeTranslationID, int extraAttributeID, int cultureID, string translation, int appUserID) => throw new NotSupportedException();
            public void DeleteExtraAttributeTranslation(int extraAttributeTranslationID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Adds a value with one translation, then updates it with one changed and one deleted
        /// translation. The full call order and the remaining list are checked at the end.
        /// </summary>
        [Fact]
        public void AnExtraAttributeValueIsSavedWithItsTranslations()
        {
            var dal = new ExtraAttributeDAL();
            var codes = new CodeDAL();
            var service = new ExtraAttributeService(dal, new CultureCodes(codes), new ExtraAttributeGroupCodes(codes), new ExtraAttributeValueTypeCodes(codes));
            var value = new ExtraAttributeValue { ExtraAttributeValueName = "Red", ExtraAttribute = new ExtraAttribute { ExtraAttributeID = 3 } };
            value.ExtraAttributeValueTranslationList.Add(new ExtraAttributeValueTranslation { Action = ListAction.Add, Culture = new Code { CodeID = 1 }, Translation = "빨강" });

            // The returned 40 is the double's value insert ID. The translation insert that follows
            // logs it.
            Assert.Equal(40, service.AddExtraAttributeValue(value, User));
            // The insert's 41 is written back into the translation, and the later update logs it
            // as "UpdateTranslation 41".
            Assert.Equal(41, value.ExtraAttributeValueTranslationList.Single().ExtraAttributeValueTranslationID);

            value.ExtraAttributeValueName = "Crimson";
            value.ExtraAttributeValueTranslationList[0].Action = ListAction.Update;
            // A Delete row with ID 9 reaches the DAL only as "DeleteTranslation 9". The culture is
            // set, but the double does not log it.
            value.ExtraAttributeValueTranslationList.Add(new ExtraAttributeValueTranslation { ExtraAttributeValueTranslationID = 9, Action = ListAction.Delete, Culture = new Code { CodeID = 1 } });
            service.UpdateExtraAttributeValue(value, User);

            // The value update comes before the translation writes, and each translation write
            // follows its own Action.
            Assert.Equal(new[] { "InsertValue Red 3 7", "InsertTranslation 40 1 빨강", "UpdateValue 40 Crimson", "UpdateTranslation 41 빨강", "DeleteTranslation 9" }, dal.Calls);
            // The deleted translation is gone from the list after the save, leaving only the
            // updated one.
            Assert.Single(value.ExtraAttributeValueTranslationList);
        }

        /// <summary>IWoodPatternDAL double: one page of patterns, one with no product; records the writes.</summary>
        private class WoodPatternDAL : IWoodPatternDAL
        {
            public List<string> Calls = new List<string>();
            /// <summary>
            /// Answers with four tables: the patterns, the row counts (4 in total, 2 after
            /// filtering), an empty user table, and the products the patterns refer to. Pattern 1
            /// points to product 5 and pattern 2 has none.
            /// </summary>
            public DataSet GetWoodPatternsBySearchText(string searchText, uint pageNumber, uint pageRowCount)
            {
                Calls.Add($"Get {searchText} {pageNumber} {pageRowCount}");
                return Set(Table("wood_pattern_id:Int32,wood_pattern_code,wood_pattern_description,product_id:Int32,purchase_date:DateTime,disposed_date:DateTime,created_date:DateTime,modified_date:DateTime",
                                 new object[] { 1, "W-1", null, 5, null, null, DateTime.Today, DateTime.Today }, new object[] { 2, "W-2", null, null, null, null, DateTime.Today, DateTime.Today }),
                           Table("total_row_count:Int32,filtered_row_count:Int32", new object[] { 4, 2 }),
                           Table("app_user_id:Int32,user_account,name,email,employee_number,organizational_unit_id:Int32,deleted_flag:Boolean"),
                           Table("product_id:Int32,product_number,product_name,product_type1_id:Int32,product_type2_id:Int32,product_description,unit_decimal_point:Int32,uom_id:Int32,inventory_controlled:Boolean",
                                 new object[] { 5, "P-5", "라벨", 10, 20, null, 0, 30, true }));
            }
            /// <summary>
            /// Logs the product of the new pattern, or nothing when it has none. Returns 3, which
            /// the test expects to see as the new pattern's ID.
            /// </summary>
            public int InsertWoodPattern(WoodPattern woodPattern, int appUserID) { Calls.Add($"Insert {woodPattern.WoodPatternCode} {woodPattern.Product?.ProductID} {appUserID}"); return 3; }
            /// <summary>
            /// Logs the pattern ID and its new code.
            /// </summary>
            public void UpdateWoodPattern(WoodPattern woodPattern, int appUserID) => Calls.Add($"Update {woodPattern.WoodPatternID} {woodPattern.WoodPatternCode}");
            public int DeleteWoodPattern(int woodPatternID) => throw new NotSupportedException();
            public bool ChkWoodPatternForDuplication(int woodPatternID, string woodPatternCode) => throw new NotSupportedException();
            public DataTable GetPurchaseReceiptToWoodPattern(int purchaseOrderID) => throw new NotSupportedException();
            public DataTable GetWoodPatternsByWoodPatternTypeID(Code woodPatternType) => throw new NotSupportedException();
        }

        /// <summary>
        /// Checks that the page of patterns carries its counts and products. It also checks that a
        /// save writes only the rows marked Update or New, each by its Action.
        /// </summary>
        [Fact]
        public void WoodPatternsAreListedWithTheirProductsAndSavedByAction()
        {
            var dal = new WoodPatternDAL();
            var codes = new CodeDAL();
            // The product and UOM code lists come from the shared CodeDAL. The last argument is
            // null.
            var service = new WoodPatternService(dal, new ProductType1Codes(codes), new ProductType2Codes(codes), new UOMCodes(codes), null);
            uint total = 0, filtered = 0;

            // The double logs "Get W 1 20", which shows the search text and paging reached the DAL
            // unchanged.
            var patterns = service.GetWoodPatternsBySearchText("W", 1, 20, ref total, ref filtered);

            Assert.Equal((4u, 2u), (total, filtered));
            // Pattern 1's product_id 5 is joined to the product table's row, so the product name
            // comes from that table.
            Assert.Equal("라벨", patterns[0].Product.ProductName);
            // A null product_id gives no product at all, not an empty one.
            Assert.Null(patterns[1].Product);

            patterns[1].WoodPatternCode = "W-2b";
            // Pattern 0 keeps its loaded Action, and the expected log holds no write for it.
            patterns[1].Action = ListAction.Update;
            // The new pattern reuses pattern 0's product, so the insert logs product ID 5.
            patterns.Add(new WoodPattern { WoodPatternCode = "W-3", Product = patterns[0].Product, Action = ListAction.New });
            service.SaveWoodPattern(patterns, User);

            // The writes follow list order: the update of index 1, then the insert of index 2.
            Assert.Equal(new[] { "Get W 1 20", "Update 2 W-2b", "Insert W-3 5 7" }, dal.Calls);
            // The insert's returned 3 is written back into the new pattern.
            Assert.Equal(3, patterns[2].WoodPatternID);
        }

        /// <summary>IProductManufacturingProcessDAL and IProductQualityCheckListDAL double: a route of two processes, one on it.</summary>
        private class ProductionDAL : IProductManufacturingProcessDAL, IProductQualityCheckListDAL
        {
            /// <summary>
            /// Process writes and quality-check link writes go into one list, since one double
            /// serves both services.
            /// </summary>
            public List<string> Calls = new List<string>();
            /// <summary>
            /// The check list ID the product is linked to. It stays null until a test sets it,
            /// which makes the first read show no link.
            /// </summary>
            public int? LinkedCheckListID;
            /// <summary>
            /// Process 1 has link ID 11 with quantity, UOM 30 and order 1. Process 2 has only its
            /// ID and name, so it starts without a link.
            /// </summary>
            public DataSet GetProductManufacturingProcesses(int productID) => Set(Table("manufacturing_process_id:Int32,manufacturing_process_name,product_manufacturing_process_id:Int32,unit_production_qty:Decimal,unit_production_uom_id:Int32,is_last_process:Boolean,process_order:Int32,special_notes,quality_check_list_id:Int32,quality_check_list_name",
                new object[] { 1, "인쇄", 11, 1m, 30, false, 1, null, null, null }, new object[] { 2, "재단", null, null, null, null, null, null, null, null }));
            /// <summary>
            /// Logs process, product, order and last-process flag. Returns 12, the link ID that a
            /// later deselection must delete.
            /// </summary>
            public int InsertProductManufacturingProcess(int manufacturingProcessID, int productID, double? unitProductionQty, int? unitProductionUOMID, bool isLastProcess, int processOrder, string specialNotes, int? qualityCheckListID, int appUserID) { Calls.Add($"Insert {manufacturingProcessID} {productID} {processOrder} {isLastProcess}"); return 12; }
            /// <summary>
            /// Logs only the link ID and the process order.
            /// </summary>
            public void UpdateProductManufacturingProcess(int productManufacturingProcessID, int manufacturingProcessID, int productID, double? unitProductionQty, int? unitProductionUOMID, bool isLastProcess, int processOrder, string specialNotes, int? qualityCheckListID, int appUserID) => Calls.Add($"Update {productManufacturingProcessID} {processOrder}");
            /// <summary>
            /// Logs the link ID passed for deletion.
            /// </summary>
            public void DeleteProductManufacturingProcess(int productManufacturingProcessID, int appUserID) => Calls.Add($"Delete {productManufacturingProcessID}");
            /// <summary>
            /// Echoes the requested QA type into the type row, together with LinkedCheckListID. The
            /// second table offers check lists 80 ("외관") and 81 ("치수").
            /// </summary>
            public DataSet GetProductQualityCheckListByProduct(int productID, string qAType) => Set(
                Table("quality_check_type_id:Int32,quality_check_type_name,quality_check_list_id:Int32", new object[] { 70, qAType, LinkedCheckListID }),
                Table("quality_check_list_id:Int32,quality_check_list_name", new object[] { 80, "외관" }, new object[] { 81, "치수" }));
            /// <summary>
            /// The insert and update members log the same three IDs, so the expected list tells
            /// which of the two the service chose.
            /// </summary>
            public void InsertProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID, int appUserID) => Calls.Add($"InsertLink {productID} {qualityCheckTypeID} {qualityCheckListID}");
            public void UpdateProductQualityCheckList(int productID, int qualityCheckTypeID, int qualityCheckListID, int appUserID) => Calls.Add($"UpdateLink {productID} {qualityCheckTypeID} {qualityCheckListID}");
            public void DeleteProductQualityCheckList(int productID, int qualityCheckTypeID) => Calls.Add($"DeleteLink {productID} {qualityCheckTypeID}");
            public int InsertProductManufacturingProcessAttribute(int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID, string processAttributeTextValue, int appUserID) => throw new NotSupportedException();
            public void UpdateProductManufacturingProcessAttribute(int productManufacturingProcessAttributeID, int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID, string processAttributeTextValue, int appUserID) => throw new NotSupportedException();
            public void DeleteProductanufacturingProcessAttribute(int productManufacturingProcessAttributeID, int appUserID) => throw new NotSupportedException();
            public int InsertProductionBOMConsumption(int productManufacturingProcessID, int codeID, int productID, double qty, int appUserID) => throw new NotSupportedException();
            public void UpdateProductionBOMConsumption(int productionBOMConsumptionID, int productManufacturingProcessID, int codeID, int productID, double qty, int appUserID) => throw new NotSupportedException();
            public void DeleteProductionBOMConsumption(int productionBOMConsumptionID, int appUserID) => throw new NotSupportedException();
            public DataSet GetProductManufacturingProcessByID(int productManufacturingProcessID) => throw new NotSupportedException();
            public DataTable GetProductionBOMConsumptionByProductID(int productID) => throw new NotSupportedException();
            public DataSet GetYKProductManufacturingProcesses(int productID) => throw new NotSupportedException();
        }

        /// <summary>
        /// Checks that ticking and unticking processes turns into insert, update and delete calls
        /// across two saves.
        /// </summary>
        [Fact]
        public void AProductRouteIsSavedFromTheTickedProcesses()
        {
            var dal = new ProductionDAL();
            var service = new ProductManufacturingProcessService(dal, new UOMCodes(new CodeDAL()));
            var product = new Product { ProductID = 5 };

            var processes = service.GetProductManufacturingProcesses(product);
            // Only the process with a link ID is selected when loaded.
            Assert.Equal(new[] { true, false }, processes.Select(p => p.IsSelected));
            // UOM 30 resolves to "EA" from CodeRows.
            Assert.Equal("EA", processes[0].UnitProductionUOM.CodeName);
            // Only the linked process counts as one of the product's processes.
            Assert.Single(service.GetProductManufacturingProcessByProductID(5));

            processes[1].IsSelected = true;
            processes[1].ProcessOrder = 2;
            processes[1].IsLastProcess = true;
            // The first save logs only the insert for process 2. Process 1 is unchanged and is not
            // written.
            service.UpdateProductManufacturingProcesses(product, processes, User);
            processes[0].ProcessOrder = 3;
            // The second save changes process 1's order to 3 and unticks process 2, whose link ID
            // is now 12 from the earlier insert.
            processes[1].IsSelected = false;
            service.UpdateProductManufacturingProcesses(product, processes, User);

            // "Delete 12" proves that the ID returned by the first save was kept on the process
            // object.
            Assert.Equal(new[] { "Insert 2 5 2 True", "Update 11 3", "Delete 12" }, dal.Calls);
        }

        /// <summary>
        /// Checks that a product's first quality check list choice is inserted and a second choice
        /// updates it. It also checks that a read returns the linked list by its ID.
        /// </summary>
        [Fact]
        public void AProductQualityCheckListIsLinkedFirstAndChangedAfter()
        {
            var dal = new ProductionDAL();
            var service = new ProductQualityCheckListService(dal);

            var link = service.GetProductQualityCheckListByProduct(new Product { ProductID = 5 }, "Product");
            // LinkedCheckListID is still null, so no list is chosen when the link is first read.
            Assert.Null(link.QualityCheckList);
            link.QualityCheckList = link.QualityCheckLists[1];
            // Index 1 is check list 81. Type ID 70 comes from the first table, giving "InsertLink
            // 5 70 81".
            service.SaveProductionQualityCheckList(link, User);
            link.QualityCheckList = link.QualityCheckLists[0];
            // The second save logs an update, not another insert, so the service remembers that
            // the first save created the link.
            service.SaveProductionQualityCheckList(link, User);

            // With the double now reporting 81, the read must pick "치수", the second of the two
            // check lists.
            dal.LinkedCheckListID = 81;
            Assert.Equal("치수", service.GetProductQualityCheckListByProduct(new Product { ProductID = 5 }, "Product").QualityCheckList.QualityCheckListName);
            Assert.Equal(new[] { "InsertLink 5 70 81", "UpdateLink 5 70 80" }, dal.Calls);
        }

        /// <summary>
        /// Loads the barcode template that is embedded in the assembly containing ProductService,
        /// fills its three parameters and exports it to HTML. It then checks that the name appears
        /// before the number and that the barcode digits are present.
        /// </summary>
        [Fact]
        public void TheBarcodeLabelTemplateShowsTheProductNameNumberAndBarcode()
        {
            var report = new Report();
            // The resource name must match the embedded template's namespace path exactly, or the
            // load gets no stream to read.
            report.Load(typeof(ProductService).Assembly.GetManifestResourceStream("BELTATRO.Module.Distribution.Reports.ProductBarcode.frx"));
            report.SetParameterValue("ProductNumber", "P-000001");
            report.SetParameterValue("ProductName", "Label 50x30");
            report.SetParameterValue("Barcode", "8801234567890");
            var stream = new MemoryStream();
            // A single page with embedded pictures keeps the whole output in one stream, so the
            // text checks below see all of it.
            report.Export(new HTMLExport { SinglePage = true, EmbedPictures = true }, stream);

            string html = Encoding.UTF8.GetString(stream.ToArray());
            // Requires the name to appear in the HTML before the product number.
            Assert.True(html.IndexOf("Label 50x30") >= 0 && html.IndexOf("Label 50x30") < html.IndexOf("P-000001"));
            Assert.Contains("8801234567890", html);
        }

        /// <summary>IProductDAL double whose product lookup answers one page of USP_Distribution_GetProductsBySearchText and records what it was asked.</summary>
        private class ProductLookupDAL : ProductDAL, IProductDAL
        {
            /// <summary>
            /// ProductDAL's members are not virtual, so this class lists IProductDAL again and
            /// implements this one member explicitly. A caller holding the interface then reaches
            /// this version instead of the base's throwing one, while every other member stays the
            /// base's.
            /// </summary>
            DataSet IProductDAL.GetProductsBySearchText(uint pageNumber, uint pageRowCount, string searchText, string productType2Code)
            {
                Calls.Add($"GetProductsBySearchText {pageNumber} {pageRowCount} {searchText} {productType2Code}");
                // These columns have no type suffix. The test still expects list_price 1200m to
                // arrive as the double 1200, and type and UOM IDs to resolve through CodeRows.
                return Set(Table("product_id,product_number,product_name,product_type1_id,product_type2_id,product_description,standard,uom_id,unit_decimal_point,"
                                 + "inventory_controlled,serial_tracked,list_price,current_cost,taxable,modified_date",
                                 new object[] { 5, "P-5", "Label", 10, 20, null, "50x30", 30, 0, true, false, 1200m, 800m, true, DateTime.Today }),
                           Table("total_row_count,filtered_row_count", new object[] { 40, 11 }));
            }
        }

        /// <summary>
        /// Checks that the paging, search text and type 2 code reach the DAL, and that the single
        /// row and the two counts map back.
        /// </summary>
        [Fact]
        public void TheProductLookupPagesBySearchTextAndProductType2AndReportsTheRowCounts()
        {
            var dal = new ProductLookupDAL();
            uint total = 0, filtered = 0;

            // Page 2 of 10 rows with type code "Product", all logged unchanged. The counts 40 and
            // 11 come from the second table.
            var page = NewProductService(dal).GetEntitesBySearchText(2, 10, "Label", "Product", ref total, ref filtered);

            Assert.Equal("GetProductsBySearchText 2 10 Label Product", dal.Calls.Single());
            // Type 1 ID 10, type 2 ID 20 and UOM 30 resolve to "Goods", "Product" and "EA" through
            // the shared code lists.
            Assert.Equal((5, "Label", "Goods", "Product", "EA", 1200d), page.Select(p => (p.ProductID, p.ProductName, p.ProductType1.CodeName, p.ProductType2.CodeName, p.UOM.CodeName, p.ListPrice)).Single());
            Assert.Equal((40u, 11u), (total, filtered));
        }
    }
}
