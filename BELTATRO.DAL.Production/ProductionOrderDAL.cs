/*
 * Maps production-order operations onto stored procedure calls through helpers inherited from
 * DALBase. Every method builds a StoredProcedure SqlCommand with GetSqlCommand and adds one
 * parameter per argument. It then either returns what ExecuteDataSet produces (a DataTable in one
 * case) or runs ExecuteNonQuery and may read back an output parameter. The insert methods return
 * new keys that later methods take as input. InsertSalesProduction's key matches the
 * salesProductionID of InsertProductionOrder, whose key matches the productionOrderID the update,
 * status, equipment and attribute methods take; InsertProductionOrderResult's key feeds the result
 * update and completion calls. The class declares no fields, and each method creates its own
 * command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELTATRO.Core.Production.Interfaces;

namespace BELTATRO.DAL.Production
{
    /// <summary>
    /// Implements IProductionOrderDAL on top of DALBase; no method here opens a connection or
    /// catches an exception, all work is done through the four inherited helpers.
    /// </summary>
    public class ProductionOrderDAL : DALBase.DALBase, IProductionOrderDAL
    {
        /// <summary>
        /// Returns the procedure's result sets for one order unchanged; callers index into the
        /// DataSet themselves, so changing the procedure's result-set order changes what they read.
        /// </summary>
        public DataSet GetProductionOrderByID(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrderByID", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            return this.ExecuteDataSet(cmmd);
        }

        public DataSet GetProductionOrdersByFilter(uint pageNumber, uint pageRowCount, bool chkDelete)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrdersByPage", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            base.AddSqlParameter(cmmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            base.AddSqlParameter(cmmd, "@deleted_flag", SqlDbType.Bit, chkDelete);
            return this.ExecuteDataSet(cmmd);
        }
        /// <summary>
        /// salesProductionID is nullable and passed through as is, so what a null lookup returns is
        /// not decided in this method.
        /// </summary>
        public DataSet GetProductionOrdersBySalesProductionID(int? salesProductionID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrdersBySalesProductionID", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            return this.ExecuteDataSet(cmmd);
        }
        public int InsertSalesProduction(int salesOrderID, int productID, double? qtyRequestedForProduction, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertSalesProduction", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            base.AddSqlParameter(cmmd, "@product_id", SqlDbType.Int, 4, productID);
            // The nullable double quantity is declared as Decimal with 18 and 4, the same pair
            // every quantity and numeric attribute value in this class uses.
            base.AddSqlParameter(cmmd, "@qty_requested_for_production", SqlDbType.Decimal, 18,4, qtyRequestedForProduction, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            // For an Output parameter the value that matters is the one present after execution,
            // which the return line reads.
            base.AddSqlParameter(cmmd, "@o_sales_production_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            // Output values are read off the parameter once ExecuteNonQuery has run; if the
            // procedure leaves the output NULL, Value is DBNull and Convert.ToInt32 throws
            // InvalidCastException rather than returning 0.
            return Convert.ToInt32(cmmd.Parameters["@o_sales_production_id"].Value);
        }
        /// <summary>
        /// Rewrites an order's editable fields in one call. Its positional parameters differ from
        /// InsertProductionOrder's. There is no sales production, product or manufacturing process,
        /// isQualityCheckPassed and isOpticalInspectionPassed are added, and useIntermediateProduct
        /// comes after them rather than before notes, so argument lists cannot be copied between
        /// the two calls.
        /// </summary>
        public void UpdateProductionOrder(int productionOrderID, int process_order, bool isLastProcess, string specialNotes, int? equipmentID, int? workerID, int estimatedProductionTime, DateTime? orderedDate, DateTime? dueDate, int statusID, DateTime? startDate, double? qty, double? qtyHalfFinished, bool isVisionInspectionRequested, string notes, int? locationFrom, int? locationTo, bool isQualityCheckPassed, bool isOpticalInspectionPassed, bool useIntermediateProduct, int? woodPatternID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionOrder", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@process_order", SqlDbType.Int, 4, process_order);
            base.AddSqlParameter(cmmd, "@is_last_process", SqlDbType.Bit, 4, isLastProcess);
            // specialNotes and notes are declared as NVarChar 50 here, while the result methods
            // declare their notes as 1000.
            base.AddSqlParameter(cmmd, "@special_notes", SqlDbType.NVarChar, 50, specialNotes);
            base.AddSqlParameter(cmmd, "@equipment_id", SqlDbType.Int, 4, equipmentID);
            base.AddSqlParameter(cmmd, "@worker_id", SqlDbType.Int, 4, workerID);
            base.AddSqlParameter(cmmd, "@estimated_production_time", SqlDbType.Int, 4, estimatedProductionTime);
            base.AddSqlParameter(cmmd, "@ordered_date", SqlDbType.DateTime, orderedDate);
            base.AddSqlParameter(cmmd, "@due_date", SqlDbType.DateTime, dueDate);
            // Sets @production_order_status_id as part of the full update;
            // UpdateProductionOrderStatus sends the same parameter together with only the start
            // and end dates.
            base.AddSqlParameter(cmmd, "@production_order_status_id", SqlDbType.Int, 4, statusID);
            base.AddSqlParameter(cmmd, "@start_date", SqlDbType.DateTime, startDate);
            base.AddSqlParameter(cmmd, "@qty", SqlDbType.Decimal, 18,4, qty, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@qty_half_finished", SqlDbType.Decimal, 18,4, qtyHalfFinished, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@is_vision_inspection_requested", SqlDbType.Bit, 1, isVisionInspectionRequested);
            base.AddSqlParameter(cmmd, "@notes", SqlDbType.NVarChar, 50, notes);
            // locationFrom and locationTo go out as the default issuing and receiving location
            // ids, the same two parameters UpdateProductionForDefaultLocations sends on their own.
            base.AddSqlParameter(cmmd, "@default_issuing_location_id", SqlDbType.Int, 4, locationFrom);
            base.AddSqlParameter(cmmd, "@default_receiving_location_id", SqlDbType.Int, 4, locationTo);
            base.AddSqlParameter(cmmd, "@is_quality_check_passed", SqlDbType.Bit, 1, isQualityCheckPassed);
            base.AddSqlParameter(cmmd, "@is_optical_inspection_passed", SqlDbType.Bit, 1, isOpticalInspectionPassed);
            base.AddSqlParameter(cmmd, "@use_intermediate_product", SqlDbType.Bit, 1, useIntermediateProduct);
            base.AddSqlParameter(cmmd, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            // Every write method in this class ends with appUserID sent as @app_user_id; none
            // reads it back.
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Takes the same arguments as InsertSalesProduction plus the existing salesProductionID
        /// key, and has no output parameter.
        /// </summary>
        public void UpdateSalesProduction(int salesProductionID, int salesOrderID, int productID, double? qtyRequestedForProduction, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateSalesProduction", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            base.AddSqlParameter(cmmd, "@sales_order_id", SqlDbType.Int, 4, salesOrderID);
            base.AddSqlParameter(cmmd, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(cmmd, "@qty_requested_for_production", SqlDbType.Decimal, 18, 4, qtyRequestedForProduction, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Creates one production order and returns its new key, which the update, status,
        /// equipment, attribute, second-printing and report methods take as productionOrderID.
        /// </summary>
        public int InsertProductionOrder(int? salesProductionID, int productID, int manufacturingProcessID, int process_order, bool isLastProcess, string specialNotes, int? equipmentID, int? workerID, int estimatedProductionTime, DateTime? orderedDate, DateTime? dueDate, int statusID, DateTime? startDate, double? qty, double? qtyHalfFinished, bool isVisionInspectionRequested, bool useIntermediateProduct, string notes, int? locationFrom, int? locationTo, int? woodPatternID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertProductionOrder", CommandType.StoredProcedure);
            // salesProductionID may be null and is passed unchanged, unlike productID and
            // manufacturingProcessID, which are plain ints.
            base.AddSqlParameter(cmmd, "@sales_production_id", SqlDbType.Int, 4, salesProductionID);
            base.AddSqlParameter(cmmd, "@product_id", SqlDbType.Int, 4, productID);
            base.AddSqlParameter(cmmd, "@manufacturing_process_id", SqlDbType.Int, 4, manufacturingProcessID);
            base.AddSqlParameter(cmmd, "@process_order", SqlDbType.Int, 4, process_order);
            base.AddSqlParameter(cmmd, "@is_last_process", SqlDbType.Bit, 4, isLastProcess);
            base.AddSqlParameter(cmmd, "@special_notes", SqlDbType.NVarChar, 50, specialNotes);
            base.AddSqlParameter(cmmd, "@equipment_id", SqlDbType.Int, 4, equipmentID);
            base.AddSqlParameter(cmmd, "@worker_id", SqlDbType.Int, 4, workerID);
            base.AddSqlParameter(cmmd, "@estimated_production_time", SqlDbType.Int, 4, estimatedProductionTime);
            base.AddSqlParameter(cmmd, "@ordered_date", SqlDbType.DateTime, orderedDate);
            base.AddSqlParameter(cmmd, "@due_date", SqlDbType.DateTime, dueDate);
            base.AddSqlParameter(cmmd, "@production_order_status_id", SqlDbType.Int, 4, statusID);
            base.AddSqlParameter(cmmd, "@start_date", SqlDbType.DateTime, startDate);
            base.AddSqlParameter(cmmd, "@qty", SqlDbType.Decimal, 18,4, qty, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@qty_half_finished", SqlDbType.Decimal, 18,4, qtyHalfFinished, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@is_vision_inspection_requested", SqlDbType.Bit, 1, isVisionInspectionRequested);
            base.AddSqlParameter(cmmd, "@use_intermediate_product", SqlDbType.Bit, 1, useIntermediateProduct);
            base.AddSqlParameter(cmmd, "@notes", SqlDbType.NVarChar, 50, notes);
            base.AddSqlParameter(cmmd, "@default_issuing_location_id", SqlDbType.Int, 4, locationFrom);
            base.AddSqlParameter(cmmd, "@default_receiving_location_id", SqlDbType.Int, 4, locationTo);
            base.AddSqlParameter(cmmd, "@wood_pattern_id", SqlDbType.Int, 4, woodPatternID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.AddSqlParameter(cmmd, "@o_production_order_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            // Same read-back as InsertSalesProduction: a DBNull output makes Convert.ToInt32 throw
            // instead of yielding 0.
            return Convert.ToInt32(cmmd.Parameters["@o_production_order_id"].Value);
        }
        /// <summary>
        /// Creates a result record for an order with only a required start date and returns its
        /// key. UpdateProductionOrderResult and CompleteProductionOrderResult both take that key,
        /// and only the completion call sends an end date.
        /// </summary>
        public int InsertProductionOrderResult(int productionOrderID, DateTime startDate, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertProductionOrderResult", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int,4, productionOrderID);
            base.AddSqlParameter(cmmd, "@start_date", SqlDbType.DateTime, 4, startDate);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.AddSqlParameter(cmmd, "@o_production_order_result_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            // As with the other inserts, the key comes from the output parameter, and a DBNull
            // value throws InvalidCastException.
            return Convert.ToInt32(cmmd.Parameters["@o_production_order_result_id"].Value);
        }
        /// <summary>
        /// Changes quantity and notes of an existing result without sending an end date;
        /// CompleteProductionOrderResult is the call that sends one.
        /// </summary>
        public void UpdateProductionOrderResult(int productionOrderResultID, double? qty, string notes, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionOrderResult", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_result_id", SqlDbType.Int, 4, productionOrderResultID);
            base.AddSqlParameter(cmmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            // Notes are declared as NVarChar 1000 here and in CompleteProductionOrderResult, wider
            // than the 50 used for order notes and attribute text.
            base.AddSqlParameter(cmmd, "@notes", SqlDbType.NVarChar, 1000, notes);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Takes the same arguments as UpdateProductionOrderResult plus a required, non-nullable
        /// endDate, sent through a separate procedure.
        /// </summary>
        public void CompleteProductionOrderResult(int productionOrderResultID, DateTime endDate, double? qty, string notes, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_CompleteProductionOrderResult", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_result_id", SqlDbType.Int, 4, productionOrderResultID);
            base.AddSqlParameter(cmmd, "@end_date", SqlDbType.DateTime, 4, endDate);
            base.AddSqlParameter(cmmd, "@qty", SqlDbType.Decimal, 18, 4, qty, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@notes", SqlDbType.NVarChar, 1000, notes);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
       
        /// <summary>
        /// Both dates are nullable and are sent as given along with the new status id; this method
        /// does not decide whether a null date clears or keeps a stored value.
        /// </summary>
        public void UpdateProductionOrderStatus(int productionOrderID, DateTime? startDate, DateTime? endDate, int statusID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionOrderForStatus", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@start_date", SqlDbType.DateTime, 4, startDate);
            base.AddSqlParameter(cmmd, "@end_date", SqlDbType.DateTime, 4, endDate);
            base.AddSqlParameter(cmmd, "@production_order_status_id", SqlDbType.Int, 4, statusID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Sends only the two nullable default location ids of an order, without the other fields
        /// UpdateProductionOrder carries.
        /// </summary>
        public void UpdateProductionForDefaultLocations(int productionOrderID, int? defaultIssuingLocationID, int? defaultReceivingLocationID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionForDefaultLocations", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@default_issuing_location_id", SqlDbType.Int, 4, defaultIssuingLocationID);
            base.AddSqlParameter(cmmd, "@default_receiving_location_id", SqlDbType.Int, 4, defaultReceivingLocationID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }

        public bool CheckEquipmentAvailability(int productionOrderID, int equipmentID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_CheckAvailabilityForEquipment", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@equipment_id", SqlDbType.Int, 4, equipmentID);
            base.AddSqlParameter(cmmd, "@o_result", SqlDbType.Bit, 1, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            return Convert.ToBoolean(cmmd.Parameters["@o_result"].Value);
        }

        /// <summary>
        /// Paged list from the production QI procedure; unlike GetProductionOrdersByFilter it sends
        /// no deleted flag.
        /// </summary>
        public DataSet GetProductionOrdersForProductionQIByFilter(uint pageNumber, uint pageRowCount)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrdersForProductionQIByPage", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            base.AddSqlParameter(cmmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            return this.ExecuteDataSet(cmmd);
        }
        /// <summary>
        /// Unlike the other readers this returns a DataTable: the first result set when there is
        /// one, and null when the DataSet holds no tables, so callers must check for null.
        /// </summary>
        public DataTable GetProductionQualityCheckListByProductionOrderID(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductQualityCheckListByProductionOrderID", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            DataSet ds = this.ExecuteDataSet(cmmd);
            // Only table 0 is kept. A procedure yielding two result sets loses the second, and one
            // yielding none gives null.
            if (ds.Tables.Count > 0)
                return ds.Tables[0];
            else
                return null;
        }
        /// <summary>
        /// Sends the same paging pair as GetProductionOrdersForProductionQIByFilter, but to the
        /// in-production QI procedure.
        /// </summary>
        public DataSet GetProductionOrdersOrdersForInProductionQIByFilter(uint pageNumber, uint pageRowCount)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrdersForInProductionQIByPage", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@page_number", SqlDbType.Int, 4, pageNumber);
            base.AddSqlParameter(cmmd, "@page_row_count", SqlDbType.Int, 4, pageRowCount);
            return this.ExecuteDataSet(cmmd);
        }
        /// <summary>
        /// Deletes the order through a single procedure call; this method sends no equipment,
        /// result or attribute deletions of its own.
        /// </summary>
        public void DeleteProductionOrder(int productionOrderID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_DeleteProductionOrder", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Removes equipment links for the whole order: only the order id is sent, so one equipment
        /// id cannot be removed on its own through this call.
        /// </summary>
        public void DeleteProductionOrderEquipment(int productionOrderID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_DeleteProductionOrderEquipment", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Adds one equipment link per call, so several pieces of equipment need one call each;
        /// nothing here checks availability, which CheckEquipmentAvailability asks separately.
        /// </summary>
        public void InsertProductionOrderEquipment(int productionOrderID, int equipmentID, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertProductionOrderEquipment", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@equipment_id", SqlDbType.Int, 4, equipmentID);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// One of three per-order attribute readers, each sending only the order id to its own
        /// procedure and returning the DataSet unchanged.
        /// </summary>
        public DataSet GetProductionOrderExtraAttributes(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrderExtraAttributes", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            return this.ExecuteDataSet(cmmd);
        }

        /// <summary>
        /// Quality counterpart of GetProductionOrderExtraAttributes, read through a separate
        /// procedure.
        /// </summary>
        public DataSet GetProductionOrderQualityAttributes(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrderQualityAttributes", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            return this.ExecuteDataSet(cmmd);
        }

        public DataSet GetExtraAttributeValues(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetExtraAttributeValues", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            return this.ExecuteDataSet(cmmd);
        }

        /// <summary>
        /// Stores one extra attribute value for an order. All three value forms are sent on every
        /// call, and each may be null: a value id, text declared as NVarChar 50, and a number
        /// declared as Decimal with 18 and 4.
        /// </summary>
        public int? InsertProductionOrderExtraAttribute(int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertProductionOrderExtraAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            base.AddSqlParameter(cmmd, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            base.AddSqlParameter(cmmd, "@extra_attribute_text_value", SqlDbType.NVarChar, 50, extraAttributeTextValue);
            base.AddSqlParameter(cmmd, "@extra_attribute_numeric_value", SqlDbType.Decimal, 18, 4, extraAttributeNumericValue, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.AddSqlParameter(cmmd, "@o_production_order_extra_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            // Although the return type is int?, Convert.ToInt32 yields a plain int, so this method
            // never returns null; a DBNull output throws instead.
            return Convert.ToInt32(cmmd.Parameters["@o_production_order_extra_attribute_id"].Value);
        }

        /// <summary>
        /// Updates the row identified by productionOrderExtraAttributeID, the key
        /// InsertProductionOrderExtraAttribute returns; the order and attribute ids are sent again
        /// alongside it.
        /// </summary>
        public void UpdateProductionOrderExtraAttribute(int? productionOrderExtraAttributeID, int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionOrderExtraAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_extra_attribute_id", SqlDbType.Int, 4, productionOrderExtraAttributeID);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            base.AddSqlParameter(cmmd, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            base.AddSqlParameter(cmmd, "@extra_attribute_text_value", SqlDbType.NVarChar, 50, extraAttributeTextValue);
            base.AddSqlParameter(cmmd, "@extra_attribute_numeric_value", SqlDbType.Decimal, 18, 4, extraAttributeNumericValue, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        /// <summary>
        /// Same shape and parameter names as InsertProductionOrderExtraAttribute, but it writes
        /// through the quality-attribute procedure and returns that key; like it, it never returns
        /// null.
        /// </summary>
        public int? InsertProductionOrderQualityAttribute(int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_InsertProductionOrderQualityAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            base.AddSqlParameter(cmmd, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            base.AddSqlParameter(cmmd, "@extra_attribute_text_value", SqlDbType.NVarChar, 50, extraAttributeTextValue);
            base.AddSqlParameter(cmmd, "@extra_attribute_numeric_value", SqlDbType.Decimal, 18, 4, extraAttributeNumericValue, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            base.AddSqlParameter(cmmd, "@o_production_order_quality_attribute_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            return Convert.ToInt32(cmmd.Parameters["@o_production_order_quality_attribute_id"].Value);
        }

        /// <summary>
        /// Quality counterpart of UpdateProductionOrderExtraAttribute, keyed by the id
        /// InsertProductionOrderQualityAttribute returns.
        /// </summary>
        public void UpdateProductionOrderQualityAttribute(int? productionOrderQualityAttributeID, int productionOrderID, int extraAttributeID, int? extraAttributeValueID, string extraAttributeTextValue, double? extraAttributeNumericValue, int appUserID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_UpdateProductionOrderQualityAttribute", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_quality_attribute_id", SqlDbType.Int, 4, productionOrderQualityAttributeID);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@extra_attribute_id", SqlDbType.Int, 4, extraAttributeID);
            base.AddSqlParameter(cmmd, "@extra_attribute_value_id", SqlDbType.Int, 4, extraAttributeValueID);
            base.AddSqlParameter(cmmd, "@extra_attribute_text_value", SqlDbType.NVarChar, 50, extraAttributeTextValue);
            base.AddSqlParameter(cmmd, "@extra_attribute_numeric_value", SqlDbType.Decimal, 18, 4, extraAttributeNumericValue, ParameterDirection.Input);
            base.AddSqlParameter(cmmd, "@app_user_id", SqlDbType.Int, 4, appUserID);
            this.ExecuteNonQuery(cmmd);
        }
        public int? GetProductionOrderFor2ndPrinting(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionOrderFor2ndPrinting", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            base.AddSqlParameter(cmmd, "@o_production_order_id", SqlDbType.Int, 4, 0, ParameterDirection.Output);
            this.ExecuteNonQuery(cmmd);
            return Convert.ToInt32(cmmd.Parameters["@o_production_order_id"].Value);
        }
        /// <summary>
        /// Returns the report procedure's result sets for one order unchanged.
        /// </summary>
        public DataSet GetProductionStandardReport(int productionOrderID)
        {
            SqlCommand cmmd = base.GetSqlCommand("USP_Production_GetProductionStandardReport", CommandType.StoredProcedure);
            base.AddSqlParameter(cmmd, "@production_order_id", SqlDbType.Int, 4, productionOrderID);
            return this.ExecuteDataSet(cmmd);
        }
    }
}
