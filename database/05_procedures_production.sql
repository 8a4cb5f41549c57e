CREATE PROCEDURE dbo.USP_Production_GetSalesLineProcessAttributesBySalesOrderID
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT sales_line_process_attribute_id, sales_order_id, sales_line_id, wood_pattern_id, changeable_label_text, special_notes, modified_date
    FROM dbo.sales_line_process_attribute WHERE sales_order_id = @sales_order_id ORDER BY sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_GetSalesLineProcessAttributesBySalesLineID
    @sales_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT sales_line_process_attribute_id, sales_order_id, sales_line_id, wood_pattern_id, changeable_label_text, special_notes, modified_date
    FROM dbo.sales_line_process_attribute WHERE sales_line_id = @sales_line_id ORDER BY sales_line_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_InsertSalesLineProcessAttribute
    @sales_order_id int,
    @sales_line_id int,
    @wood_pattern_id int,
    @changeable_label_text nvarchar(1000),
    @special_notes nvarchar(1000),
    @app_user_id int,
    @o_sales_line_process_attribute_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.sales_line_process_attribute (sales_order_id, sales_line_id, wood_pattern_id, changeable_label_text, special_notes, created_by, modified_by)
    VALUES (@sales_order_id, @sales_line_id, @wood_pattern_id, @changeable_label_text, @special_notes, @app_user_id, @app_user_id);
    SET @o_sales_line_process_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Production_UpdateSalesLineProcessAttribute
    @sales_line_process_attribute_id int,
    @sales_order_id int,
    @sales_line_id int,
    @wood_pattern_id int,
    @changeable_label_text nvarchar(1000),
    @special_notes nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_line_process_attribute
    SET sales_order_id = @sales_order_id, sales_line_id = @sales_line_id, wood_pattern_id = @wood_pattern_id, changeable_label_text = @changeable_label_text, special_notes = @special_notes, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_line_process_attribute_id = @sales_line_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_DeleteSalesLineProcessAttribute
    @sales_line_process_attribute_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.sales_line_process_attribute WHERE sales_line_process_attribute_id = @sales_line_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_GetProductManufacturingProcessesByProductID
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT m.manufacturing_process_id, m.manufacturing_process_name, p.product_manufacturing_process_id, p.unit_production_qty, p.unit_production_uom_id,
           p.is_last_process, p.process_order, p.special_notes, p.quality_check_list_id, q.quality_check_list_name
    FROM dbo.manufacturing_process m
    LEFT JOIN dbo.product_manufacturing_process p ON p.manufacturing_process_id = m.manufacturing_process_id AND p.product_id = @product_id
    LEFT JOIN dbo.quality_check_list q ON q.quality_check_list_id = p.quality_check_list_id
    WHERE m.deleted_flag = 0 OR p.product_manufacturing_process_id IS NOT NULL
    ORDER BY CASE WHEN p.product_manufacturing_process_id IS NULL THEN 1 ELSE 0 END, p.process_order, m.sort_order, m.manufacturing_process_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_GetProductManufacturingProcessesByID
    @product_manufacturing_process_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.product_manufacturing_process_id, p.manufacturing_process_id, m.manufacturing_process_name, p.product_id, p.unit_production_qty, p.unit_production_uom_id,
           p.is_last_process, p.process_order, p.special_notes, p.quality_check_list_id, q.quality_check_list_name, p.modified_date
    FROM dbo.product_manufacturing_process p JOIN dbo.manufacturing_process m ON m.manufacturing_process_id = p.manufacturing_process_id
    LEFT JOIN dbo.quality_check_list q ON q.quality_check_list_id = p.quality_check_list_id
    WHERE p.product_manufacturing_process_id = @product_manufacturing_process_id;
    SELECT product_manufacturing_process_attribute_id, product_manufacturing_process_id, sub_code_type_id, process_attribute_value_id, process_attribute_text_value
    FROM dbo.product_manufacturing_process_attribute WHERE product_manufacturing_process_id = @product_manufacturing_process_id ORDER BY product_manufacturing_process_attribute_id;
    SELECT b.production_bom_consumption_id, b.product_manufacturing_process_id, b.production_bom_type_id, b.product_id, r.product_number, r.product_name, r.uom_id, b.qty
    FROM dbo.production_bom_consumption b JOIN dbo.product r ON r.product_id = b.product_id
    WHERE b.product_manufacturing_process_id = @product_manufacturing_process_id ORDER BY b.production_bom_consumption_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_InsertProductionManufacturingProcess
    @manufacturing_process_id int,
    @product_id int,
    @unit_production_qty decimal(18,4),
    @unit_production_uom_id int,
    @is_last_process bit,
    @process_order int,
    @special_notes nvarchar(1000),
    @quality_check_list_id int,
    @app_user_id int,
    @o_product_manufacturing_process_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_manufacturing_process (manufacturing_process_id, product_id, unit_production_qty, unit_production_uom_id, is_last_process, process_order,
                                                   special_notes, quality_check_list_id, created_by, modified_by)
    VALUES (@manufacturing_process_id, @product_id, @unit_production_qty, @unit_production_uom_id, @is_last_process, @process_order,
            @special_notes, @quality_check_list_id, @app_user_id, @app_user_id);
    SET @o_product_manufacturing_process_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Production_UpdateProductionManufacturingProcess
    @product_manufacturing_process_id int,
    @manufacturing_process_id int,
    @product_id int,
    @unit_production_qty decimal(18,4),
    @unit_production_uom_id int,
    @is_last_process bit,
    @process_order int,
    @special_notes nvarchar(1000),
    @quality_check_list_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_manufacturing_process
    SET manufacturing_process_id = @manufacturing_process_id, product_id = @product_id, unit_production_qty = @unit_production_qty, unit_production_uom_id = @unit_production_uom_id,
        is_last_process = @is_last_process, process_order = @process_order, special_notes = @special_notes, quality_check_list_id = @quality_check_list_id,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_manufacturing_process_id = @product_manufacturing_process_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_DeleteProductManufacturingProcess
    @product_manufacturing_process_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.product_manufacturing_process_attribute WHERE product_manufacturing_process_id = @product_manufacturing_process_id;
    DELETE FROM dbo.production_bom_consumption WHERE product_manufacturing_process_id = @product_manufacturing_process_id;
    DELETE FROM dbo.product_manufacturing_process WHERE product_manufacturing_process_id = @product_manufacturing_process_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_InsertProductManufacturingProcessAttribute
    @product_manufacturing_process_id int,
    @sub_code_type_id int,
    @process_attribute_value_id int,
    @process_attribute_text_value nvarchar(1000),
    @app_user_id int,
    @o_product_manufacturing_process_attribute_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_manufacturing_process_attribute (product_manufacturing_process_id, sub_code_type_id, process_attribute_value_id, process_attribute_text_value, created_by, modified_by)
    VALUES (@product_manufacturing_process_id, @sub_code_type_id, @process_attribute_value_id, @process_attribute_text_value, @app_user_id, @app_user_id);
    SET @o_product_manufacturing_process_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Production_UpdateProductionManufacturingProcessAttribute
    @product_manufacturing_process_attribute_id int,
    @product_manufacturing_process_id int,
    @sub_code_type_id int,
    @process_attribute_value_id int,
    @process_attribute_text_value nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_manufacturing_process_attribute
    SET product_manufacturing_process_id = @product_manufacturing_process_id, sub_code_type_id = @sub_code_type_id, process_attribute_value_id = @process_attribute_value_id,
        process_attribute_text_value = @process_attribute_text_value, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_manufacturing_process_attribute_id = @product_manufacturing_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_DeleteProductanufacturingProcessAttribute
    @product_manufacturing_process_attribute_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.product_manufacturing_process_attribute WHERE product_manufacturing_process_attribute_id = @product_manufacturing_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_InsertProductionBOMConsumption
    @product_manufacturing_process_id int,
    @production_bom_type_id int,
    @product_id int,
    @qty decimal(18,4),
    @app_user_id int,
    @o_production_bom_consumption_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.production_bom_consumption (product_manufacturing_process_id, production_bom_type_id, product_id, qty, created_by, modified_by)
    VALUES (@product_manufacturing_process_id, @production_bom_type_id, @product_id, ISNULL(@qty, 0), @app_user_id, @app_user_id);
    SET @o_production_bom_consumption_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Production_UpdateProductionBOMConsumption
    @production_bom_consumption_id int,
    @product_manufacturing_process_id int,
    @production_bom_type_id int,
    @product_id int,
    @qty decimal(18,4),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.production_bom_consumption
    SET product_manufacturing_process_id = @product_manufacturing_process_id, production_bom_type_id = @production_bom_type_id, product_id = @product_id, qty = ISNULL(@qty, 0),
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE production_bom_consumption_id = @production_bom_consumption_id;
END
GO
CREATE PROCEDURE dbo.USP_DeleteProductionBOMConsumption
    @production_bom_consumption_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.production_bom_consumption WHERE production_bom_consumption_id = @production_bom_consumption_id;
END
GO
CREATE PROCEDURE dbo.GetProductionBOMConsumptionByProductID
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT b.production_bom_consumption_id, b.product_manufacturing_process_id, p.manufacturing_process_id, b.production_bom_type_id, b.product_id, r.product_number, r.product_name,
           r.uom_id, b.qty
    FROM dbo.production_bom_consumption b JOIN dbo.product_manufacturing_process p ON p.product_manufacturing_process_id = b.product_manufacturing_process_id
    JOIN dbo.product r ON r.product_id = b.product_id
    WHERE p.product_id = @product_id ORDER BY p.process_order, b.production_bom_consumption_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_GetProductQualityCheckListByProduct
    @product_id int,
    @qa_type_name nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @quality_check_type_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                                          WHERE t.code_type_name = N'QualityCheckType' AND c.code_name = @qa_type_name AND c.deleted_flag = 0);
    DECLARE @quality_check_list_id int = (SELECT quality_check_list_id FROM dbo.product_quality_check_list
                                          WHERE product_id = @product_id AND quality_check_type_id = @quality_check_type_id);
    SELECT c.code_id AS quality_check_type_id, c.code_name AS quality_check_type_name, @quality_check_list_id AS quality_check_list_id
    FROM dbo.code c WHERE c.code_id = @quality_check_type_id;
    SELECT quality_check_list_id, quality_check_list_name
    FROM dbo.quality_check_list
    WHERE deleted_flag = 0 OR quality_check_list_id = @quality_check_list_id
    ORDER BY quality_check_list_name, quality_check_list_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_InsertProductQualityCheckList
    @product_id int,
    @quality_check_type_id int,
    @quality_check_list_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_quality_check_list (product_id, quality_check_type_id, quality_check_list_id, created_by, modified_by)
    VALUES (@product_id, @quality_check_type_id, @quality_check_list_id, @app_user_id, @app_user_id);
END
GO
CREATE PROCEDURE dbo.USP_Production_UpdateProductQualityCheckList
    @product_id int,
    @quality_check_type_id int,
    @quality_check_list_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_quality_check_list SET quality_check_list_id = @quality_check_list_id, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_id = @product_id AND quality_check_type_id = @quality_check_type_id;
END
GO
CREATE PROCEDURE dbo.USP_Production_DeleteProductQualityCheckList
    @product_id int,
    @quality_check_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.product_quality_check_list WHERE product_id = @product_id AND quality_check_type_id = @quality_check_type_id;
END
GO
