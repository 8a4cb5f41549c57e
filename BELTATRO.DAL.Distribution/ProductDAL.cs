/*
 * Maps product operations onto SQL Server stored procedures through the DALBase helpers. Each
 * public method builds a fresh command, binds its arguments as typed parameters, runs it, and
 * returns a DataSet, a DataTable, an output value, or nothing. ProductDAL declares no fields of
 * its own, so its methods share no state here and each call stands alone. Inserts, number
 * generators and the image and duplicate lookups read their output parameters only after the
 * command has run. Most record kinds come in insert, update and delete groups that send the same
 * columns with the same SQL types and lengths, so a column change has to be made across the whole
 * group and its procedures.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;

using BELTATRO.Core.Models;
using System.Data.SqlTypes;
using BELTATRO.Core.Codes;

namespace BELTATRO.DAL.Distribution
{
    /// <summary>
    /// Takes command building and execution from DALBase.DALBase and fulfils IProductDAL. No method
    /// here checks its arguments: values, nulls and over-long strings all go to the procedures as
    /// given, and any rule about them is applied in SQL or by the caller.
    /// </summary>
    public class ProductDAL : DALBase.DALBase, IProductDAL
    {
        /// <summary>
        /// Looks products up by name text alone and returns whatever result sets the procedure
        /// produces, untouched. Unlike the filtered lookups below, it sends no paging values and no
        /// culture.
        /// </summary>
        public DataSet GetProducts(string searchText, bool chkDelete)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;

            // The procedure name must match the one in the database exactly, because the command
            // is built as CommandType.StoredProcedure rather than as SQL text.
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductsByName", CommandType.StoredProcedure);
            // searchText is bound with a declared length of 60, the same length used for
            // @product_name on insert and update, so a search can cover a full stored name.
            base.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 60, searchText);
            // This call gives no length, unlike most Bit parameters in this class, and uses the
            // overload of AddSqlParameter that takes only a type and a value; chkDelete goes
            // through unchanged.
            base.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, chkDelete);
            dataSet = base.ExecuteDataSet(sqlCommand);


            // The DataSet is passed back as-is; callers have to check its Tables collection
            // themselves, since no table count or row count is checked here.
            return dataSet;
        }
        /// <summary>
        /// The short form of the filtered product list. It forwards every argument to the long
        /// overload and fills the customer, vendor and location slots with null, so both forms run
        /// the same procedure with the same parameter set.
        /// </summary>
        public DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount, string productNumberFilter, string productNameFilter
            , DataTable tPTF1, DataTable tPTF2, string productDescriptionFilter, string standardFilter
            , bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2
            , bool? descOrderProductDescription, bool? descOrderStandard, bool chkDelete, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // The arguments are positional. The three nulls after standardFilter land on
            // productCustomerFilter, productVendorFilter and productLocationFilter. The four nulls
            // after descOrderStandard land on the three customer, vendor and location sort flags
            // and then on searchText. Inserting a parameter into the long overload shifts these
            // slots, so this call must be updated in step.
            return GetProductsByFilter(pageNumber, pageRowCount, productNumberFilter, productNameFilter, tPTF1, tPTF2, productDescriptionFilter, standardFilter,
                null, null, null, descOrderProductNumber, descOrderProductName, descOrderProductType1, descOrderProductType2, descOrderProductDescription, descOrderStandard,
                null, null, null, null, chkDelete, ref numberOfTotalRows, ref numberOfFilteredRows);
        }
        /// <summary>
        /// The SYBEVAN list's form; the form above sends its customer, vendor and location filters,
        /// their sort flags and the search text as null, which the procedure ignores.
        /// </summary>
        public DataSet GetProductsByFilter(uint pageNumber, uint pageRowCount, string productNumberFilter, string productNameFilter
            , DataTable tPTF1, DataTable tPTF2, string productDescriptionFilter, string standardFilter
            , string productCustomerFilter, string productVendorFilter, string productLocationFilter
            , bool? descOrderProductNumber, bool? descOrderProductName, bool? descOrderProductType1, bool? descOrderProductType2
            , bool? descOrderProductDescription, bool? descOrderStandard, bool? descOrderProductCustomer, bool? descOrderProductVendor, bool? descOrderProductLocation
            , string searchText, bool chkDelete, ref uint numberOfTotalRows, ref uint numberOfFilteredRows)
        {
            // Builds one command with twenty-four parameters: paging, six text or table filters,
            // six sort flags, the deleted flag, three further text filters, their three sort
            // flags, the search text and the culture. Their names must match the procedure's
            // parameter names, but their order here does not matter because SqlClient binds stored
            // procedure parameters by name.
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductsByFiltersAndSortOrder", CommandType.StoredProcedure);
            // pageNumber and pageRowCount are uint but are bound as SQL Int with size 4. Which
            // rows a given page covers is worked out inside the procedure; this method only passes
            // both values along.
            base.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            base.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            // The declared lengths differ per filter: 20 for product number, 60 for name, 1000 for
            // description and 100 for standard. They mirror the lengths used for the matching
            // columns on insert and update, except standard, which is 50 there.
            base.AddSqlParameter(sqlCommand, "@product_number_filter", SqlDbType.NVarChar, 20, productNumberFilter);
            base.AddSqlParameter(sqlCommand, "@product_name_filter", SqlDbType.NVarChar, 60, productNameFilter);
            //Product Type 1
            base.AddSqlParameter(sqlCommand, "@product_type1_filter", SqlDbType.Structured, "dbo.Codes", tPTF1, ParameterDirection.Input);
            //Product Type 2
            base.AddSqlParameter(sqlCommand, "@product_type2_filter", SqlDbType.Structured, "dbo.Codes", tPTF2, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@product_description_filter", SqlDbType.NVarChar, 1000, productDescriptionFilter);
            base.AddSqlParameter(sqlCommand, "@standard_filter", SqlDbType.NVarChar, 100, standardFilter);
            // Each sort flag is a bool? bound as Bit, so it carries one of three states: true,
            // false or null. How each state orders the rows, and which flag wins when several are
            // set, is decided in the procedure.
            base.AddSqlParameter(sqlCommand, "@sort_by_product_number", SqlDbType.Bit , 1 , descOrderProductNumber );
            base.AddSqlParameter(sqlCommand, "@sort_by_product_name", SqlDbType.Bit, 1, descOrderProductName);
            base.AddSqlParameter(sqlCommand, "@sort_by_product_type1", SqlDbType.Bit, 1, descOrderProductType1);
            base.AddSqlParameter(sqlCommand, "@sort_by_product_type2", SqlDbType.Bit, 1, descOrderProductType2);
            base.AddSqlParameter(sqlCommand, "@sort_by_product_description", SqlDbType.Bit, 1, descOrderProductDescription);
            base.AddSqlParameter(sqlCommand, "@sort_by_standard", SqlDbType.Bit, 1, descOrderStandard);
            // The deleted flag is a plain bool, so unlike the sort flags it can never be null;
            // every call states explicitly which rows to include.
            base.AddSqlParameter(sqlCommand, "@deleted_flag", SqlDbType.Bit, chkDelete);
            // The customer, vendor and location filters are free text with lengths of 100, 100 and
            // 50. The short overload always leaves all three null.
            base.AddSqlParameter(sqlCommand, "@customer_filter", SqlDbType.NVarChar, 100, productCustomerFilter);
            base.AddSqlParameter(sqlCommand, "@vendor_filter", SqlDbType.NVarChar, 100, productVendorFilter);
            base.AddSqlParameter(sqlCommand, "@location_filter", SqlDbType.NVarChar, 50, productLocationFilter);
            base.AddSqlParameter(sqlCommand, "@sort_by_customer", SqlDbType.Bit, 1, descOrderProductCustomer);
            base.AddSqlParameter(sqlCommand, "@sort_by_vendor", SqlDbType.Bit, 1, descOrderProductVendor);
            base.AddSqlParameter(sqlCommand, "@sort_by_location", SqlDbType.Bit, 1, descOrderProductLocation);
            // searchText is capped at 50 here, the same length GetProductsBySearchText uses, while
            // the name filter above allows 60.
            base.AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);
            // The value of Culture.culture at the time of the call is sent with every filtered
            // lookup. The same list can therefore come back differently for different culture
            // settings without any other argument changing.
            base.AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 5, Culture.culture);
            // Unlike the other lookups, this one returns the DataSet directly without a local
            // variable; the behaviour is the same.
            return base.ExecuteDataSet(sqlCommand);
        }
        /// <summary>
        /// Loads a single product by its ID and returns the procedure's result sets as a DataSet.
        /// No check is made that a row was found, so an unknown ID comes back as whatever the
        /// procedure returns for it.
        /// </summary>
        public DataSet GetProductByID(int productID)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;

            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductByID", CommandType.StoredProcedure);
            // The parameter is named @product_id_input, not @product_id as in every other product
            // procedure in this class, so copying a call from elsewhere needs this name changed.
            base.AddSqlParameter(sqlCommand, "@product_id_input", SqlDbType.Int, 4, productID);

            // No output parameter is involved; everything comes back in the result sets.
            dataSet = base.ExecuteDataSet(sqlCommand);

            return dataSet;
        }
        /// <summary>
        /// Creates a product from twenty-nine values and returns the new product's ID. Nullable
        /// ints are optional references such as type, unit, barcode type, customer, vendor,
        /// categories and end product; the doubles and bools are always sent with a value.
        /// </summary>
        public int InsertProduct(string productNumber, string productName, int? productType1ID, int? productType2ID, string productDescription, int? uomID, int unitDecimalPoint, string standard, bool inventoryControlled, bool serialTracked, double listPrice, double currentCost, bool taxable, string barcode, int? barcodeTypeID, string manufacturerBarcode, int? manufacturerBarcodeTypeID, int? soldToID, int? boughtFromID, int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID, double height, double width, double depth, double weight, int? endProductID, int appUserID)
        {
            SqlCommand sqlCommand;
            int productID;

            // UpdateProduct sends this same set of values, with the same types and lengths, plus
            // the product ID. A new product column has to be added to both methods and to both
            // procedures.
            sqlCommand = base.GetSqlCommand("USP_Distribution_InsertProduct", CommandType.StoredProcedure);
            // The product number is limited to 20 characters, the same limit the filtered lookup
            // uses for its product number filter.
            base.AddSqlParameter(sqlCommand, "@product_number", SqlDbType.NVarChar, 20, productNumber);
            base.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 60, productName);
            base.AddSqlParameter(sqlCommand, "@product_type1_id", SqlDbType.Int, 4, productType1ID);
            base.AddSqlParameter(sqlCommand, "@product_type2_id", SqlDbType.Int, 4, productType2ID);
            base.AddSqlParameter(sqlCommand, "@product_description", SqlDbType.NVarChar, 1000, productDescription);
            base.AddSqlParameter(sqlCommand, "@uom_id", SqlDbType.Int, 4, uomID);
            // unitDecimalPoint is a required int, not nullable, so every product is stored with an
            // explicit decimal-place setting.
            base.AddSqlParameter(sqlCommand, "@unit_decimal_point", SqlDbType.Int, 4, unitDecimalPoint);
            base.AddSqlParameter(sqlCommand, "@standard", SqlDbType.NVarChar, 50, standard);
            base.AddSqlParameter(sqlCommand, "@inventory_controlled", SqlDbType.Bit, 1, inventoryControlled);
            base.AddSqlParameter(sqlCommand, "@serial_tracked", SqlDbType.Bit, 1, serialTracked);
            base.AddSqlParameter(sqlCommand, "@taxable", SqlDbType.Bit, 1, taxable);
            // Prices and measurements are doubles bound as SQL decimal(18,4): 18 digits in total,
            // 4 of them after the point, which leaves at most 14 before it. A list price of 1234.5
            // fits as 1234.5000.
            base.AddSqlParameter(sqlCommand, "@list_price", SqlDbType.Decimal, 18, 4, listPrice, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@current_cost", SqlDbType.Decimal, 18, 4, currentCost, ParameterDirection.Input);
            // Barcode text may be up to 200 characters, and its type is a separate nullable ID, so
            // a barcode can be stored without a type.
            base.AddSqlParameter(sqlCommand, "@barcode", SqlDbType.NVarChar, 200, barcode);
            base.AddSqlParameter(sqlCommand, "@barcode_type_id", SqlDbType.Int, 4, barcodeTypeID);
            base.AddSqlParameter(sqlCommand, "@manufacturer_barcode", SqlDbType.NVarChar, 200, manufacturerBarcode);
            base.AddSqlParameter(sqlCommand, "@manufacturer_barcode_type_id", SqlDbType.Int, 4, manufacturerBarcodeTypeID);
            // soldToID is sent as @customer_id and boughtFromID as @vendor_id; the C# and SQL
            // names differ, so match on the SQL side when tracing a column.
            base.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, 4, soldToID);
            base.AddSqlParameter(sqlCommand, "@vendor_id", SqlDbType.Int, 4, boughtFromID);
            // The productCategpry parameters are sent as @product_category1_id to
            // @product_category4_id; only the SQL names use the usual spelling.
            base.AddSqlParameter(sqlCommand, "@product_category1_id", SqlDbType.Int, 4, productCategpry1ID);
            base.AddSqlParameter(sqlCommand, "@product_category2_id", SqlDbType.Int, 4, productCategpry2ID);
            base.AddSqlParameter(sqlCommand, "@product_category3_id", SqlDbType.Int, 4, productCategpry3ID);
            base.AddSqlParameter(sqlCommand, "@product_category4_id", SqlDbType.Int, 4, productCategpry4ID);
            // Height, width, depth and weight use the same decimal(18,4) binding as prices, so a
            // weight of 0.12345 has more fraction digits than the column's scale of 4.
            base.AddSqlParameter(sqlCommand, "@height", SqlDbType.Decimal, 18, 4, height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@width", SqlDbType.Decimal, 18, 4, width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@depth", SqlDbType.Decimal, 18, 4, depth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@weight", SqlDbType.Decimal, 18, 4, weight, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@end_product_id", SqlDbType.Int, 4, endProductID);
            // Every write method in this class passes appUserID on to its procedure as
            // @app_user_id alongside the data.
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new ID comes back through this output parameter; it is seeded with 0 only so the
            // parameter has a value before the call.
            base.AddSqlParameter(sqlCommand, "@o_product_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Output values are filled in only after ExecuteNonQuery returns, so this read must
            // stay after the execute line. If the procedure leaves the output as DBNull,
            // Convert.ToInt32 throws InvalidCastException instead of returning 0.
            productID = Convert.ToInt32(sqlCommand.Parameters["@o_product_id"].Value);

            return productID;
        }
        /// <summary>
        /// Rewrites an existing product with the same values InsertProduct takes, keyed by
        /// productID. It returns nothing, so callers receive no sign here of whether a row matched
        /// the ID.
        /// </summary>
        public void UpdateProduct(int productID, string productNumber, string productName, int? productType1ID, int? productType2ID, string productDescription, int? uomID, int unitDecimalPoint, string standard, bool inventoryControlled, bool serialTracked, double listPrice, double currentCost, bool taxable, string barcode, int? barcodeTypeID, string manufacturerBarcode, int? manufacturerBarcodeTypeID, int? soldToID, int? boughtFromID, int? productCategpry1ID, int? productCategpry2ID, int? productCategpry3ID, int? productCategpry4ID, double height, double width, double depth, double weight, int? endProductID, int appUserID)
        {
            SqlCommand sqlCommand;

            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProduct", CommandType.StoredProcedure);
            // @product_id is the only key; every other parameter is a full column value, so
            // omitting an optional value sends null rather than keeping the stored one, unless the
            // procedure treats null specially.
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@product_number", SqlDbType.NVarChar, 20, productNumber);
            base.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 60, productName);
            base.AddSqlParameter(sqlCommand, "@product_type1_id", SqlDbType.Int, 4, productType1ID);
            base.AddSqlParameter(sqlCommand, "@product_type2_id", SqlDbType.Int, 4, productType2ID);
            base.AddSqlParameter(sqlCommand, "@product_description", SqlDbType.NVarChar, 1000, productDescription);
            base.AddSqlParameter(sqlCommand, "@uom_id", SqlDbType.Int, 4, uomID);
            base.AddSqlParameter(sqlCommand, "@unit_decimal_point", SqlDbType.Int, 4, unitDecimalPoint);
            base.AddSqlParameter(sqlCommand, "@standard", SqlDbType.NVarChar, 50, standard);
            base.AddSqlParameter(sqlCommand, "@inventory_controlled", SqlDbType.Bit, 1, inventoryControlled);
            base.AddSqlParameter(sqlCommand, "@serial_tracked", SqlDbType.Bit, 1, serialTracked);
            base.AddSqlParameter(sqlCommand, "@taxable", SqlDbType.Bit, 1, taxable);
            base.AddSqlParameter(sqlCommand, "@list_price", SqlDbType.Decimal, 18, 4, listPrice, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@current_cost", SqlDbType.Decimal, 18, 4, currentCost, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@barcode", SqlDbType.NVarChar, 200, barcode);
            base.AddSqlParameter(sqlCommand, "@barcode_type_id", SqlDbType.Int, 4, barcodeTypeID);
            base.AddSqlParameter(sqlCommand, "@manufacturer_barcode", SqlDbType.NVarChar, 200, manufacturerBarcode);
            base.AddSqlParameter(sqlCommand, "@manufacturer_barcode_type_id", SqlDbType.Int, 4, manufacturerBarcodeTypeID);
            base.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, 4, soldToID);
            base.AddSqlParameter(sqlCommand, "@vendor_id", SqlDbType.Int, 4, boughtFromID);
            base.AddSqlParameter(sqlCommand, "@product_category1_id", SqlDbType.Int, 4, productCategpry1ID);
            base.AddSqlParameter(sqlCommand, "@product_category2_id", SqlDbType.Int, 4, productCategpry2ID);
            base.AddSqlParameter(sqlCommand, "@product_category3_id", SqlDbType.Int, 4, productCategpry3ID);
            base.AddSqlParameter(sqlCommand, "@product_category4_id", SqlDbType.Int, 4, productCategpry4ID);
            base.AddSqlParameter(sqlCommand, "@height", SqlDbType.Decimal, 18, 4, height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@width", SqlDbType.Decimal, 18, 4, width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@depth", SqlDbType.Decimal, 18, 4, depth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@weight", SqlDbType.Decimal, 18, 4, weight, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@end_product_id", SqlDbType.Int, 4, endProductID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // No output parameter is added, so nothing is read back after execution.
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Removes or marks a product by ID through its procedure and records appUserID. Whether
        /// the row is physically removed or only flagged is decided in SQL; the lookups above take
        /// a separate deleted flag.
        /// </summary>
        public void DeleteProduct(int productID, int appUserID)
        {
            SqlCommand sqlCommand;

            sqlCommand = base.GetSqlCommand("USP_Distribution_DeleteProduct", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Paged search by free text, narrowed by a product type 2 given as a code string rather
        /// than as a dbo.Codes table like the filtered lookup uses.
        /// </summary>
        public DataSet GetProductsBySearchText(uint pageNumber, uint pageRowCount, string searchText, string productType2Code)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductsBySearchText", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@page_number", SqlDbType.Int, 4, pageNumber);
            base.AddSqlParameter(sqlCommand, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            base.AddSqlParameter(sqlCommand, "@search_text", SqlDbType.NVarChar, 50, searchText);
            // productType2Code is plain NVarChar(100) text, so only one code can be sent per call.
            base.AddSqlParameter(sqlCommand, "@product_type2_code", SqlDbType.NVarChar, 100, productType2Code);
            // Like the filtered lookup, this search also sends the current Culture.culture value.
            base.AddSqlParameter(sqlCommand, "@culture", SqlDbType.NVarChar, 5, Culture.culture);
            dataSet = base.ExecuteDataSet(sqlCommand);
            // The DataSet is returned without checking how many tables or rows it holds.
            return dataSet;
        }
        /// <summary>
        /// Adds one extra attribute value to a product and returns the new attribute row's ID. The
        /// value can arrive in three forms, as a value ID, as text or as a number, each nullable,
        /// so a caller normally fills the form that fits the attribute.
        /// </summary>
        public int InsertProductAttribute(int productID, int extraAttributeID, int? productAttributeValueID, string productAttributeTextValue, double? productAttributeNumericValue, int appUserID)
        {
            SqlCommand sqlCommand;
            int productAttributeID;

            sqlCommand = base.GetSqlCommand("USP_Distribution_InsertProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            // productAttributeValueID is nullable, for attributes whose value is not picked from a
            // list.
            base.AddSqlParameter(sqlCommand, "@product_attribute_value_id", SqlDbType.Int, 4, productAttributeValueID);
            // The text value is limited to 450 characters.
            base.AddSqlParameter(sqlCommand, "@product_attribute_text_value", SqlDbType.NVarChar, 450, productAttributeTextValue);
            base.AddSqlParameter(sqlCommand, "@product_attribute_numeric_value", SqlDbType.NVarChar, 450, productAttributeNumericValue);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new row's ID is returned through this output, seeded with 0.
            base.AddSqlParameter(sqlCommand, "@o_product_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; a DBNull output here makes Convert.ToInt32 throw.
            productAttributeID = Convert.ToInt32(sqlCommand.Parameters["@o_product_attribute_id"].Value);
            return productAttributeID;
        }
        /// <summary>
        /// Overwrites one attribute row, keyed by productAttributeID, with the same value forms
        /// InsertProductAttribute sends. productID and extraAttributeID are sent again, so the
        /// row's owner and attribute can be changed by this call.
        /// </summary>
        public void UpdateProductAttribute(int productAttributeID, int productID, int extraAttributeID, int? productAttributeValueID, string productAttributeTextValue, double? productAttributeNumericValue, int appUserID)
        {
            SqlCommand sqlCommand;

            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_attribute_id", SqlDbType.Int, 4, productAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_attribute_value_id", SqlDbType.Int, 4, productAttributeValueID);
            base.AddSqlParameter(sqlCommand, "@product_attribute_text_value", SqlDbType.NVarChar, 450, productAttributeTextValue);
            base.AddSqlParameter(sqlCommand, "@product_attribute_numeric_value", SqlDbType.NVarChar, 450, productAttributeNumericValue);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Removes one attribute row by its own ID, not by product, so deleting a product's
        /// attributes means one call per row.
        /// </summary>
        public void DeleteProductAttribute(int productAttributeID, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_DeleteProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_attribute_id", SqlDbType.Int, 4, productAttributeID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Stores a product picture as a file attachment through the general attachment procedure.
        /// It records the product's ID as the reference, the literal "Product" as the reference
        /// table, and the file's type, path, name, extension and size, then returns the new
        /// attachment ID.
        /// </summary>
        public int InsertProductImage(Product product, FileAttach productImage, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_InsertFileAttach", CommandType.StoredProcedure);
            // product must not be null, since product.ProductID is read before anything is sent.
            base.AddSqlParameter(sqlCommand, "@reference_id", SqlDbType.Int, product.ProductID);
            // The reference table is fixed text, and other tables' attachments are told apart from
            // a product's by this value, so it must match what the procedure and the image list
            // lookup expect.
            base.AddSqlParameter(sqlCommand, "@reference_table", SqlDbType.NVarChar, "Product");
            // productImage.FileAttachType must not be null, or reading CodeID throws a
            // NullReferenceException before the command runs.
            base.AddSqlParameter(sqlCommand, "@file_attach_type_id", SqlDbType.Int, productImage.FileAttachType.CodeID);
            base.AddSqlParameter(sqlCommand, "@file_path", SqlDbType.NVarChar, productImage.FilePath);
            base.AddSqlParameter(sqlCommand, "@file_name", SqlDbType.NVarChar, productImage.FileName);
            // Only the first element of FileAttachList supplies the extension and size; any
            // further elements are ignored, and an empty list makes this index throw before the
            // command runs.
            base.AddSqlParameter(sqlCommand, "@extension", SqlDbType.NVarChar, productImage.FileAttachList[0].Extension);
            // The file size is bound as Decimal without a precision or scale, unlike the
            // decimal(18,4) values elsewhere in this class.
            base.AddSqlParameter(sqlCommand, "@file_size", SqlDbType.Decimal, productImage.FileAttachList[0].FileSize);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // This procedure's output is named @out_file_attach_id, not with the o_ prefix used
            // elsewhere, and the read below must use the same name.
            base.AddSqlParameter(sqlCommand, "@out_file_attach_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; a DBNull output makes Convert.ToInt32 throw.
            return Convert.ToInt32(sqlCommand.Parameters["@out_file_attach_id"].Value);
        }
        /// <summary>
        /// Reads one product's picture bytes through an output parameter rather than a result set,
        /// and returns null when the product has none.
        /// </summary>
        public byte[] GetProductImage(int productID)
        {
            SqlCommand sqlCommand;
            // Starts as null so that a missing image returns null rather than an empty array.
            byte[] productImage = null;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductImage", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            // Size -1 is the SqlClient way of declaring varbinary(max), so a picture of any length
            // can come back; the value passed in is null because it is only an output.
            base.AddSqlParameter(sqlCommand, "@o_product_image", SqlDbType.VarBinary, -1, null, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // A missing image comes back as DBNull.Value, not as C# null, so it must be compared
            // with DBNull before the cast. Casting DBNull to byte[] would throw
            // InvalidCastException.
            if (sqlCommand.Parameters["@o_product_image"].Value != DBNull.Value) productImage = (byte[])sqlCommand.Parameters["@o_product_image"].Value;
            return productImage;
        }
        /// <summary>
        /// Writes the picture bytes into the product row that GetProductImage reads.
        /// </summary>
        public void UpdateProductImage(int productID, byte[] productImage, int appUserID)
        {
            // The command is declared and built on one line here; the steps are the same as in the
            // other write methods.
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductImage", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            // Size -1 declares varbinary(max), so the whole byte array is sent whatever its
            // length. A null productImage is passed on as given.
            base.AddSqlParameter(sqlCommand, "@product_image", SqlDbType.VarBinary, -1, productImage);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// @o_result is 1 when another product (not productID) has the same name and standard.
        /// </summary>
        public bool ChkProduct(int productID, string productName, string standard)
        {
            // Builds the duplicate check; none of the write methods in this class calls it, so a
            // caller that wants the check must call it before InsertProduct or UpdateProduct.
            SqlCommand sqlCommand = base.GetSqlCommand("USP_Distribution_ChkProduct", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            // Name and standard use the same lengths, 60 and 50, as on insert and update, so a
            // value that fits there fits here.
            base.AddSqlParameter(sqlCommand, "@product_name", SqlDbType.NVarChar, 60, productName);
            base.AddSqlParameter(sqlCommand, "@standard", SqlDbType.NVarChar, 50, standard);
            // The output is seeded with false only so the parameter has a value before the call.
            base.AddSqlParameter(sqlCommand, "@o_result", SqlDbType.Bit, 1, false, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution. If the procedure leaves @o_result as DBNull, Convert.ToBoolean
            // throws InvalidCastException rather than returning false.
            return Convert.ToBoolean(sqlCommand.Parameters["@o_result"].Value);
        }
        /// <summary>
        /// Lists a product's image records and hands back only the first result table. It returns
        /// null when the procedure produces no tables at all, so callers must check for null as
        /// well as for an empty table.
        /// </summary>
        public DataTable GetProductImageListByProductID(int productID)
        {
            SqlCommand sqlCommand;

            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductImageListByProductID", CommandType.StoredProcedure);
            // Bound without an explicit size, unlike most Int parameters in this class, through
            // the shorter AddSqlParameter overload.
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, productID);
            DataSet dataSet = base.ExecuteDataSet(sqlCommand);
            if (dataSet.Tables.Count > 0)
            {
                return dataSet.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// Creates a product's material record and returns its new ID. It carries two material
        /// blocks of identical shape, each with type, backsheet, adhesive, vendor, dimensions,
        /// colour count, a CMYK flag and ten colour slots, followed by adhesive, coating, paper
        /// tube and foil details.
        /// </summary>
        public int InsertProductProductAttribute(int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID)
        {
            SqlCommand sqlCommand;
            int productProductAttributeID;
            sqlCommand = base.GetSqlCommand("USP_Distribution_InsertProductProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            // salesLineID is nullable, so a material record can exist without a sales line.
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@material1_type_id", SqlDbType.Int, 4, material1TypeID);
            base.AddSqlParameter(sqlCommand, "@material1_backsheet_type_id", SqlDbType.Int, 4, material1BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_adhesive_type_id", SqlDbType.Int, 4, material1AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_vendor_id", SqlDbType.Int, 4, material1VendorID);
            // Material width and height are nullable doubles bound as decimal(18,4); a null stays
            // null instead of becoming 0.
            base.AddSqlParameter(sqlCommand, "@material1_width", SqlDbType.Decimal, 18, 4, material1Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_height", SqlDbType.Decimal, 18, 4, material1Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_number_of_colors", SqlDbType.Int, 4, material1NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material1_material_width", SqlDbType.Decimal, 18, 4, material1MaterialWidth, ParameterDirection.Input);
            // The CMYK flag is a plain bool, unlike the other material values, so it is always
            // sent as true or false.
            base.AddSqlParameter(sqlCommand, "@material1_cmyk", SqlDbType.Bit, 1, material1ColorCMYK);
            // The ten colour slots per material are independent NVarChar(50) values; nothing here
            // ties how many are filled to material1NumberOfColors.
            base.AddSqlParameter(sqlCommand, "@material1_color1", SqlDbType.NVarChar, 50, material1Color1);
            base.AddSqlParameter(sqlCommand, "@material1_color2", SqlDbType.NVarChar, 50, material1Color2);
            base.AddSqlParameter(sqlCommand, "@material1_color3", SqlDbType.NVarChar, 50, material1Color3);
            base.AddSqlParameter(sqlCommand, "@material1_color4", SqlDbType.NVarChar, 50, material1Color4);
            base.AddSqlParameter(sqlCommand, "@material1_color5", SqlDbType.NVarChar, 50, material1Color5);
            base.AddSqlParameter(sqlCommand, "@material1_color6", SqlDbType.NVarChar, 50, material1Color6);
            base.AddSqlParameter(sqlCommand, "@material1_color7", SqlDbType.NVarChar, 50, material1Color7);
            base.AddSqlParameter(sqlCommand, "@material1_color8", SqlDbType.NVarChar, 50, material1Color8);
            base.AddSqlParameter(sqlCommand, "@material1_color9", SqlDbType.NVarChar, 50, material1Color9);
            base.AddSqlParameter(sqlCommand, "@material1_color10", SqlDbType.NVarChar, 50, material1Color10);
            // The second material block repeats the first parameter for parameter with a material2
            // prefix; a field added to one block usually has to be added to the other too.
            base.AddSqlParameter(sqlCommand, "@material2_type_id", SqlDbType.Int, 4, material2TypeID);
            base.AddSqlParameter(sqlCommand, "@material2_backsheet_type_id", SqlDbType.Int, 4, material2BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_adhesive_type_id", SqlDbType.Int, 4, material2AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_vendor_id", SqlDbType.Int, 4, material2VendorID);
            base.AddSqlParameter(sqlCommand, "@material2_width", SqlDbType.Decimal, 18, 4, material2Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_height", SqlDbType.Decimal, 18, 4, material2Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_number_of_colors", SqlDbType.Int, 4, material2NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material2_material_width", SqlDbType.Decimal, 18, 4, material2MaterialWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_cmyk", SqlDbType.Bit, 1, material2ColorCMYK);
            base.AddSqlParameter(sqlCommand, "@material2_color1", SqlDbType.NVarChar, 50, material2Color1);
            base.AddSqlParameter(sqlCommand, "@material2_color2", SqlDbType.NVarChar, 50, material2Color2);
            base.AddSqlParameter(sqlCommand, "@material2_color3", SqlDbType.NVarChar, 50, material2Color3);
            base.AddSqlParameter(sqlCommand, "@material2_color4", SqlDbType.NVarChar, 50, material2Color4);
            base.AddSqlParameter(sqlCommand, "@material2_color5", SqlDbType.NVarChar, 50, material2Color5);
            base.AddSqlParameter(sqlCommand, "@material2_color6", SqlDbType.NVarChar, 50, material2Color6);
            base.AddSqlParameter(sqlCommand, "@material2_color7", SqlDbType.NVarChar, 50, material2Color7);
            base.AddSqlParameter(sqlCommand, "@material2_color8", SqlDbType.NVarChar, 50, material2Color8);
            base.AddSqlParameter(sqlCommand, "@material2_color9", SqlDbType.NVarChar, 50, material2Color9);
            base.AddSqlParameter(sqlCommand, "@material2_color10", SqlDbType.NVarChar, 50, material2Color10);
            // The trailing adhesive, coating, paper tube and foil values belong to the record as a
            // whole, not to either material.
            base.AddSqlParameter(sqlCommand, "@partial_adhesive_standard", SqlDbType.NVarChar, 50, partialAdhesiveStandard);
            base.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, 4, coatingTypeID);
            base.AddSqlParameter(sqlCommand, "@coating_others", SqlDbType.NVarChar, 50, coatingOthers);
            base.AddSqlParameter(sqlCommand, "@paper_tube_type_id", SqlDbType.Int, 4, paperTubeTypeID);
            base.AddSqlParameter(sqlCommand, "@foil_standard", SqlDbType.NVarChar, 50, foilStandard);
            base.AddSqlParameter(sqlCommand, "@number_of_foil", SqlDbType.Int, 4, numberOfFoil);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new record's ID comes back through this output, seeded with 0.
            base.AddSqlParameter(sqlCommand, "@o_product_product_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; a DBNull output makes Convert.ToInt32 throw.
            productProductAttributeID = Convert.ToInt32(sqlCommand.Parameters["@o_product_product_attribute_id"].Value);
            return productProductAttributeID;
        }
        /// <summary>
        /// Overwrites a material record, keyed by productProductAttributeID, with the same values
        /// InsertProductProductAttribute sends. This method, its insert and
        /// UpdateProductProductAttributeForNewSalesProduction bind identical parameters and must
        /// change together.
        /// </summary>
        public void UpdateProductProductAttribute(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors,double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductProductAttribute", CommandType.StoredProcedure);
            // The record's own ID comes first; productID and salesLineID are sent again as
            // ordinary values.
            base.AddSqlParameter(sqlCommand, "@product_product_attribute_id", SqlDbType.Int, 4, productProductAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@material1_type_id", SqlDbType.Int, 4, material1TypeID);
            base.AddSqlParameter(sqlCommand, "@material1_backsheet_type_id", SqlDbType.Int, 4, material1BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_adhesive_type_id", SqlDbType.Int, 4, material1AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_vendor_id", SqlDbType.Int, 4, material1VendorID);
            base.AddSqlParameter(sqlCommand, "@material1_width", SqlDbType.Decimal, 18, 4, material1Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_height", SqlDbType.Decimal, 18, 4, material1Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_number_of_colors", SqlDbType.Int, 4, material1NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material1_material_width", SqlDbType.Decimal, 18, 4, material1MaterialWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_cmyk", SqlDbType.Bit, 1, material1ColorCMYK);
            base.AddSqlParameter(sqlCommand, "@material1_color1", SqlDbType.NVarChar, 50, material1Color1);
            base.AddSqlParameter(sqlCommand, "@material1_color2", SqlDbType.NVarChar, 50, material1Color2);
            base.AddSqlParameter(sqlCommand, "@material1_color3", SqlDbType.NVarChar, 50, material1Color3);
            base.AddSqlParameter(sqlCommand, "@material1_color4", SqlDbType.NVarChar, 50, material1Color4);
            base.AddSqlParameter(sqlCommand, "@material1_color5", SqlDbType.NVarChar, 50, material1Color5);
            base.AddSqlParameter(sqlCommand, "@material1_color6", SqlDbType.NVarChar, 50, material1Color6);
            base.AddSqlParameter(sqlCommand, "@material1_color7", SqlDbType.NVarChar, 50, material1Color7);
            base.AddSqlParameter(sqlCommand, "@material1_color8", SqlDbType.NVarChar, 50, material1Color8);
            base.AddSqlParameter(sqlCommand, "@material1_color9", SqlDbType.NVarChar, 50, material1Color9);
            base.AddSqlParameter(sqlCommand, "@material1_color10", SqlDbType.NVarChar, 50, material1Color10);
            base.AddSqlParameter(sqlCommand, "@material2_type_id", SqlDbType.Int, 4, material2TypeID);
            base.AddSqlParameter(sqlCommand, "@material2_backsheet_type_id", SqlDbType.Int, 4, material2BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_adhesive_type_id", SqlDbType.Int, 4, material2AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_vendor_id", SqlDbType.Int, 4, material2VendorID);
            base.AddSqlParameter(sqlCommand, "@material2_width", SqlDbType.Decimal, 18, 4, material2Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_height", SqlDbType.Decimal, 18, 4, material2Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_number_of_colors", SqlDbType.Int, 4, material2NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material2_material_width", SqlDbType.Decimal, 18, 4, material2MaterialWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_cmyk", SqlDbType.Bit, 1, material2ColorCMYK);
            base.AddSqlParameter(sqlCommand, "@material2_color1", SqlDbType.NVarChar, 50, material2Color1);
            base.AddSqlParameter(sqlCommand, "@material2_color2", SqlDbType.NVarChar, 50, material2Color2);
            base.AddSqlParameter(sqlCommand, "@material2_color3", SqlDbType.NVarChar, 50, material2Color3);
            base.AddSqlParameter(sqlCommand, "@material2_color4", SqlDbType.NVarChar, 50, material2Color4);
            base.AddSqlParameter(sqlCommand, "@material2_color5", SqlDbType.NVarChar, 50, material2Color5);
            base.AddSqlParameter(sqlCommand, "@material2_color6", SqlDbType.NVarChar, 50, material2Color6);
            base.AddSqlParameter(sqlCommand, "@material2_color7", SqlDbType.NVarChar, 50, material2Color7);
            base.AddSqlParameter(sqlCommand, "@material2_color8", SqlDbType.NVarChar, 50, material2Color8);
            base.AddSqlParameter(sqlCommand, "@material2_color9", SqlDbType.NVarChar, 50, material2Color9);
            base.AddSqlParameter(sqlCommand, "@material2_color10", SqlDbType.NVarChar, 50, material2Color10);
            base.AddSqlParameter(sqlCommand, "@partial_adhesive_standard", SqlDbType.NVarChar, 50, partialAdhesiveStandard);
            base.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, 4, coatingTypeID);
            base.AddSqlParameter(sqlCommand, "@coating_others", SqlDbType.NVarChar, 50, coatingOthers);
            base.AddSqlParameter(sqlCommand, "@paper_tube_type_id", SqlDbType.Int, 4, paperTubeTypeID);
            base.AddSqlParameter(sqlCommand, "@foil_standard", SqlDbType.NVarChar, 50, foilStandard);
            base.AddSqlParameter(sqlCommand, "@number_of_foil", SqlDbType.Int, 4, numberOfFoil);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Nothing is read back, so callers cannot tell here whether a row matched.
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Removes one material record by its own ID and records appUserID.
        /// </summary>
        public void DeleteProductProductAttribute(int productProductAttributeID, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_DeleteProductProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_product_attribute_id", SqlDbType.Int, 4, productProductAttributeID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Creates a product's process record, covering equipment type, cylinder measures, scale
        /// and spacing, roll and cutting types, print width, sheets per set, arrangement, backsheet
        /// numbering, engraving, resolution and dot density, and returns its new ID.
        /// </summary>
        public int InsertProductProcessAttribute(int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
        {
            SqlCommand sqlCommand;
            int productProcessAttributeID;

            sqlCommand = base.GetSqlCommand("USP_Distribution_InsertProductProcessAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@equipment_type_id", SqlDbType.Int, 4, equipmentTypeID);
            // Cylinder measures, scale rate and spacing are nullable doubles bound as
            // decimal(18,4), like the material dimensions.
            base.AddSqlParameter(sqlCommand, "@cylinder_phi", SqlDbType.Decimal, 18, 4, cylinderPhi, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size1", SqlDbType.Decimal, 18, 4, cylinderSize1, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size2", SqlDbType.Decimal, 18, 4, cylinderSize2, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size3", SqlDbType.Decimal, 18, 4, cylinderSize3, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@scale_down_rate", SqlDbType.Decimal, 18, 4, scaleDownRate, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@space_vertical", SqlDbType.Decimal, 18, 4, spaceVertical, ParameterDirection.Input);
            // spaceHorizental is sent as @space_horizontal; the C# name stays as it is, and the
            // SQL name is the one the procedure matches.
            base.AddSqlParameter(sqlCommand, "@space_horizontal", SqlDbType.Decimal, 18, 4, spaceHorizental, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@roll_type_id", SqlDbType.Int, 4, rollTypeID);
            base.AddSqlParameter(sqlCommand, "@cutting_type_id", SqlDbType.Int, 4, cuttingTypeID);
            base.AddSqlParameter(sqlCommand, "@print_width", SqlDbType.Decimal, 18, 4, printWidth, ParameterDirection.Input);
            // sheetPerSet is a nullable int, while arrangement and backsheet numbering are free
            // text of up to 50 characters.
            base.AddSqlParameter(sqlCommand, "@sheet_per_set", SqlDbType.Int, 4, sheetPerSet);
            base.AddSqlParameter(sqlCommand, "@arrangement", SqlDbType.NVarChar, 50, arrangement);
            base.AddSqlParameter(sqlCommand, "@backsheet_numbering", SqlDbType.NVarChar, 50, backsheetNumbering);
            base.AddSqlParameter(sqlCommand, "@engraving_type_id", SqlDbType.Int, 4, engravingTypeID);
            base.AddSqlParameter(sqlCommand, "@printing_resolution_id", SqlDbType.Int, 4, printingResolutionID);
            base.AddSqlParameter(sqlCommand, "@dot_density_id", SqlDbType.Int, 4, dotDensityID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // The new ID comes back through this output, seeded with 0.
            base.AddSqlParameter(sqlCommand, "@o_product_process_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; a DBNull output makes Convert.ToInt32 throw.
            productProcessAttributeID = Convert.ToInt32(sqlCommand.Parameters["@o_product_process_attribute_id"].Value);
            return productProcessAttributeID;
        }
        /// <summary>
        /// Overwrites a process record, keyed by productProcessAttributeID, with the same values
        /// InsertProductProcessAttribute sends, print width included.
        /// </summary>
        public void UpdateProductProcessAttribute(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductProcessAttribute", CommandType.StoredProcedure);
            // The record's own ID comes first, and productID and salesLineID are sent again as
            // ordinary values.
            base.AddSqlParameter(sqlCommand, "@product_process_attribute_id", SqlDbType.Int, 4, productProcessAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@equipment_type_id", SqlDbType.Int, 4, equipmentTypeID);
            base.AddSqlParameter(sqlCommand, "@cylinder_phi", SqlDbType.Decimal, 18, 4, cylinderPhi, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size1", SqlDbType.Decimal, 18, 4, cylinderSize1, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size2", SqlDbType.Decimal, 18, 4, cylinderSize2, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size3", SqlDbType.Decimal, 18, 4, cylinderSize3, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@scale_down_rate", SqlDbType.Decimal, 18, 4, scaleDownRate, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@space_vertical", SqlDbType.Decimal, 18, 4, spaceVertical, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@space_horizontal", SqlDbType.Decimal, 18, 4, spaceHorizental, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@roll_type_id", SqlDbType.Int, 4, rollTypeID);
            base.AddSqlParameter(sqlCommand, "@cutting_type_id", SqlDbType.Int, 4, cuttingTypeID);
            base.AddSqlParameter(sqlCommand, "@print_width", SqlDbType.Decimal, 18, 4, printWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@sheet_per_set", SqlDbType.Int, 4, sheetPerSet);
            base.AddSqlParameter(sqlCommand, "@arrangement", SqlDbType.NVarChar, 50, arrangement);
            base.AddSqlParameter(sqlCommand, "@backsheet_numbering", SqlDbType.NVarChar, 50, backsheetNumbering);
            base.AddSqlParameter(sqlCommand, "@engraving_type_id", SqlDbType.Int, 4, engravingTypeID);
            base.AddSqlParameter(sqlCommand, "@printing_resolution_id", SqlDbType.Int, 4, printingResolutionID);
            base.AddSqlParameter(sqlCommand, "@dot_density_id", SqlDbType.Int, 4, dotDensityID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        public void UpdateProductForProductProductAttribute(int productID, int productCusomtID, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductForProductProductAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@product_product_attribute_id", SqlDbType.Int, 4, productCusomtID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// The process counterpart: sends a product ID with a process record ID, of the kind
        /// InsertProductProcessAttribute returns, so the two IDs must refer to existing rows when
        /// the call runs.
        /// </summary>
        public void UpdateProductForProductProcessAttribute(int productID, int productProcessAttributeID, int appUserID)
        {
            SqlCommand sqlCommand;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductForProductProcessAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@product_process_attribute_id", SqlDbType.Int, 4, productProcessAttributeID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.ExecuteNonQuery(sqlCommand);
        }
        /// <summary>
        /// Returns the material records for one product as the procedure's DataSet, without
        /// checking tables or rows.
        /// </summary>
        public DataSet GetProductProductAttributeByProductID(int productID)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductProductAttributeByProductID", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            dataSet = base.ExecuteDataSet(sqlCommand);

            return dataSet;
        }
        /// <summary>
        /// Returns the process records for one product as the procedure's DataSet, shaped by its
        /// procedure rather than by this method.
        /// </summary>
        public DataSet GetProductProcessAttributeByProductID(int productID)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetProductProcessAttributeByProductID", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            dataSet = base.ExecuteDataSet(sqlCommand);

            return dataSet;
        }
        /// <summary>
        /// Takes the same values as UpdateProductProductAttribute but runs a separate procedure
        /// that also returns a material record ID. Callers should use the returned ID rather than
        /// assume the one they passed in is still the current one.
        /// </summary>
        public int UpdateProductProductAttributeForNewSalesProduction(int productProductAttributeID, int productID, int? salesLineID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID)
        {
            SqlCommand sqlCommand;
            int productProductAttributeIDNew;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductProductAttributeForNewSalesProduction", CommandType.StoredProcedure);
            // The existing record's ID is sent as input here, and a second ID comes back through
            // @o_product_product_attribute_id below.
            base.AddSqlParameter(sqlCommand, "@product_product_attribute_id", SqlDbType.Int, 4, productProductAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@material1_type_id", SqlDbType.Int, 4, material1TypeID);
            base.AddSqlParameter(sqlCommand, "@material1_backsheet_type_id", SqlDbType.Int, 4, material1BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_adhesive_type_id", SqlDbType.Int, 4, material1AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material1_vendor_id", SqlDbType.Int, 4, material1VendorID);
            base.AddSqlParameter(sqlCommand, "@material1_width", SqlDbType.Decimal, 18, 4, material1Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_height", SqlDbType.Decimal, 18, 4, material1Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_number_of_colors", SqlDbType.Int, 4, material1NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material1_material_width", SqlDbType.Decimal, 18, 4, material1MaterialWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material1_cmyk", SqlDbType.Bit, 1, material1ColorCMYK);
            base.AddSqlParameter(sqlCommand, "@material1_color1", SqlDbType.NVarChar, 50, material1Color1);
            base.AddSqlParameter(sqlCommand, "@material1_color2", SqlDbType.NVarChar, 50, material1Color2);
            base.AddSqlParameter(sqlCommand, "@material1_color3", SqlDbType.NVarChar, 50, material1Color3);
            base.AddSqlParameter(sqlCommand, "@material1_color4", SqlDbType.NVarChar, 50, material1Color4);
            base.AddSqlParameter(sqlCommand, "@material1_color5", SqlDbType.NVarChar, 50, material1Color5);
            base.AddSqlParameter(sqlCommand, "@material1_color6", SqlDbType.NVarChar, 50, material1Color6);
            base.AddSqlParameter(sqlCommand, "@material1_color7", SqlDbType.NVarChar, 50, material1Color7);
            base.AddSqlParameter(sqlCommand, "@material1_color8", SqlDbType.NVarChar, 50, material1Color8);
            base.AddSqlParameter(sqlCommand, "@material1_color9", SqlDbType.NVarChar, 50, material1Color9);
            base.AddSqlParameter(sqlCommand, "@material1_color10", SqlDbType.NVarChar, 50, material1Color10);
            base.AddSqlParameter(sqlCommand, "@material2_type_id", SqlDbType.Int, 4, material2TypeID);
            base.AddSqlParameter(sqlCommand, "@material2_backsheet_type_id", SqlDbType.Int, 4, material2BacksheetTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_adhesive_type_id", SqlDbType.Int, 4, material2AdhesiveTypeID);
            base.AddSqlParameter(sqlCommand, "@material2_vendor_id", SqlDbType.Int, 4, material2VendorID);
            base.AddSqlParameter(sqlCommand, "@material2_width", SqlDbType.Decimal, 18, 4, material2Width, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_height", SqlDbType.Decimal, 18, 4, material2Height, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_number_of_colors", SqlDbType.Int, 4, material2NumberOfColors);
            base.AddSqlParameter(sqlCommand, "@material2_material_width", SqlDbType.Decimal, 18, 4, material2MaterialWidth, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@material2_cmyk", SqlDbType.Bit, 1, material2ColorCMYK);
            base.AddSqlParameter(sqlCommand, "@material2_color1", SqlDbType.NVarChar, 50, material2Color1);
            base.AddSqlParameter(sqlCommand, "@material2_color2", SqlDbType.NVarChar, 50, material2Color2);
            base.AddSqlParameter(sqlCommand, "@material2_color3", SqlDbType.NVarChar, 50, material2Color3);
            base.AddSqlParameter(sqlCommand, "@material2_color4", SqlDbType.NVarChar, 50, material2Color4);
            base.AddSqlParameter(sqlCommand, "@material2_color5", SqlDbType.NVarChar, 50, material2Color5);
            base.AddSqlParameter(sqlCommand, "@material2_color6", SqlDbType.NVarChar, 50, material2Color6);
            base.AddSqlParameter(sqlCommand, "@material2_color7", SqlDbType.NVarChar, 50, material2Color7);
            base.AddSqlParameter(sqlCommand, "@material2_color8", SqlDbType.NVarChar, 50, material2Color8);
            base.AddSqlParameter(sqlCommand, "@material2_color9", SqlDbType.NVarChar, 50, material2Color9);
            base.AddSqlParameter(sqlCommand, "@material2_color10", SqlDbType.NVarChar, 50, material2Color10);
            base.AddSqlParameter(sqlCommand, "@partial_adhesive_standard", SqlDbType.NVarChar, 50, partialAdhesiveStandard);
            base.AddSqlParameter(sqlCommand, "@coating_type_id", SqlDbType.Int, 4, coatingTypeID);
            base.AddSqlParameter(sqlCommand, "@coating_others", SqlDbType.NVarChar, 50, coatingOthers);
            base.AddSqlParameter(sqlCommand, "@paper_tube_type_id", SqlDbType.Int, 4, paperTubeTypeID);
            base.AddSqlParameter(sqlCommand, "@foil_standard", SqlDbType.NVarChar, 50, foilStandard);
            base.AddSqlParameter(sqlCommand, "@number_of_foil", SqlDbType.Int, 4, numberOfFoil);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Seeded with 0; the procedure sets the ID that this method returns.
            base.AddSqlParameter(sqlCommand, "@o_product_product_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; a DBNull output makes Convert.ToInt32 throw.
            productProductAttributeIDNew = Convert.ToInt32(sqlCommand.Parameters["@o_product_product_attribute_id"].Value);
            return productProductAttributeIDNew;
        }
        /// <summary>
        /// The process counterpart: takes the record's existing ID and the process values, runs its
        /// own procedure, and returns the process record ID that the procedure hands back.
        /// </summary>
        public int UpdateProductProcessAttributeForNewSalesProduction(int productProcessAttributeID, int productID, int? salesLineID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
        {
            SqlCommand sqlCommand;
            int productProcessAttributeIDNew;
            sqlCommand = base.GetSqlCommand("USP_Distribution_UpdateProductProcessAttributeForNewSalesProduction", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_process_attribute_id", SqlDbType.Int, 4, productProcessAttributeID);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(sqlCommand, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            base.AddSqlParameter(sqlCommand, "@equipment_type_id", SqlDbType.Int, 4, equipmentTypeID);
            base.AddSqlParameter(sqlCommand, "@cylinder_phi", SqlDbType.Decimal, 18, 4, cylinderPhi, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size1", SqlDbType.Decimal, 18, 4, cylinderSize1, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size2", SqlDbType.Decimal, 18, 4, cylinderSize2, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@cylinder_size3", SqlDbType.Decimal, 18, 4, cylinderSize3, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@scale_down_rate", SqlDbType.Decimal, 18, 4, scaleDownRate, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@space_vertical", SqlDbType.Decimal, 18, 4, spaceVertical, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@space_horizontal", SqlDbType.Decimal, 18, 4, spaceHorizental, ParameterDirection.Input);
            base.AddSqlParameter(sqlCommand, "@roll_type_id", SqlDbType.Int, 4, rollTypeID);
            base.AddSqlParameter(sqlCommand, "@cutting_type_id", SqlDbType.Int, 4, cuttingTypeID);
            base.AddSqlParameter(sqlCommand, "@sheet_per_set", SqlDbType.Int, 4, sheetPerSet);
            base.AddSqlParameter(sqlCommand, "@arrangement", SqlDbType.NVarChar, 50, arrangement);
            base.AddSqlParameter(sqlCommand, "@backsheet_numbering", SqlDbType.NVarChar, 50, backsheetNumbering);
            base.AddSqlParameter(sqlCommand, "@engraving_type_id", SqlDbType.Int, 4, engravingTypeID);
            base.AddSqlParameter(sqlCommand, "@printing_resolution_id", SqlDbType.Int, 4, printingResolutionID);
            base.AddSqlParameter(sqlCommand, "@dot_density_id", SqlDbType.Int, 4, dotDensityID);
            base.AddSqlParameter(sqlCommand, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // Seeded with 0, with the returned ID set by the procedure.
            base.AddSqlParameter(sqlCommand, "@o_product_process_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution, and Convert.ToInt32 throws if the output is DBNull.
            productProcessAttributeIDNew = Convert.ToInt32(sqlCommand.Parameters["@o_product_process_attribute_id"].Value);
            return productProcessAttributeIDNew;
        }
        /// <summary>
        /// Asks the database for the next product number for one customer and returns it as a
        /// string. The numbering rule and any sequence state live in the procedure, so two calls
        /// for the same customer can return different numbers.
        /// </summary>
        public string GenerateProductNumberByCustomer(int customerID)
        {
            SqlCommand sqlCommand;
            string productNumber;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GenerateNewProductNumberByCustomer", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@customer_id", SqlDbType.Int, 4, customerID);
            // A string output parameter needs an explicit size; SqlClient rejects a
            // variable-length output with size 0, so the 50 here also caps the returned number's
            // length. The seed value is only a placeholder.
            base.AddSqlParameter(sqlCommand, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            // Read after execution; Convert.ToString turns the output object into a string.
            productNumber = Convert.ToString(sqlCommand.Parameters["@o_sequence_number"].Value);

            return productNumber;
        }
        public string GenerateProductNumber(string productType)
        {
            SqlCommand sqlCommand;
            string productNumber;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GenerateNewNumber", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@number_type_name", SqlDbType.NVarChar, 50, productType);
            // Sized to 50 for the same reason as in the customer-based generator.
            base.AddSqlParameter(sqlCommand, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            base.ExecuteNonQuery(sqlCommand);
            productNumber = Convert.ToString(sqlCommand.Parameters["@o_sequence_number"].Value);

            return productNumber;
        }
        /// <summary>
        /// Returns the intermediate product data for one product ID as the procedure's DataSet,
        /// without checking how many tables or rows it holds.
        /// </summary>
        public DataSet GetIntermediateProduct(int productID)
        {
            SqlCommand sqlCommand;
            DataSet dataSet;
            sqlCommand = base.GetSqlCommand("USP_Distribution_GetIntermediateProduct", CommandType.StoredProcedure);
            base.AddSqlParameter(sqlCommand, "@product_id", SqlDbType.Int, 4, productID);

            dataSet = base.ExecuteDataSet(sqlCommand);

            return dataSet;
        }
    }
}
