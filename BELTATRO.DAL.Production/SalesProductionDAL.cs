using BELTATRO.Core.Production.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{
    /// <summary>
    /// Data access for sales lines and production jobs. Every method calls one stored procedure, so
    /// parameter names, SQL types and sizes here must match that procedure's signature.
    /// </summary>
    public class SalesProductionDAL : DALBase.DALBase, ISalesProductionDAL
    {
        /// <summary>
        /// Gets the sales line list.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageRowCount">The page row count.</param>
        /// <returns></returns>
        public DataSet GetSalesLineListByPage(uint pageNumber, uint pageRowCount)
        {
            // The procedure name is resolved on the server, so renaming it in the database breaks
            // this call at run time, not at compile time.
            SqlCommand cmd = GetSqlCommand("USP_Production_GetSalesLineListByPage", CommandType.StoredProcedure);

            // The unsigned page values are declared as a 4-byte Int parameter. Values the caller
            // sends are expected to fit in a signed int on the SQL side.
            AddSqlParameter(cmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(cmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);

            // The procedure may return more than one result set, so the whole DataSet is returned
            // and callers pick the tables they need.
            return ExecuteDataSet(cmd);
        }

        #region Production
        /// <summary>
        /// Gets the sales production list.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageRowCount">The page row count.</param>
        /// <returns></returns>
        public DataSet GetSalesProductionListByPage(uint pageNumber, uint pageRowCount)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetSalesProductionListByPage", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            AddSqlParameter(cmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Gets the sales production list.
        /// </summary>
        /// <param name="salesLineID">The sales line unique identifier.</param>
        /// <returns></returns>
        public DataSet GetSalesProductionListBySalesLine(int salesLineID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetSalesProductionListBySalesLine", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@sales_line_id", SqlDbType.Int, 4, salesLineID);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Gets the production process attribute by product identifier.
        /// </summary>
        /// <param name="salesProductionID">The sales production ID.</param>
        /// <param name="productID">The product ID.</param>
        /// <returns>System.Data.DataSet.</returns>
        public DataSet GetProductionProcessAttributeByProductID(int? salesProductionID, int productID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionProcessAttributeByProductID", CommandType.StoredProcedure);

            // A null ID is handed to AddSqlParameter as it stands. How it becomes a database value
            // is decided in DALBase, not here.
            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Gets the production product attribute by product identifier.
        /// </summary>
        /// <param name="salesProductionID">The sales production ID.</param>
        /// <param name="productID">The product ID.</param>
        /// <returns>System.Data.DataSet.</returns>
        public DataSet GetProductionProductAttributeByProductID(int? salesProductionID, int productID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductionProductAttributeByProductID", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Inserts the sales production.
        /// </summary>
        /// <param name="salesOrderID">The sales order identifier.</param>
        /// <param name="salesLineID">The sales line identifier.</param>
        /// <param name="productID">The product identifier.</param>
        /// <param name="qtyRequested">The qty requested.</param>
        /// <param name="dueDate">The due date.</param>
        /// <param name="productionStatusID">The production status identifier.</param>
        /// <param name="appUserID">The application user identifier.</param>
        /// <returns>System.Nullable&lt;System.Int32&gt;.</returns>
        public int? InsertSalesProduction(int salesOrderID, int salesLineID, int productID, double? qtyRequested, DateTime? dueDate, int? productionStatusID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertSalesProduction", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(cmd, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            // Quantity goes over the wire as decimal(18,4), so the double is narrowed to four
            // fractional digits and at most 14 integer digits. For example, 1250.5 is sent as
            // 1250.5000.
            AddSqlParameter(cmd, "@qty_requested", SqlDbType.Decimal, 18, 4, qtyRequested, ParameterDirection.Input);
            // The due date is the only nullable value mapped to DBNull explicitly at this call
            // site. A missing date reaches the procedure as SQL NULL.
            AddSqlParameter(cmd, "@due_date", SqlDbType.DateTime, dueDate == null ? (object)DBNull.Value : dueDate);
            AddSqlParameter(cmd, "@production_status_id", SqlDbType.Int, 4, productionStatusID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // The output parameter is seeded with 0 and overwritten by the procedure. Its name
            // must match the procedure's OUTPUT parameter for the read below to see the new key.
            AddSqlParameter(cmd, "@o_sales_production_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            // Output parameter values are only populated after execution completes, so the key
            // must be read after this call and not before.
            ExecuteNonQuery(cmd);

            // Convert.ToInt32 throws on DBNull. If the procedure leaves the output unset as NULL,
            // this line raises instead of returning a value. Because the output was seeded with 0
            // before the call, the result depends on what the procedure assigns.
            return Convert.ToInt32(cmd.Parameters["@o_sales_production_id"].Value);
        }

        /// <summary>
        /// Updates the sales production.
        /// </summary>
        /// <param name="salesProductionID">The sales production identifier.</param>
        /// <param name="salesOrderID">The sales order identifier.</param>
        /// <param name="salesLineID">The sales line identifier.</param>
        /// <param name="productID">The product identifier.</param>
        /// <param name="qtyRequested">The qty requested.</param>
        /// <param name="dueDate">The due date.</param>
        /// <param name="productionStatusID">The production status identifier.</param>
        /// <param name="appUserID">The application user identifier.</param>
        public void UpdateSalesProduction(int? salesProductionID, int salesOrderID, int salesLineID, int productID, double? qtyRequested, DateTime? dueDate, int? productionStatusID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateSalesProduction", CommandType.StoredProcedure);

            // The key is nullable in the signature, but it identifies the row to update. What a
            // null does is left to DALBase and the procedure.
            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            AddSqlParameter(cmd, "@sales_line_id", SqlDbType.Int, 4, salesLineID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@qty_requested", SqlDbType.Decimal, 18, 4, qtyRequested, ParameterDirection.Input);
            // As on insert, a missing due date is sent as SQL NULL, so an update with no date
            // clears the stored date rather than keeping it.
            AddSqlParameter(cmd, "@due_date", SqlDbType.DateTime, dueDate == null ? (object)DBNull.Value : dueDate);
            AddSqlParameter(cmd, "@production_status_id", SqlDbType.Int, 4, productionStatusID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Inserts the production product attribute.
        /// </summary>
        /// <param name="salesProductionID">The sales production identifier.</param>
        /// <param name="material1TypeID">The material1 type identifier.</param>
        /// <param name="material1BacksheetTypeID">The material1 backsheet type identifier.</param>
        /// <param name="material1AdhesiveTypeID">The material1 adhesive type identifier.</param>
        /// <param name="material1VendorID">The material1 vendor identifier.</param>
        /// <param name="material1Width">Width of the material1.</param>
        /// <param name="material1Height">Height of the material1.</param>
        /// <param name="material1NumberOfColors">The material1 number of colors.</param>
        /// <param name="material1MaterialWidth">Width of the material1 material.</param>
        /// <param name="material1ColorCMYK">if set to <c>true</c> [material1 color cmyk].</param>
        /// <param name="material1Color1">The material1 color1.</param>
        /// <param name="material1Color2">The material1 color2.</param>
        /// <param name="material1Color3">The material1 color3.</param>
        /// <param name="material1Color4">The material1 color4.</param>
        /// <param name="material1Color5">The material1 color5.</param>
        /// <param name="material1Color6">The material1 color6.</param>
        /// <param name="material1Color7">The material1 color7.</param>
        /// <param name="material1Color8">The material1 color8.</param>
        /// <param name="material1Color9">The material1 color9.</param>
        /// <param name="material1Color10">The material1 color10.</param>
        /// <param name="material2TypeID">The material2 type identifier.</param>
        /// <param name="material2BacksheetTypeID">The material2 backsheet type identifier.</param>
        /// <param name="material2AdhesiveTypeID">The material2 adhesive type identifier.</param>
        /// <param name="material2VendorID">The material2 vendor identifier.</param>
        /// <param name="material2Width">Width of the material2.</param>
        /// <param name="material2Height">Height of the material2.</param>
        /// <param name="material2NumberOfColors">The material2 number of colors.</param>
        /// <param name="material2MaterialWidth">Width of the material2 material.</param>
        /// <param name="material2ColorCMYK">if set to <c>true</c> [material2 color cmyk].</param>
        /// <param name="material2Color1">The material2 color1.</param>
        /// <param name="material2Color2">The material2 color2.</param>
        /// <param name="material2Color3">The material2 color3.</param>
        /// <param name="material2Color4">The material2 color4.</param>
        /// <param name="material2Color5">The material2 color5.</param>
        /// <param name="material2Color6">The material2 color6.</param>
        /// <param name="material2Color7">The material2 color7.</param>
        /// <param name="material2Color8">The material2 color8.</param>
        /// <param name="material2Color9">The material2 color9.</param>
        /// <param name="material2Color10">The material2 color10.</param>
        /// <param name="partialAdhesiveStandard">The partial adhesive standard.</param>
        /// <param name="coatingTypeID">The coating type identifier.</param>
        /// <param name="coatingOthers">The coating others.</param>
        /// <param name="paperTubeTypeID">The paper tube type identifier.</param>
        /// <param name="foilStandard">The foil standard.</param>
        /// <param name="numberOfFoil">The number of foil.</param>
        /// <param name="appUserID">The application user identifier.</param>
        /// <returns>System.Int32.</returns>
        public int InsertProductionProductAttribute(int? salesProductionID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionProductAttribute", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@material1_type_id", SqlDbType.Int, 4, material1TypeID);
            AddSqlParameter(cmd, "@material1_backsheet_type_id", SqlDbType.Int, 4, material1BacksheetTypeID);
            AddSqlParameter(cmd, "@material1_adhesive_type_id", SqlDbType.Int, 4, material1AdhesiveTypeID);
            AddSqlParameter(cmd, "@material1_vendor_id", SqlDbType.Int, 4, material1VendorID);
            // Widths and heights are sent as decimal(18,4), the same precision as the quantity on
            // the job. A value like 330.25 stays exact, while more than four decimal places are
            // not kept.
            AddSqlParameter(cmd, "@material1_width", SqlDbType.Decimal, 18, 4, material1Width, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material1_height", SqlDbType.Decimal, 18, 4, material1Height, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material1_number_of_colors", SqlDbType.Int, 4, material1NumberOfColors);
            AddSqlParameter(cmd, "@material1_material_width", SqlDbType.Decimal, 18, 4, material1MaterialWidth, ParameterDirection.Input);
            // The CMYK flag is a plain bool, not nullable, so this bit is always sent as 0 or 1
            // and never as NULL.
            AddSqlParameter(cmd, "@material1_cmyk", SqlDbType.Bit, 1, material1ColorCMYK);
            // Each of the ten colour slots is an nvarchar(50) value. The declared size of 50 is
            // what the command sends, so a colour name longer than that does not reach the column
            // in full.
            AddSqlParameter(cmd, "@material1_color1", SqlDbType.NVarChar, 50, material1Color1);
            AddSqlParameter(cmd, "@material1_color2", SqlDbType.NVarChar, 50, material1Color2);
            AddSqlParameter(cmd, "@material1_color3", SqlDbType.NVarChar, 50, material1Color3);
            AddSqlParameter(cmd, "@material1_color4", SqlDbType.NVarChar, 50, material1Color4);
            AddSqlParameter(cmd, "@material1_color5", SqlDbType.NVarChar, 50, material1Color5);
            AddSqlParameter(cmd, "@material1_color6", SqlDbType.NVarChar, 50, material1Color6);
            AddSqlParameter(cmd, "@material1_color7", SqlDbType.NVarChar, 50, material1Color7);
            AddSqlParameter(cmd, "@material1_color8", SqlDbType.NVarChar, 50, material1Color8);
            AddSqlParameter(cmd, "@material1_color9", SqlDbType.NVarChar, 50, material1Color9);
            AddSqlParameter(cmd, "@material1_color10", SqlDbType.NVarChar, 50, material1Color10);

            // The material 2 block mirrors material 1 one-for-one. The parameter names differ only
            // in the digit, so a copy-paste edit that misses a digit would silently write into
            // material 1's slot.
            AddSqlParameter(cmd, "@material2_type_id", SqlDbType.Int, 4, material2TypeID);
            AddSqlParameter(cmd, "@material2_backsheet_type_id", SqlDbType.Int, 4, material2BacksheetTypeID);
            AddSqlParameter(cmd, "@material2_adhesive_type_id", SqlDbType.Int, 4, material2AdhesiveTypeID);
            AddSqlParameter(cmd, "@material2_vendor_id", SqlDbType.Int, 4, material2VendorID);
            AddSqlParameter(cmd, "@material2_width", SqlDbType.Decimal, 18, 4, material2Width, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_height", SqlDbType.Decimal, 18, 4, material2Height, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_number_of_colors", SqlDbType.Int, 4, material2NumberOfColors);
            AddSqlParameter(cmd, "@material2_material_width", SqlDbType.Decimal, 18, 4, material2MaterialWidth, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_cmyk", SqlDbType.Bit, 1, material2ColorCMYK);
            AddSqlParameter(cmd, "@material2_color1", SqlDbType.NVarChar, 50, material2Color1);
            AddSqlParameter(cmd, "@material2_color2", SqlDbType.NVarChar, 50, material2Color2);
            AddSqlParameter(cmd, "@material2_color3", SqlDbType.NVarChar, 50, material2Color3);
            AddSqlParameter(cmd, "@material2_color4", SqlDbType.NVarChar, 50, material2Color4);
            AddSqlParameter(cmd, "@material2_color5", SqlDbType.NVarChar, 50, material2Color5);
            AddSqlParameter(cmd, "@material2_color6", SqlDbType.NVarChar, 50, material2Color6);
            AddSqlParameter(cmd, "@material2_color7", SqlDbType.NVarChar, 50, material2Color7);
            AddSqlParameter(cmd, "@material2_color8", SqlDbType.NVarChar, 50, material2Color8);
            AddSqlParameter(cmd, "@material2_color9", SqlDbType.NVarChar, 50, material2Color9);
            AddSqlParameter(cmd, "@material2_color10", SqlDbType.NVarChar, 50, material2Color10);

            // These closing fields belong to the job as a whole rather than to either material.
            AddSqlParameter(cmd, "@partial_adhesive_standard", SqlDbType.NVarChar, 50, partialAdhesiveStandard);
            AddSqlParameter(cmd, "@coating_type_id", SqlDbType.Int, 4, coatingTypeID);
            AddSqlParameter(cmd, "@coating_others", SqlDbType.NVarChar, 50, coatingOthers);
            AddSqlParameter(cmd, "@paper_tube_type_id", SqlDbType.Int, 4, paperTubeTypeID);
            AddSqlParameter(cmd, "@foil_standard", SqlDbType.NVarChar, 50, foilStandard);
            AddSqlParameter(cmd, "@number_of_foil", SqlDbType.Int, 4, numberOfFoil);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // The attribute key comes back through this output parameter, in the same way as the
            // job key on insert.
            AddSqlParameter(cmd, "@o_production_product_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);

            // The same DBNull rule applies here: a NULL output makes Convert.ToInt32 throw.
            return Convert.ToInt32(cmd.Parameters["@o_production_product_attribute_id"].Value);
        }

        /// <summary>
        /// Updates the production product attribute.
        /// </summary>
        /// <param name="productionProductAttributeID">The production product attribute identifier.</param>
        /// <param name="salesProductionID">The sales production identifier.</param>
        /// <param name="material1TypeID">The material1 type identifier.</param>
        /// <param name="material1BacksheetTypeID">The material1 backsheet type identifier.</param>
        /// <param name="material1AdhesiveTypeID">The material1 adhesive type identifier.</param>
        /// <param name="material1VendorID">The material1 vendor identifier.</param>
        /// <param name="material1Width">Width of the material1.</param>
        /// <param name="material1Height">Height of the material1.</param>
        /// <param name="material1NumberOfColors">The material1 number of colors.</param>
        /// <param name="material1MaterialWidth">Width of the material1 material.</param>
        /// <param name="material1ColorCMYK">if set to <c>true</c> [material1 color cmyk].</param>
        /// <param name="material1Color1">The material1 color1.</param>
        /// <param name="material1Color2">The material1 color2.</param>
        /// <param name="material1Color3">The material1 color3.</param>
        /// <param name="material1Color4">The material1 color4.</param>
        /// <param name="material1Color5">The material1 color5.</param>
        /// <param name="material1Color6">The material1 color6.</param>
        /// <param name="material1Color7">The material1 color7.</param>
        /// <param name="material1Color8">The material1 color8.</param>
        /// <param name="material1Color9">The material1 color9.</param>
        /// <param name="material1Color10">The material1 color10.</param>
        /// <param name="material2TypeID">The material2 type identifier.</param>
        /// <param name="material2BacksheetTypeID">The material2 backsheet type identifier.</param>
        /// <param name="material2AdhesiveTypeID">The material2 adhesive type identifier.</param>
        /// <param name="material2VendorID">The material2 vendor identifier.</param>
        /// <param name="material2Width">Width of the material2.</param>
        /// <param name="material2Height">Height of the material2.</param>
        /// <param name="material2NumberOfColors">The material2 number of colors.</param>
        /// <param name="material2MaterialWidth">Width of the material2 material.</param>
        /// <param name="material2ColorCMYK">if set to <c>true</c> [material2 color cmyk].</param>
        /// <param name="material2Color1">The material2 color1.</param>
        /// <param name="material2Color2">The material2 color2.</param>
        /// <param name="material2Color3">The material2 color3.</param>
        /// <param name="material2Color4">The material2 color4.</param>
        /// <param name="material2Color5">The material2 color5.</param>
        /// <param name="material2Color6">The material2 color6.</param>
        /// <param name="material2Color7">The material2 color7.</param>
        /// <param name="material2Color8">The material2 color8.</param>
        /// <param name="material2Color9">The material2 color9.</param>
        /// <param name="material2Color10">The material2 color10.</param>
        /// <param name="partialAdhesiveStandard">The partial adhesive standard.</param>
        /// <param name="coatingTypeID">The coating type identifier.</param>
        /// <param name="coatingOthers">The coating others.</param>
        /// <param name="paperTubeTypeID">The paper tube type identifier.</param>
        /// <param name="foilStandard">The foil standard.</param>
        /// <param name="numberOfFoil">The number of foil.</param>
        /// <param name="appUserID">The application user identifier.</param>
        public void UpdateProductionProductAttribute(int productionProductAttributeID, int? salesProductionID, int? material1TypeID, int? material1BacksheetTypeID, int? material1AdhesiveTypeID, int? material1VendorID, double? material1Width, double? material1Height, int? material1NumberOfColors, double? material1MaterialWidth, bool material1ColorCMYK, string material1Color1, string material1Color2, string material1Color3, string material1Color4, string material1Color5, string material1Color6, string material1Color7, string material1Color8, string material1Color9, string material1Color10, int? material2TypeID, int? material2BacksheetTypeID, int? material2AdhesiveTypeID, int? material2VendorID, double? material2Width, double? material2Height, int? material2NumberOfColors, double? material2MaterialWidth, bool material2ColorCMYK, string material2Color1, string material2Color2, string material2Color3, string material2Color4, string material2Color5, string material2Color6, string material2Color7, string material2Color8, string material2Color9, string material2Color10, string partialAdhesiveStandard, int? coatingTypeID, string coatingOthers, int? paperTubeTypeID, string foilStandard, int? numberOfFoil, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionProductAttribute", CommandType.StoredProcedure);

            // The row key is sent first, then the same parameter list as the insert. The parameter
            // order here does not matter to SqlClient, because stored procedure parameters are
            // bound by name.
            AddSqlParameter(cmd, "@production_product_attribute_id", SqlDbType.Int, 4, productionProductAttributeID);
            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@material1_type_id", SqlDbType.Int, 4, material1TypeID);
            AddSqlParameter(cmd, "@material1_backsheet_type_id", SqlDbType.Int, 4, material1BacksheetTypeID);
            AddSqlParameter(cmd, "@material1_adhesive_type_id", SqlDbType.Int, 4, material1AdhesiveTypeID);
            AddSqlParameter(cmd, "@material1_vendor_id", SqlDbType.Int, 4, material1VendorID);
            AddSqlParameter(cmd, "@material1_width", SqlDbType.Decimal, 18, 4, material1Width, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material1_height", SqlDbType.Decimal, 18, 4, material1Height, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material1_number_of_colors", SqlDbType.Int, 4, material1NumberOfColors);
            AddSqlParameter(cmd, "@material1_material_width", SqlDbType.Decimal, 18, 4, material1MaterialWidth, ParameterDirection.Input);
            // A bool cannot be null, so an update always rewrites the CMYK bit. There is no way to
            // leave the stored bit unchanged through this method.
            AddSqlParameter(cmd, "@material1_cmyk", SqlDbType.Bit, 1, material1ColorCMYK);
            AddSqlParameter(cmd, "@material1_color1", SqlDbType.NVarChar, 50, material1Color1);
            AddSqlParameter(cmd, "@material1_color2", SqlDbType.NVarChar, 50, material1Color2);
            AddSqlParameter(cmd, "@material1_color3", SqlDbType.NVarChar, 50, material1Color3);
            AddSqlParameter(cmd, "@material1_color4", SqlDbType.NVarChar, 50, material1Color4);
            AddSqlParameter(cmd, "@material1_color5", SqlDbType.NVarChar, 50, material1Color5);
            AddSqlParameter(cmd, "@material1_color6", SqlDbType.NVarChar, 50, material1Color6);
            AddSqlParameter(cmd, "@material1_color7", SqlDbType.NVarChar, 50, material1Color7);
            AddSqlParameter(cmd, "@material1_color8", SqlDbType.NVarChar, 50, material1Color8);
            AddSqlParameter(cmd, "@material1_color9", SqlDbType.NVarChar, 50, material1Color9);
            AddSqlParameter(cmd, "@material1_color10", SqlDbType.NVarChar, 50, material1Color10);

            AddSqlParameter(cmd, "@material2_type_id", SqlDbType.Int, 4, material2TypeID);
            AddSqlParameter(cmd, "@material2_backsheet_type_id", SqlDbType.Int, 4, material2BacksheetTypeID);
            AddSqlParameter(cmd, "@material2_adhesive_type_id", SqlDbType.Int, 4, material2AdhesiveTypeID);
            AddSqlParameter(cmd, "@material2_vendor_id", SqlDbType.Int, 4, material2VendorID);
            AddSqlParameter(cmd, "@material2_width", SqlDbType.Decimal, 18, 4, material2Width, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_height", SqlDbType.Decimal, 18, 4, material2Height, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_number_of_colors", SqlDbType.Int, 4, material2NumberOfColors);
            AddSqlParameter(cmd, "@material2_material_width", SqlDbType.Decimal, 18, 4, material2MaterialWidth, ParameterDirection.Input);
            AddSqlParameter(cmd, "@material2_cmyk", SqlDbType.Bit, 1, material2ColorCMYK);
            AddSqlParameter(cmd, "@material2_color1", SqlDbType.NVarChar, 50, material2Color1);
            AddSqlParameter(cmd, "@material2_color2", SqlDbType.NVarChar, 50, material2Color2);
            AddSqlParameter(cmd, "@material2_color3", SqlDbType.NVarChar, 50, material2Color3);
            AddSqlParameter(cmd, "@material2_color4", SqlDbType.NVarChar, 50, material2Color4);
            AddSqlParameter(cmd, "@material2_color5", SqlDbType.NVarChar, 50, material2Color5);
            AddSqlParameter(cmd, "@material2_color6", SqlDbType.NVarChar, 50, material2Color6);
            AddSqlParameter(cmd, "@material2_color7", SqlDbType.NVarChar, 50, material2Color7);
            AddSqlParameter(cmd, "@material2_color8", SqlDbType.NVarChar, 50, material2Color8);
            AddSqlParameter(cmd, "@material2_color9", SqlDbType.NVarChar, 50, material2Color9);
            AddSqlParameter(cmd, "@material2_color10", SqlDbType.NVarChar, 50, material2Color10);

            AddSqlParameter(cmd, "@partial_adhesive_standard", SqlDbType.NVarChar, 50, partialAdhesiveStandard);
            AddSqlParameter(cmd, "@coating_type_id", SqlDbType.Int, 4, coatingTypeID);
            AddSqlParameter(cmd, "@coating_others", SqlDbType.NVarChar, 50, coatingOthers);
            AddSqlParameter(cmd, "@paper_tube_type_id", SqlDbType.Int, 4, paperTubeTypeID);
            AddSqlParameter(cmd, "@foil_standard", SqlDbType.NVarChar, 50, foilStandard);
            AddSqlParameter(cmd, "@number_of_foil", SqlDbType.Int, 4, numberOfFoil);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Inserts the production process attribute.
        /// </summary>
        /// <param name="salesProductionID">The sales production unique identifier.</param>
        /// <param name="equipmentTypeID">The equipment type unique identifier.</param>
        /// <param name="cylinderPhi">The cylinder phi.</param>
        /// <param name="cylinderSize1">The cylinder size1.</param>
        /// <param name="cylinderSize2">The cylinder size2.</param>
        /// <param name="cylinderSize3">The cylinder size3.</param>
        /// <param name="scaleDownRate">The scale down rate.</param>
        /// <param name="spaceVertical">The space vertical.</param>
        /// <param name="spaceHorizental">The space horizental.</param>
        /// <param name="rollTypeID">The roll type unique identifier.</param>
        /// <param name="cuttingTypeID">The cutting type unique identifier.</param>
        /// <param name="printWidth">Width of the print.</param>
        /// <param name="sheetPerSet">The sheet per set.</param>
        /// <param name="arrangement">The arrangement.</param>
        /// <param name="backsheetNumbering">The backsheet numbering.</param>
        /// <param name="engravingTypeID">The engraving type unique identifier.</param>
        /// <param name="printingResolutionID">The printing resolution unique identifier.</param>
        /// <param name="dotDensityID">The dot density unique identifier.</param>
        /// <param name="appUserID">The application user unique identifier.</param>
        /// <returns>System.Int32.</returns>
        public int InsertProductionProcessAttribute(int? salesProductionID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionProcessAttribute", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@equipment_type_id", SqlDbType.Int, 4, equipmentTypeID);
            // The cylinder measurements, scale-down rate, spacings and print width are all sent as
            // decimal(18,4). For example, a rate of 0.985 arrives as 0.9850.
            AddSqlParameter(cmd, "@cylinder_phi", SqlDbType.Decimal, 18, 4, cylinderPhi, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size1", SqlDbType.Decimal, 18, 4, cylinderSize1, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size2", SqlDbType.Decimal, 18, 4, cylinderSize2, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size3", SqlDbType.Decimal, 18, 4, cylinderSize3, ParameterDirection.Input);
            AddSqlParameter(cmd, "@scale_down_rate", SqlDbType.Decimal, 18, 4, scaleDownRate, ParameterDirection.Input);
            AddSqlParameter(cmd, "@space_vertical", SqlDbType.Decimal, 18, 4, spaceVertical, ParameterDirection.Input);
            // The C# argument is spelled spaceHorizental, but the SQL name is @space_horizontal.
            // The database name is the one that must match the procedure.
            AddSqlParameter(cmd, "@space_horizontal", SqlDbType.Decimal, 18, 4, spaceHorizental, ParameterDirection.Input);
            AddSqlParameter(cmd, "@roll_type_id", SqlDbType.Int, 4, rollTypeID);
            AddSqlParameter(cmd, "@cutting_type_id", SqlDbType.Int, 4, cuttingTypeID);
            AddSqlParameter(cmd, "@print_width", SqlDbType.Decimal, 18, 4, printWidth, ParameterDirection.Input);
            AddSqlParameter(cmd, "@sheet_per_set", SqlDbType.Int, 4, sheetPerSet);
            // The arrangement is sent as VarChar while the other text fields use NVarChar.
            // Characters outside the database's code page therefore may not survive in this field
            // alone.
            AddSqlParameter(cmd, "@arrangement", SqlDbType.VarChar, 50, arrangement);
            AddSqlParameter(cmd, "@backsheet_numbering", SqlDbType.NVarChar, 50, backsheetNumbering);
            AddSqlParameter(cmd, "@engraving_type_id", SqlDbType.Int, 4, engravingTypeID);
            AddSqlParameter(cmd, "@printing_resolution_id", SqlDbType.Int, 4, printingResolutionID);
            AddSqlParameter(cmd, "@dot_density_id", SqlDbType.Int, 4, dotDensityID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // The new process attribute key is returned through this output parameter.
            AddSqlParameter(cmd, "@o_production_process_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);

            ExecuteNonQuery(cmd);

            // Convert.ToInt32 throws if the procedure returns NULL here, in the same way as the
            // other inserts.
            return Convert.ToInt32(cmd.Parameters["@o_production_process_attribute_id"].Value);
        }

        /// <summary>
        /// Updates the production process attribute.
        /// </summary>
        /// <param name="productionProcessAttributeID">The production process attribute unique identifier.</param>
        /// <param name="salesProductionID">The sales production unique identifier.</param>
        /// <param name="equipmentTypeID">The equipment type unique identifier.</param>
        /// <param name="cylinderPhi">The cylinder phi.</param>
        /// <param name="cylinderSize1">The cylinder size1.</param>
        /// <param name="cylinderSize2">The cylinder size2.</param>
        /// <param name="cylinderSize3">The cylinder size3.</param>
        /// <param name="scaleDownRate">The scale down rate.</param>
        /// <param name="spaceVertical">The space vertical.</param>
        /// <param name="spaceHorizental">The space horizental.</param>
        /// <param name="rollTypeID">The roll type unique identifier.</param>
        /// <param name="cuttingTypeID">The cutting type unique identifier.</param>
        /// <param name="printWidth">Width of the print.</param>
        /// <param name="sheetPerSet">The sheet per set.</param>
        /// <param name="arrangement">The arrangement.</param>
        /// <param name="backsheetNumbering">The backsheet numbering.</param>
        /// <param name="engravingTypeID">The engraving type unique identifier.</param>
        /// <param name="printingResolutionID">The printing resolution unique identifier.</param>
        /// <param name="dotDensityID">The dot density unique identifier.</param>
        /// <param name="appUserID">The application user unique identifier.</param>
        public void UpdateProductionProcessAttribute(int productionProcessAttributeID, int? salesProductionID, int? equipmentTypeID, double? cylinderPhi, double? cylinderSize1, double? cylinderSize2, double? cylinderSize3, double? scaleDownRate, double? spaceVertical, double? spaceHorizental, int? rollTypeID, int? cuttingTypeID, double? printWidth, int? sheetPerSet, string arrangement, string backsheetNumbering, int? engravingTypeID, int? printingResolutionID, int? dotDensityID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionProcessAttribute", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@production_process_attribute_id", SqlDbType.Int, 4, productionProcessAttributeID);
            AddSqlParameter(cmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            AddSqlParameter(cmd, "@equipment_type_id", SqlDbType.Int, 4, equipmentTypeID);
            AddSqlParameter(cmd, "@cylinder_phi", SqlDbType.Decimal, 18, 4, cylinderPhi, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size1", SqlDbType.Decimal, 18, 4, cylinderSize1, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size2", SqlDbType.Decimal, 18, 4, cylinderSize2, ParameterDirection.Input);
            AddSqlParameter(cmd, "@cylinder_size3", SqlDbType.Decimal, 18, 4, cylinderSize3, ParameterDirection.Input);
            AddSqlParameter(cmd, "@scale_down_rate", SqlDbType.Decimal, 18, 4, scaleDownRate, ParameterDirection.Input);
            AddSqlParameter(cmd, "@space_vertical", SqlDbType.Decimal, 18, 4, spaceVertical, ParameterDirection.Input);
            AddSqlParameter(cmd, "@space_horizontal", SqlDbType.Decimal, 18, 4, spaceHorizental, ParameterDirection.Input);
            AddSqlParameter(cmd, "@roll_type_id", SqlDbType.Int, 4, rollTypeID);
            AddSqlParameter(cmd, "@cutting_type_id", SqlDbType.Int, 4, cuttingTypeID);
            AddSqlParameter(cmd, "@print_width", SqlDbType.Decimal, 18, 4, printWidth, ParameterDirection.Input);
            AddSqlParameter(cmd, "@sheet_per_set", SqlDbType.Int, 4, sheetPerSet);
            // This uses VarChar, as the insert does, so both paths store the arrangement with the
            // same encoding.
            AddSqlParameter(cmd, "@arrangement", SqlDbType.VarChar, 50, arrangement);
            AddSqlParameter(cmd, "@backsheet_numbering", SqlDbType.NVarChar, 50, backsheetNumbering);
            AddSqlParameter(cmd, "@engraving_type_id", SqlDbType.Int, 4, engravingTypeID);
            AddSqlParameter(cmd, "@printing_resolution_id", SqlDbType.Int, 4, printingResolutionID);
            AddSqlParameter(cmd, "@dot_density_id", SqlDbType.Int, 4, dotDensityID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Looks up the production jobs tied to one production order and returns every result set
        /// the procedure produces.
        /// </summary>
        public DataSet GetSalesProductionByProductionOrderID(int productionOrderID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetSalesProductionByProductionOrderID", CommandType.StoredProcedure);

            AddSqlParameter(cmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);

            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Unlike the other readers, this method returns only the first table, and returns null
        /// when the procedure produces no result set. Callers must check for null and not assume an
        /// empty table.
        /// </summary>
        public DataTable GetSalesProductions(int productID, int customerID, string salesOrderNumber, DateTime fromDueDate, DateTime toDueDate)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetSalesProductions", CommandType.StoredProcedure);

            // This call uses the AddSqlParameter overload without a size argument, unlike the rest
            // of the file. The length of the sales order number therefore comes from that
            // overload.
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, productID);
            AddSqlParameter(cmd, "@customer_id", SqlDbType.Int, customerID);
            AddSqlParameter(cmd, "@sales_order_number", SqlDbType.NVarChar, salesOrderNumber);
            // Both date bounds are non-nullable DateTime values, so a range is always sent.
            // Callers wanting no date filter have to pass wide bounds themselves.
            AddSqlParameter(cmd, "@from_due_date", SqlDbType.DateTime, fromDueDate);
            AddSqlParameter(cmd, "@to_due_date", SqlDbType.DateTime, toDueDate);

            DataSet ds = ExecuteDataSet(cmd);
            // A procedure that ends without a SELECT leaves the DataSet with no tables. Tables[0]
            // would then throw, which is why the count is checked first.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }
        #endregion Production
    }
}
