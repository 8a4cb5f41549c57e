CREATE PROCEDURE dbo.USP_Distribution_GetNotics
AS
BEGIN
    SET NOCOUNT ON;
    SELECT notics_id, notics_title, notics_body, ISNULL(notics_date, created_date) AS notics_date, modified_by
    FROM dbo.notics WHERE deleted_flag = 0 ORDER BY notics_date DESC, notics_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetNoticsByID
    @notics_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT notics_id, notics_title, notics_body, ISNULL(notics_date, created_date) AS notics_date, modified_by, modified_date
    FROM dbo.notics WHERE notics_id = @notics_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertNotics
    @notics_date datetime,
    @notics_title nvarchar(100),
    @notics_body nvarchar(1000),
    @app_user_id nvarchar(40),
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.notics (notics_date, notics_title, notics_body, created_by, modified_by)
    VALUES (ISNULL(@notics_date, GETDATE()), @notics_title, @notics_body, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateNotics
    @notics_id int,
    @notics_date datetime,
    @notics_title nvarchar(100),
    @notics_body nvarchar(1000),
    @app_user_id nvarchar(40)
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.notics
    SET notics_date = ISNULL(@notics_date, notics_date), notics_title = @notics_title, notics_body = @notics_body,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE notics_id = @notics_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteNotics
    @notics_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.notics SET deleted_flag = 1, modified_date = GETDATE() WHERE notics_id = @notics_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetQuotationOption
    @visible_record bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT q.quotation_option_id, q.quotation_option_kind_id, q.currency_id, q.price, q.apply_date
    FROM dbo.quotation_option q
    WHERE @visible_record = 1
       OR q.apply_date = (SELECT MAX(x.apply_date) FROM dbo.quotation_option x
                          WHERE x.quotation_option_kind_id = q.quotation_option_kind_id AND x.currency_id = q.currency_id)
    ORDER BY q.quotation_option_kind_id, q.currency_id, q.apply_date DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertQuotationOption
    @quotation_option_kind_id int,
    @currency_id int,
    @price decimal(18,4),
    @apply_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.quotation_option (quotation_option_kind_id, currency_id, price, apply_date, created_by, modified_by)
    VALUES (@quotation_option_kind_id, @currency_id, @price, @apply_date, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateQuotationOption
    @quotation_option_id int,
    @quotation_option_kind_id int,
    @currency_id int,
    @price decimal(18,4),
    @apply_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.quotation_option
    SET quotation_option_kind_id = @quotation_option_kind_id, currency_id = @currency_id, price = @price, apply_date = @apply_date,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE quotation_option_id = @quotation_option_id;
    SET @output_id = @quotation_option_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteQuotationOption
    @quotation_option_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.quotation_option WHERE quotation_option_id = @quotation_option_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLaminatingPricesByFilter
    @page_number int,
    @page_row_count int,
    @apply_date datetime,
    @currency_id int,
    @visible_record bit,
    @sort_by_apply_date bit,
    @sort_by_base_price bit,
    @sort_by_material_price bit,
    @sort_by_currency bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT l.* INTO #rows FROM dbo.laminating_price l
    WHERE (@currency_id IS NULL OR l.currency_id = @currency_id)
      AND (@apply_date IS NULL OR l.apply_date <= @apply_date)
      AND (@visible_record = 1 OR l.apply_date = (SELECT MAX(x.apply_date) FROM dbo.laminating_price x
                                                  WHERE x.currency_id = l.currency_id AND (@apply_date IS NULL OR x.apply_date <= @apply_date)));
    SELECT laminating_price_id, currency_id, base_price, material_price, apply_date FROM #rows
    ORDER BY CASE WHEN @sort_by_apply_date = 1 THEN apply_date END DESC, CASE WHEN @sort_by_base_price = 1 THEN base_price END DESC,
             CASE WHEN @sort_by_material_price = 1 THEN material_price END DESC, CASE WHEN @sort_by_currency = 1 THEN currency_id END,
             apply_date DESC, laminating_price_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.laminating_price) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertLaminatingPrice
    @currency_id int,
    @base_price decimal(18,4),
    @material_price decimal(18,4),
    @apply_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.laminating_price (currency_id, base_price, material_price, apply_date, created_by, modified_by)
    VALUES (@currency_id, @base_price, @material_price, ISNULL(@apply_date, CAST(GETDATE() AS date)), @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateLaminatingPrice
    @laminating_price_id int,
    @currency_id int,
    @base_price decimal(18,4),
    @material_price decimal(18,4),
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.laminating_price
    SET currency_id = @currency_id, base_price = @base_price, material_price = @material_price,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE laminating_price_id = @laminating_price_id;
    SET @output_id = @laminating_price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteLaminatingPrice
    @laminating_price_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.laminating_price WHERE laminating_price_id = @laminating_price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetBaseCalculationsByFilter
    @page_number int,
    @page_row_count int,
    @material_kind_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @cmyk_id int,
    @currency_id int,
    @apply_date datetime,
    @visible_record bit,
    @sort_by_material_kind bit,
    @sort_by_backsheet_type bit,
    @sort_by_adhesive_type bit,
    @sort_by_cmyk bit,
    @sort_by_currency bit,
    @sort_by_price_by_area1 bit,
    @sort_by_price_by_area2 bit,
    @sort_by_price_by_area3 bit,
    @sort_by_apply_date bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT b.* INTO #rows FROM dbo.base_calculation b
    WHERE (@material_kind_id IS NULL OR b.material_kind_id = @material_kind_id)
      AND (@backsheet_type_id IS NULL OR b.backsheet_type_id = @backsheet_type_id)
      AND (@adhesive_type_id IS NULL OR b.adhesive_type_id = @adhesive_type_id)
      AND (@cmyk_id IS NULL OR b.cmyk_id = @cmyk_id)
      AND (@currency_id IS NULL OR b.currency_id = @currency_id)
      AND (@apply_date IS NULL OR b.apply_date <= @apply_date)
      AND (@visible_record = 1 OR b.apply_date = (SELECT MAX(x.apply_date) FROM dbo.base_calculation x
              WHERE x.material_kind_id = b.material_kind_id AND x.cmyk_id = b.cmyk_id AND x.currency_id = b.currency_id
                AND ISNULL(x.backsheet_type_id, 0) = ISNULL(b.backsheet_type_id, 0) AND ISNULL(x.adhesive_type_id, 0) = ISNULL(b.adhesive_type_id, 0)
                AND (@apply_date IS NULL OR x.apply_date <= @apply_date)));
    SELECT base_calculation_id, material_kind_id, backsheet_type_id, adhesive_type_id, cmyk_id, currency_id,
           price_by_area1, price_by_area2, price_by_area3, apply_date
    FROM #rows
    ORDER BY CASE WHEN @sort_by_material_kind = 1 THEN material_kind_id END, CASE WHEN @sort_by_backsheet_type = 1 THEN backsheet_type_id END,
             CASE WHEN @sort_by_adhesive_type = 1 THEN adhesive_type_id END, CASE WHEN @sort_by_cmyk = 1 THEN cmyk_id END,
             CASE WHEN @sort_by_currency = 1 THEN currency_id END, CASE WHEN @sort_by_price_by_area1 = 1 THEN price_by_area1 END DESC,
             CASE WHEN @sort_by_price_by_area2 = 1 THEN price_by_area2 END DESC, CASE WHEN @sort_by_price_by_area3 = 1 THEN price_by_area3 END DESC,
             CASE WHEN @sort_by_apply_date = 1 THEN apply_date END DESC, apply_date DESC, base_calculation_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.base_calculation) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetBaseCalculations
    @material_kind_id int,
    @cmyk_id int,
    @apply_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT b.base_calculation_id, b.material_kind_id, b.backsheet_type_id, b.adhesive_type_id, b.cmyk_id, b.currency_id,
           b.price_by_area1, b.price_by_area2, b.price_by_area3, b.apply_date
    FROM dbo.base_calculation b
    WHERE (@material_kind_id IS NULL OR b.material_kind_id = @material_kind_id) AND (@cmyk_id IS NULL OR b.cmyk_id = @cmyk_id)
      AND b.apply_date = (SELECT MAX(x.apply_date) FROM dbo.base_calculation x
                          WHERE x.material_kind_id = b.material_kind_id AND x.cmyk_id = b.cmyk_id
                            AND x.apply_date <= ISNULL(@apply_date, GETDATE()));
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertBaseCalculation
    @material_kind_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @cmyk_id int,
    @currency_id int,
    @price_by_area1 int,
    @price_by_area2 int,
    @price_by_area3 int,
    @apply_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.base_calculation (material_kind_id, backsheet_type_id, adhesive_type_id, cmyk_id, currency_id,
                                      price_by_area1, price_by_area2, price_by_area3, apply_date, created_by, modified_by)
    VALUES (@material_kind_id, @backsheet_type_id, @adhesive_type_id, @cmyk_id, @currency_id,
            @price_by_area1, @price_by_area2, @price_by_area3, ISNULL(@apply_date, CAST(GETDATE() AS date)), @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateBaseCalculation
    @base_calculation_id int,
    @material_kind_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @currency_id int,
    @cmyk_id int,
    @price_by_area1 int,
    @price_by_area2 int,
    @price_by_area3 int,
    @app_user_id int,
    @output_id int OUTPUT,
    @apply_date datetime = NULL
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.base_calculation
    SET material_kind_id = @material_kind_id, backsheet_type_id = @backsheet_type_id, adhesive_type_id = @adhesive_type_id,
        currency_id = @currency_id, cmyk_id = @cmyk_id, price_by_area1 = @price_by_area1, price_by_area2 = @price_by_area2,
        price_by_area3 = @price_by_area3, apply_date = ISNULL(@apply_date, apply_date), modified_by = @app_user_id, modified_date = GETDATE()
    WHERE base_calculation_id = @base_calculation_id;
    SET @output_id = @base_calculation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteBaseCalculation
    @base_calculation_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.base_calculation WHERE base_calculation_id = @base_calculation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GenerateNewNumber
    @number_type_name nvarchar(50),
    @o_sequence_number nvarchar(50) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @n int, @prefix nvarchar(10);
    IF NOT EXISTS (SELECT 1 FROM dbo.number_sequence WITH (UPDLOCK, HOLDLOCK) WHERE number_type_name = @number_type_name)
        INSERT INTO dbo.number_sequence (number_type_name, prefix, last_number) VALUES (@number_type_name, UPPER(LEFT(@number_type_name, 2)), 0);
    UPDATE dbo.number_sequence SET @n = last_number = last_number + 1, @prefix = prefix WHERE number_type_name = @number_type_name;
    SET @o_sequence_number = @prefix + N'-' + RIGHT(N'000000' + CAST(@n AS nvarchar(10)), 6);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetCustomers
    @customer_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT customer_id, customer_account, customer_name, customer_description, customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag
    FROM dbo.customer
    WHERE (customer_name LIKE N'%' + ISNULL(@customer_name, N'') + N'%' OR customer_account LIKE N'%' + ISNULL(@customer_name, N'') + N'%')
      AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY customer_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetCustomerByID
    @customer_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT customer_id, customer_account, customer_name, customer_description, customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag, created_date, modified_date
    FROM dbo.customer WHERE customer_id = @customer_id;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.customer c ON c.modified_by = u.app_user_id WHERE c.customer_id = @customer_id;
    SELECT contactor_id, customer_id, contactor_name, position, contactor_phone, contact_point_type_id, tel, fax
    FROM dbo.customer_contactor WHERE customer_id = @customer_id ORDER BY contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertCustomer
    @customer_account nvarchar(20),
    @customer_name nvarchar(100),
    @customer_description nvarchar(200),
    @customer_type_id int,
    @invoicee_type_id int,
    @payment_terms_id int,
    @payment_method_id int,
    @product_prefix nvarchar(10),
    @bussiness_number nvarchar(20),
    @minor_business_identification_number nvarchar(50),
    @bussiness_condition nvarchar(50),
    @bussiness_type nvarchar(50),
    @representative_name nvarchar(50),
    @zipcode nvarchar(10),
    @address1 nvarchar(100),
    @address2 nvarchar(100),
    @phone nvarchar(40),
    @fax nvarchar(40),
    @email nvarchar(100),
    @manager nvarchar(40),
    @position nvarchar(40),
    @manager_phone nvarchar(100),
    @deleted_flag bit,
    @app_user_id int,
    @out_customer_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.customer (customer_account, customer_name, customer_description, customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag, created_by, modified_by)
    VALUES (@customer_account, @customer_name, @customer_description, @customer_type_id, @invoicee_type_id, @payment_terms_id, @payment_method_id, @product_prefix, @bussiness_number, @minor_business_identification_number, @bussiness_condition, @bussiness_type, @representative_name, @zipcode, @address1, @address2, @phone, @fax, @email, @manager, @position, @manager_phone, @deleted_flag, @app_user_id, @app_user_id);
    SET @out_customer_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateCustomer
    @customer_id int,
    @customer_account nvarchar(20),
    @customer_name nvarchar(100),
    @customer_description nvarchar(200),
    @customer_type_id int,
    @invoicee_type_id int,
    @payment_terms_id int,
    @payment_method_id int,
    @product_prefix nvarchar(10),
    @bussiness_number nvarchar(20),
    @minor_business_identification_number nvarchar(50),
    @bussiness_condition nvarchar(50),
    @bussiness_type nvarchar(50),
    @representative_name nvarchar(50),
    @zipcode nvarchar(10),
    @address1 nvarchar(100),
    @address2 nvarchar(100),
    @phone nvarchar(40),
    @fax nvarchar(40),
    @email nvarchar(100),
    @manager nvarchar(40),
    @position nvarchar(40),
    @manager_phone nvarchar(100),
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.customer
    SET customer_account = @customer_account, customer_name = @customer_name, customer_description = @customer_description, customer_type_id = @customer_type_id, invoicee_type_id = @invoicee_type_id, payment_terms_id = @payment_terms_id, payment_method_id = @payment_method_id, product_prefix = @product_prefix, bussiness_number = @bussiness_number, minor_business_identification_number = @minor_business_identification_number, bussiness_condition = @bussiness_condition, bussiness_type = @bussiness_type, representative_name = @representative_name, zipcode = @zipcode, address1 = @address1, address2 = @address2, phone = @phone, fax = @fax, email = @email, manager = @manager, position = @position, manager_phone = @manager_phone, deleted_flag = @deleted_flag,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE customer_id = @customer_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteCustomer
    @customer_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.customer SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE customer_id = @customer_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetCustomersBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(50),
    @culture nvarchar(5) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT customer_id, customer_account, customer_name, customer_description, customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag INTO #rows
    FROM dbo.customer
    WHERE deleted_flag = 0
      AND (customer_name LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR customer_account LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR bussiness_number LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT customer_id, customer_account, customer_name, customer_description, customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag FROM #rows ORDER BY customer_name OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.customer WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetCustomerToContactorByCustomerID
    @customer_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT contactor_id, customer_id, contactor_name, position, contactor_phone, contact_point_type_id, tel, fax
    FROM dbo.customer_contactor WHERE customer_id = @customer_id ORDER BY contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertCustomerToContactor
    @customer_id int,
    @contactor_name nvarchar(30),
    @position nvarchar(30),
    @contactor_phone nvarchar(50),
    @contact_point_type_id int,
    @contactor_tel nvarchar(50),
    @contactor_fax nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.customer_contactor (customer_id, contactor_name, position, contactor_phone, contact_point_type_id, tel, fax, created_by, modified_by)
    VALUES (@customer_id, @contactor_name, @position, @contactor_phone, @contact_point_type_id, @contactor_tel, @contactor_fax, @app_user_id, @app_user_id);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateCustomerToContactor
    @contactor_id int,
    @contactor_name nvarchar(30),
    @position nvarchar(30),
    @contactor_phone nvarchar(50),
    @contact_point_type_id int,
    @contactor_tel nvarchar(50),
    @contactor_fax nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.customer_contactor
    SET contactor_name = @contactor_name, position = @position, contactor_phone = @contactor_phone, contact_point_type_id = @contact_point_type_id,
        tel = @contactor_tel, fax = @contactor_fax, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE contactor_id = @contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteCustomerToContactor
    @contactor_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.customer_contactor WHERE contactor_id = @contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetExtraAttributes
    @culture nvarchar(50),
    @deleted_flag nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    SELECT a.extra_attribute_id, a.extra_attribute_name, a.extra_attribute_description, a.extra_attribute_group_id, a.extra_attribute_value_type_id,
           a.number_of_lines, a.decimal_position, a.unit_text, a.checkbox_default_value,
           ISNULL(t.extra_attribute_translation, a.extra_attribute_name) AS translation, a.modified_date, a.deleted_flag
    FROM dbo.extra_attribute a
    LEFT JOIN dbo.extra_attribute_translation t ON t.extra_attribute_id = a.extra_attribute_id AND t.culture_id = @culture_id
    WHERE TRY_CAST(@deleted_flag AS bit) = 1 OR a.deleted_flag = 0
    ORDER BY a.extra_attribute_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetExtraAttributeByID
    @extra_attribute_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT a.extra_attribute_id, a.extra_attribute_name, a.extra_attribute_description, a.extra_attribute_group_id, a.extra_attribute_value_type_id,
           a.number_of_lines, a.decimal_position, a.unit_text, a.checkbox_default_value, a.created_date, a.modified_date, a.deleted_flag
    FROM dbo.extra_attribute a WHERE a.extra_attribute_id = @extra_attribute_id;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.extra_attribute x ON x.modified_by = u.app_user_id WHERE x.extra_attribute_id = @extra_attribute_id;
    SELECT extra_attribute_translation_id, extra_attribute_id, culture_id, extra_attribute_translation AS translation
    FROM dbo.extra_attribute_translation WHERE extra_attribute_id = @extra_attribute_id ORDER BY extra_attribute_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertExtraAttribute
    @extra_attribute_name nvarchar(50),
    @extra_attribute_description nvarchar(1000),
    @extra_attribute_group_id int,
    @extra_attribute_value_type_id int,
    @number_of_lines int,
    @decimal_position int,
    @unit_text nvarchar(50),
    @checkbox_default_value bit,
    @app_user_id int,
    @o_extra_attribute_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.extra_attribute (extra_attribute_name, extra_attribute_description, extra_attribute_group_id, extra_attribute_value_type_id, number_of_lines, decimal_position, unit_text, checkbox_default_value, created_by, modified_by)
    VALUES (@extra_attribute_name, @extra_attribute_description, @extra_attribute_group_id, @extra_attribute_value_type_id, @number_of_lines, @decimal_position, @unit_text, @checkbox_default_value, @app_user_id, @app_user_id);
    SET @o_extra_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateExtraAttribute
    @extra_attribute_id int,
    @extra_attribute_name nvarchar(50),
    @extra_attribute_description nvarchar(1000),
    @extra_attribute_group_id int,
    @extra_attribute_value_type_id int,
    @number_of_lines int,
    @decimal_position int,
    @unit_text nvarchar(50),
    @checkbox_default_value bit,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute
    SET extra_attribute_name = @extra_attribute_name, extra_attribute_description = @extra_attribute_description, extra_attribute_group_id = @extra_attribute_group_id, extra_attribute_value_type_id = @extra_attribute_value_type_id, number_of_lines = @number_of_lines, decimal_position = @decimal_position, unit_text = @unit_text, checkbox_default_value = @checkbox_default_value,
        deleted_flag = @deleted_flag, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE extra_attribute_id = @extra_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteExtraAttribute
    @extra_attribute_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE extra_attribute_id = @extra_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertExtraAttributeTranslation
    @extra_attribute_id int,
    @culture_id int,
    @extra_attribute_translation nvarchar(1000),
    @app_user_id int,
    @o_extra_attribute_translation_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.extra_attribute_translation (extra_attribute_id, culture_id, extra_attribute_translation, created_by, modified_by) VALUES (@extra_attribute_id, @culture_id, @extra_attribute_translation, @app_user_id, @app_user_id);
    SET @o_extra_attribute_translation_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateExtraAttributeTranslation
    @extra_attribute_translation_id int,
    @extra_attribute_id int,
    @culture_id int,
    @extra_attribute_translation nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute_translation SET extra_attribute_id = @extra_attribute_id, culture_id = @culture_id, extra_attribute_translation = @extra_attribute_translation, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE extra_attribute_translation_id = @extra_attribute_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteExtraAttributeTranslation
    @extra_attribute_translation_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.extra_attribute_translation WHERE extra_attribute_translation_id = @extra_attribute_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetExtraAttributeValuesByExtraAttributeAndSearchText
    @extra_attribute_id int,
    @search_text nvarchar(50),
    @culture nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    SELECT v.extra_attribute_value_id, v.extra_attribute_id, v.extra_attribute_value_name, v.extra_attribute_value_description,
           ISNULL(t.extra_attribute_value_translation, v.extra_attribute_value_name) AS extra_attribute_value_translation, v.modified_date, v.deleted_flag
    FROM dbo.extra_attribute_value v
    LEFT JOIN dbo.extra_attribute_value_translation t ON t.extra_attribute_value_id = v.extra_attribute_value_id AND t.culture_id = @culture_id
    WHERE v.extra_attribute_id = @extra_attribute_id
      AND (v.extra_attribute_value_name LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR v.extra_attribute_value_description LIKE N'%' + ISNULL(@search_text, N'') + N'%')
      AND (@deleted_flag = 1 OR v.deleted_flag = 0)
    ORDER BY v.extra_attribute_value_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetAllExtraAttributeValues
    @culture nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    SELECT v.extra_attribute_value_id, v.extra_attribute_id, v.extra_attribute_value_name, v.extra_attribute_value_description,
           ISNULL(t.extra_attribute_value_translation, v.extra_attribute_value_name) AS extra_attribute_value_translation, v.modified_date, v.deleted_flag
    FROM dbo.extra_attribute_value v
    LEFT JOIN dbo.extra_attribute_value_translation t ON t.extra_attribute_value_id = v.extra_attribute_value_id AND t.culture_id = @culture_id
    WHERE @deleted_flag = 1 OR v.deleted_flag = 0
    ORDER BY v.extra_attribute_id, v.extra_attribute_value_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetExtraAttributeValueByID
    @extra_attribute_value_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT v.extra_attribute_value_id, v.extra_attribute_id, v.extra_attribute_value_name, v.extra_attribute_value_description, v.created_date, v.modified_date, v.deleted_flag
    FROM dbo.extra_attribute_value v WHERE v.extra_attribute_value_id = @extra_attribute_value_id;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.extra_attribute_value x ON x.modified_by = u.app_user_id WHERE x.extra_attribute_value_id = @extra_attribute_value_id;
    SELECT extra_attribute_value_translation_id, extra_attribute_value_id, culture_id, extra_attribute_value_translation AS translation
    FROM dbo.extra_attribute_value_translation WHERE extra_attribute_value_id = @extra_attribute_value_id ORDER BY extra_attribute_value_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertExtraAttributeValue
    @extra_attribute_value_name nvarchar(50),
    @extra_attribute_value_description nvarchar(1000),
    @extra_attribute_id int,
    @app_user_id int,
    @o_extra_attribute_value_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.extra_attribute_value (extra_attribute_value_name, extra_attribute_value_description, extra_attribute_id, created_by, modified_by)
    VALUES (@extra_attribute_value_name, @extra_attribute_value_description, @extra_attribute_id, @app_user_id, @app_user_id);
    SET @o_extra_attribute_value_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateExtraAttributeValue
    @extra_attribute_value_id int,
    @extra_attribute_value_name nvarchar(50),
    @extra_attribute_value_description nvarchar(1000),
    @extra_attribute_id int,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute_value
    SET extra_attribute_value_name = @extra_attribute_value_name, extra_attribute_value_description = @extra_attribute_value_description, extra_attribute_id = @extra_attribute_id,
        deleted_flag = @deleted_flag, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE extra_attribute_value_id = @extra_attribute_value_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteExtraAttributeValue
    @extra_attribute_value_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute_value SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE extra_attribute_value_id = @extra_attribute_value_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertExtraAttributeValueTranslation
    @extra_attribute_value_id int,
    @culture_id int,
    @extra_attribute_value_translation nvarchar(1000),
    @app_user_id int,
    @o_extra_attribute_value_translation_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.extra_attribute_value_translation (extra_attribute_value_id, culture_id, extra_attribute_value_translation, created_by, modified_by) VALUES (@extra_attribute_value_id, @culture_id, @extra_attribute_value_translation, @app_user_id, @app_user_id);
    SET @o_extra_attribute_value_translation_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateExtraAttributeValueTranslation
    @extra_attribute_value_translation_id int,
    @extra_attribute_value_id int,
    @culture_id int,
    @extra_attribute_value_translation nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.extra_attribute_value_translation SET extra_attribute_value_id = @extra_attribute_value_id, culture_id = @culture_id, extra_attribute_value_translation = @extra_attribute_value_translation, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE extra_attribute_value_translation_id = @extra_attribute_value_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteExtraAttributeValueTranslation
    @extra_attribute_value_translation_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.extra_attribute_value_translation WHERE extra_attribute_value_translation_id = @extra_attribute_value_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLocations
    @location_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT location_id, location_name, deleted_flag FROM dbo.location
    WHERE location_name LIKE N'%' + ISNULL(@location_name, N'') + N'%' AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY location_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLocationByID
    @location_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT l.location_id, l.location_name, l.deleted_flag, ISNULL(l.modified_by, 0) AS modified_by, u.name
    FROM dbo.location l LEFT JOIN dbo.app_user u ON u.app_user_id = l.modified_by WHERE l.location_id = @location_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertLocation
    @location_name nvarchar(50),
    @deleted_flag bit,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.location (location_name, deleted_flag, created_by, modified_by) VALUES (@location_name, @deleted_flag, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateLocation
    @location_id int,
    @location_name nvarchar(50),
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.location SET location_name = @location_name, deleted_flag = @deleted_flag, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE location_id = @location_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteLocation
    @location_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.location SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE location_id = @location_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetVendors
    @vendor_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT vendor_id, vendor_account, vendor_name, vendor_description, payment_terms_id, payment_method_id, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor, deleted_flag
    FROM dbo.vendor
    WHERE (vendor_name LIKE N'%' + ISNULL(@vendor_name, N'') + N'%' OR vendor_account LIKE N'%' + ISNULL(@vendor_name, N'') + N'%')
      AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY vendor_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetVendorByID
    @vendor_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT vendor_id, vendor_account, vendor_name, vendor_description, payment_terms_id, payment_method_id, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor, deleted_flag, created_date, modified_date
    FROM dbo.vendor WHERE vendor_id = @vendor_id;
    SELECT u.app_user_id, u.name FROM dbo.app_user u JOIN dbo.vendor v ON v.modified_by = u.app_user_id WHERE v.vendor_id = @vendor_id;
    SELECT contactor_id, vendor_id, contactor_name, position, contactor_phone, contact_point_type_id, tel, fax
    FROM dbo.vendor_contactor WHERE vendor_id = @vendor_id ORDER BY contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertVendor
    @vendor_account nvarchar(20),
    @vendor_name nvarchar(100),
    @vendor_description nvarchar(200),
    @payment_terms_id int,
    @payment_method_id int,
    @bussiness_number nvarchar(20),
    @minor_business_identification_number nvarchar(50),
    @bussiness_condition nvarchar(50),
    @bussiness_type nvarchar(50),
    @representative_name nvarchar(50),
    @zipcode nvarchar(10),
    @address1 nvarchar(100),
    @address2 nvarchar(100),
    @phone nvarchar(40),
    @fax nvarchar(40),
    @email nvarchar(100),
    @manager nvarchar(40),
    @position nvarchar(40),
    @manager_phone nvarchar(100),
    @bank_name nvarchar(50),
    @depositor nvarchar(50),
    @bank_account nvarchar(50),
    @deleted_flag bit,
    @app_user_id int,
    @out_vendor_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.vendor (vendor_account, vendor_name, vendor_description, payment_terms_id, payment_method_id, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, bank_name, depositor, bank_account, deleted_flag, created_by, modified_by)
    VALUES (@vendor_account, @vendor_name, @vendor_description, @payment_terms_id, @payment_method_id, @bussiness_number, @minor_business_identification_number, @bussiness_condition, @bussiness_type, @representative_name, @zipcode, @address1, @address2, @phone, @fax, @email, @manager, @position, @manager_phone, @bank_name, @depositor, @bank_account, @deleted_flag, @app_user_id, @app_user_id);
    SET @out_vendor_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateVendor
    @vendor_id int,
    @vendor_account nvarchar(20),
    @vendor_name nvarchar(100),
    @vendor_description nvarchar(200),
    @payment_terms_id int,
    @payment_method_id int,
    @bussiness_number nvarchar(20),
    @minor_business_identification_number nvarchar(50),
    @bussiness_condition nvarchar(50),
    @bussiness_type nvarchar(50),
    @representative_name nvarchar(50),
    @zipcode nvarchar(10),
    @address1 nvarchar(100),
    @address2 nvarchar(100),
    @phone nvarchar(40),
    @fax nvarchar(40),
    @email nvarchar(100),
    @manager nvarchar(40),
    @position nvarchar(40),
    @manager_phone nvarchar(100),
    @bank_name nvarchar(50),
    @depositor nvarchar(50),
    @bank_account nvarchar(50),
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.vendor
    SET vendor_account = @vendor_account, vendor_name = @vendor_name, vendor_description = @vendor_description, payment_terms_id = @payment_terms_id, payment_method_id = @payment_method_id, bussiness_number = @bussiness_number, minor_business_identification_number = @minor_business_identification_number, bussiness_condition = @bussiness_condition, bussiness_type = @bussiness_type, representative_name = @representative_name, zipcode = @zipcode, address1 = @address1, address2 = @address2, phone = @phone, fax = @fax, email = @email, manager = @manager, position = @position, manager_phone = @manager_phone, bank_name = @bank_name, depositor = @depositor, bank_account = @bank_account, deleted_flag = @deleted_flag,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE vendor_id = @vendor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteVendor
    @vendor_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.vendor SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE vendor_id = @vendor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetVendorsBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT vendor_id, vendor_name, vendor_description, bussiness_number, bussiness_condition, bussiness_type, representative_name, phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor, deleted_flag INTO #rows
    FROM dbo.vendor
    WHERE deleted_flag = 0
      AND (vendor_name LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR vendor_account LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR bussiness_number LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT vendor_id, vendor_name, vendor_description, bussiness_number, bussiness_condition, bussiness_type, representative_name, phone, fax, email, manager, position, manager_phone, bank_name, bank_account, depositor, deleted_flag FROM #rows ORDER BY vendor_name OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.vendor WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertVendorToContactor
    @vendor_id int,
    @contactor_name nvarchar(30),
    @position nvarchar(30),
    @contactor_phone nvarchar(50),
    @contact_point_type_id int,
    @contactor_tel nvarchar(50),
    @contactor_fax nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.vendor_contactor (vendor_id, contactor_name, position, contactor_phone, contact_point_type_id, tel, fax, created_by, modified_by)
    VALUES (@vendor_id, @contactor_name, @position, @contactor_phone, @contact_point_type_id, @contactor_tel, @contactor_fax, @app_user_id, @app_user_id);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateVendorToContactor
    @contactor_id int,
    @contactor_name nvarchar(30),
    @position nvarchar(30),
    @contactor_phone nvarchar(50),
    @contact_point_type_id int,
    @contactor_tel nvarchar(50),
    @contactor_fax nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.vendor_contactor
    SET contactor_name = @contactor_name, position = @position, contactor_phone = @contactor_phone, contact_point_type_id = @contact_point_type_id,
        tel = @contactor_tel, fax = @contactor_fax, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE contactor_id = @contactor_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteVendorToContactor
    @contactor_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.vendor_contactor WHERE contactor_id = @contactor_id;
END
GO
