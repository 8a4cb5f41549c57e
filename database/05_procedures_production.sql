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
