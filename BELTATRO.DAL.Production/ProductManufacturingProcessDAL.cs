/*
 * Wraps the stored procedures for a product's manufacturing processes, the attributes of each
 * process and the BOM consumption lines under them in typed methods. Each method builds a
 * SqlCommand with the inherited GetSqlCommand and adds one parameter per argument; every write
 * also adds @app_user_id. The command then runs through ExecuteNonQuery or ExecuteDataSet, and no
 * state is kept between calls. Insert methods add an output parameter and read the new row ID from
 * it after execution. The ID returned by InsertProductManufacturingProcess is the kind of value
 * the attribute and consumption methods take as productManufacturingProcessID.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DAL.Production
{
    public class ProductManufacturingProcessDAL : DALBase.DALBase, Core.Production.Interfaces.IProductManufacturingProcessDAL
    {
        /// <summary>
        /// Returns the whole DataSet the procedure produces, so callers index its tables
        /// themselves; whatever productID is given is passed through unchecked.
        /// </summary>
        public DataSet GetProductManufacturingProcesses(int productID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductManufacturingProcessesByProductID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Removes one attribute row by its own ID, sending the caller's user ID along as every
        /// write in this class does.
        /// </summary>
        public void DeleteProductanufacturingProcessAttribute(int productManufacturingProcessAttributeID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_DeleteProductanufacturingProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_attribute_id", SqlDbType.Int, 4, productManufacturingProcessAttributeID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Unlike the other BOM consumption calls, this procedure name has no USP_Production_
        /// prefix, so a database-side rename must keep this exact string.
        /// </summary>
        public void DeleteProductionBOMConsumption(int productionBOMConsumptionID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_DeleteProductionBOMConsumption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_bom_consumption_id", SqlDbType.Int, 4, productionBOMConsumptionID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deletes a process row by ID; whether its attributes and consumption lines go with it is
        /// left to the procedure, since nothing here removes them.
        /// </summary>
        public void DeleteProductManufacturingProcess(int productManufacturingProcessID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_DeleteProductManufacturingProcess", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Adds one consumption line under a process and returns the ID the procedure assigns to
        /// it.
        /// </summary>
        public int InsertProductionBOMConsumption(int productManufacturingProcessID, int productionBOMTypeID, int productID,
                                            double qty, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionBOMConsumption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@production_bom_type_id", SqlDbType.Int, 4, productionBOMTypeID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            // qty is a double but is declared as SqlDbType.Decimal, through the overload that
            // takes 18 and 4 plus an explicit direction; every quantity in this class follows the
            // same pattern.
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);

            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // The output parameter goes in last with a placeholder of 0, and its name must match
            // the indexer below exactly, or the lookup throws after the insert has already run.
            AddSqlParameter(cmd, "@o_production_bom_consumption_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);
            // Reads back the ID the procedure wrote: a boxed 57 becomes 57. If the parameter comes
            // back as DBNull, Convert.ToInt32 throws InvalidCastException.
            return Convert.ToInt32(cmd.Parameters["@o_production_bom_consumption_id"].Value);
        }

        /// <summary>
        /// Creates a process step for a product and returns its new ID; processOrder and
        /// isLastProcess are sent as given, with no check here against the product's other steps.
        /// </summary>
        public int InsertProductManufacturingProcess(int manufacturingProcessID, int productID,
                                                double? unitProductionQty, int? unitProductionUOMID, bool isLastProcess,
                                                int processOrder, string specialNotes, int? qualityCheckListID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductionManufacturingProcess", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@manufacturing_process_id", SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            // unitProductionQty and unitProductionUOMID are nullable, so when absent they are
            // boxed as null; how that null reaches the procedure is left to AddSqlParameter.
            AddSqlParameter(cmd, "@unit_production_qty", SqlDbType.Decimal, 18, 4, unitProductionQty, ParameterDirection.Input);
            AddSqlParameter(cmd, "@unit_production_uom_id", SqlDbType.Int, 4, unitProductionUOMID);
            AddSqlParameter(cmd, "@is_last_process", SqlDbType.Bit, 1, isLastProcess);
            AddSqlParameter(cmd, "@process_order", SqlDbType.Int, 4, processOrder);
            // specialNotes is sent with size 1000, the same size used for attribute text values
            // below.
            AddSqlParameter(cmd, "@special_notes", SqlDbType.NVarChar, 1000, specialNotes);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            // Same output-ID pattern as the consumption insert, under its own parameter name.
            AddSqlParameter(cmd, "@o_product_manufacturing_process_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@o_product_manufacturing_process_id"].Value);
        }

        /// <summary>
        /// The attribute value can be an ID (processAttributeValueID) or text
        /// (processAttributeTextValue). Both are always sent, and nothing here checks that either
        /// is set.
        /// </summary>
        public int InsertProductManufacturingProcessAttribute(int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID,
                                            string processAttributeTextValue, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_InsertProductManufacturingProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@sub_code_type_id", SqlDbType.Int, 4, subCodeTypeID);
            AddSqlParameter(cmd, "@process_attribute_value_id", SqlDbType.Int, 4, processAttributeValueID);
            AddSqlParameter(cmd, "@process_attribute_text_value", SqlDbType.NVarChar, 1000, processAttributeTextValue);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            AddSqlParameter(cmd, "@o_product_manufacturing_process_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            ExecuteNonQuery(cmd);
            return Convert.ToInt32(cmd.Parameters["@o_product_manufacturing_process_attribute_id"].Value);
        }

        /// <summary>
        /// Rewrites an existing consumption line by sending all of its fields together with its ID.
        /// The return value of ExecuteNonQuery is ignored, so an ID that matches no row raises
        /// nothing here.
        /// </summary>
        public void UpdateProductionBOMConsumption(int productionBOMConsumptionID,
                                                      int productManufacturingProcessID, int productionBOMTypeID, int productID,
                                                      double qty, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionBOMConsumption", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@production_bom_consumption_id", SqlDbType.Int, 4, productionBOMConsumptionID);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@production_bom_type_id", SqlDbType.Int, 4, productionBOMTypeID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);

            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Sends the same fields as InsertProductManufacturingProcess with the row's own ID first,
        /// and adds no output parameter because the ID is already known.
        /// </summary>
        public void UpdateProductManufacturingProcess(int productManufacturingProcessID, int manufacturingProcessID, int productID,
                                                    double? unitProductionQty, int? unitProductionUOMID, bool isLastProcess,
                                                    int processOrder, string specialNotes, int? qualityCheckListID, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionManufacturingProcess", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@manufacturing_process_id", SqlDbType.Int, 4, manufacturingProcessID);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            AddSqlParameter(cmd, "@unit_production_qty", SqlDbType.Decimal, 18, 4, unitProductionQty, ParameterDirection.Input);
            AddSqlParameter(cmd, "@unit_production_uom_id", SqlDbType.Int, 4, unitProductionUOMID);
            AddSqlParameter(cmd, "@is_last_process", SqlDbType.Bit, 1, isLastProcess);
            AddSqlParameter(cmd, "@process_order", SqlDbType.Int, 4, processOrder);
            AddSqlParameter(cmd, "@special_notes", SqlDbType.NVarChar, 1000, specialNotes);
            AddSqlParameter(cmd, "@quality_check_list_id", SqlDbType.Int, 4, qualityCheckListID);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Same parameters as the attribute insert, preceded by the attribute row's ID and with no
        /// output parameter.
        /// </summary>
        public void UpdateProductManufacturingProcessAttribute(int productManufacturingProcessAttributeID, int productManufacturingProcessID, int subCodeTypeID, int? processAttributeValueID,
                                            string processAttributeTextValue, int appUserID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_UpdateProductionManufacturingProcessAttribute", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_attribute_id", SqlDbType.Int, 4, productManufacturingProcessAttributeID);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            AddSqlParameter(cmd, "@sub_code_type_id", SqlDbType.Int, 4, subCodeTypeID);
            AddSqlParameter(cmd, "@process_attribute_value_id", SqlDbType.Int, 4, processAttributeValueID);
            AddSqlParameter(cmd, "@process_attribute_text_value", SqlDbType.NVarChar, 1000, processAttributeTextValue);
            AddSqlParameter(cmd, "@app_user_id", SqlDbType.Int, 4, appUserID);

            ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Looks up one process by its own ID rather than by product and returns the DataSet
        /// unchanged.
        /// </summary>
        public DataSet GetProductManufacturingProcessByID(int productManufacturingProcessID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_GetProductManufacturingProcessesByID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_manufacturing_process_id", SqlDbType.Int, 4, productManufacturingProcessID);
            return ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Returns one DataTable instead of a DataSet, so callers get only the first result set.
        /// </summary>
        public DataTable GetProductionBOMConsumptionByProductID(int productID)
        {
            SqlCommand cmd = GetSqlCommand("GetProductionBOMConsumptionByProductID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);

            DataSet ds = ExecuteDataSet(cmd);

            // With no result set, Tables.Count is 0 and the method returns null, so callers must
            // check for it; if the procedure returned two tables, the second would be dropped.
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// Same input as GetProductManufacturingProcesses but calls a separate IXDENIA procedure,
        /// so the two may return differently shaped results.
        /// </summary>
        public DataSet GetYKProductManufacturingProcesses(int productID)
        {
            SqlCommand cmd = GetSqlCommand("USP_Production_YK_GetProductManufacturingProcessesByProductID", CommandType.StoredProcedure);
            AddSqlParameter(cmd, "@product_id", SqlDbType.Int, 4, productID);
            return ExecuteDataSet(cmd);
        }
    }
}
