CREATE PROCEDURE dbo.USP_Distribution_GetNotics
    @search_text nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT notics_id, notics_title, notics_body, ISNULL(notics_date, created_date) AS notics_date, modified_by
    FROM dbo.notics
    WHERE deleted_flag = 0
      AND (ISNULL(notics_title, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR ISNULL(notics_body, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%')
    ORDER BY notics_date DESC, notics_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetNoticsByID
    @notics_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT notics_id, notics_title, notics_body, ISNULL(notics_date, created_date) AS notics_date, ISNULL(modified_by, 0) AS modified_by, modified_date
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
      AND (@apply_date IS NULL OR l.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))
      AND (@visible_record = 1 OR l.apply_date = (SELECT MAX(x.apply_date) FROM dbo.laminating_price x
                                                  WHERE x.currency_id = l.currency_id AND (@apply_date IS NULL OR x.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))));
    SELECT laminating_price_id, currency_id, base_price, material_price, apply_date FROM #rows
    ORDER BY CASE WHEN @sort_by_apply_date = 0 THEN apply_date END, CASE WHEN @sort_by_apply_date = 1 THEN apply_date END DESC, CASE WHEN @sort_by_base_price = 0 THEN base_price END, CASE WHEN @sort_by_base_price = 1 THEN base_price END DESC,
             CASE WHEN @sort_by_material_price = 0 THEN material_price END, CASE WHEN @sort_by_material_price = 1 THEN material_price END DESC, CASE WHEN @sort_by_currency = 0 THEN currency_id END, CASE WHEN @sort_by_currency = 1 THEN currency_id END DESC,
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
      AND (@apply_date IS NULL OR b.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))
      AND (@visible_record = 1 OR b.apply_date = (SELECT MAX(x.apply_date) FROM dbo.base_calculation x
              WHERE x.material_kind_id = b.material_kind_id AND x.cmyk_id = b.cmyk_id AND x.currency_id = b.currency_id
                AND ISNULL(x.backsheet_type_id, 0) = ISNULL(b.backsheet_type_id, 0) AND ISNULL(x.adhesive_type_id, 0) = ISNULL(b.adhesive_type_id, 0)
                AND (@apply_date IS NULL OR x.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))));
    SELECT base_calculation_id, material_kind_id, backsheet_type_id, adhesive_type_id, cmyk_id, currency_id,
           price_by_area1, price_by_area2, price_by_area3, apply_date
    FROM #rows
    ORDER BY CASE WHEN @sort_by_material_kind = 0 THEN material_kind_id END, CASE WHEN @sort_by_material_kind = 1 THEN material_kind_id END DESC, CASE WHEN @sort_by_backsheet_type = 0 THEN backsheet_type_id END, CASE WHEN @sort_by_backsheet_type = 1 THEN backsheet_type_id END DESC,
             CASE WHEN @sort_by_adhesive_type = 0 THEN adhesive_type_id END, CASE WHEN @sort_by_adhesive_type = 1 THEN adhesive_type_id END DESC, CASE WHEN @sort_by_cmyk = 0 THEN cmyk_id END, CASE WHEN @sort_by_cmyk = 1 THEN cmyk_id END DESC,
             CASE WHEN @sort_by_currency = 0 THEN currency_id END, CASE WHEN @sort_by_currency = 1 THEN currency_id END DESC, CASE WHEN @sort_by_price_by_area1 = 0 THEN price_by_area1 END, CASE WHEN @sort_by_price_by_area1 = 1 THEN price_by_area1 END DESC,
             CASE WHEN @sort_by_price_by_area2 = 0 THEN price_by_area2 END, CASE WHEN @sort_by_price_by_area2 = 1 THEN price_by_area2 END DESC, CASE WHEN @sort_by_price_by_area3 = 0 THEN price_by_area3 END, CASE WHEN @sort_by_price_by_area3 = 1 THEN price_by_area3 END DESC,
             CASE WHEN @sort_by_apply_date = 0 THEN apply_date END, CASE WHEN @sort_by_apply_date = 1 THEN apply_date END DESC, apply_date DESC, base_calculation_id DESC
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
    SELECT customer_id, customer_account, customer_name, customer_description, ISNULL(customer_type_id, 0) AS customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag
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
    SELECT customer_id, customer_account, customer_name, customer_description, ISNULL(customer_type_id, 0) AS customer_type_id, invoicee_type_id, payment_terms_id, payment_method_id, product_prefix, bussiness_number, minor_business_identification_number, bussiness_condition, bussiness_type, representative_name, zipcode, address1, address2, phone, fax, email, manager, position, manager_phone, deleted_flag, created_date, modified_date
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
    SELECT contactor_id, customer_id, contactor_name, position, contactor_phone, ISNULL(contact_point_type_id, 0) AS contact_point_type_id, tel, fax
    FROM dbo.customer_contactor WHERE @customer_id IS NULL OR customer_id = @customer_id ORDER BY customer_id, contactor_id;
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
CREATE PROCEDURE dbo.USP_Distribution_GetProductsByName
    @product_name nvarchar(60),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.uom_id, p.unit_decimal_point, p.standard, p.inventory_controlled, p.serial_tracked, p.deleted_flag
    FROM dbo.product p
    WHERE (p.product_name LIKE N'%' + ISNULL(@product_name, N'') + N'%' OR p.product_number LIKE N'%' + ISNULL(@product_name, N'') + N'%')
      AND (@deleted_flag = 1 OR p.deleted_flag = 0)
    ORDER BY p.product_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductsByFiltersAndSortOrder
    @page_number int,
    @page_row_count int,
    @product_number_filter nvarchar(20),
    @product_name_filter nvarchar(60),
    @product_type1_filter dbo.Codes READONLY,
    @product_type2_filter dbo.Codes READONLY,
    @product_description_filter nvarchar(1000),
    @standard_filter nvarchar(100),
    @sort_by_product_number bit,
    @sort_by_product_name bit,
    @sort_by_product_type1 bit,
    @sort_by_product_type2 bit,
    @sort_by_product_description bit,
    @sort_by_standard bit,
    @deleted_flag bit,
    @customer_filter nvarchar(100) = NULL,
    @vendor_filter nvarchar(100) = NULL,
    @location_filter nvarchar(50) = NULL,
    @sort_by_customer bit = NULL,
    @sort_by_vendor bit = NULL,
    @sort_by_location bit = NULL,
    @search_text nvarchar(50) = NULL,
    @culture nvarchar(5)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.uom_id, p.unit_decimal_point, p.standard, t1.code_name AS type1_name, t2.code_name AS type2_name,
           p.customer_id, c.customer_name, p.vendor_id, v.vendor_name,
           (SELECT MIN(l.location_name) FROM dbo.inventory i JOIN dbo.location l ON l.location_id = i.location_id WHERE i.product_id = p.product_id AND i.qty <> 0) AS location_name INTO #rows
    FROM dbo.product p LEFT JOIN dbo.code t1 ON t1.code_id = p.product_type1_id LEFT JOIN dbo.code t2 ON t2.code_id = p.product_type2_id
         LEFT JOIN dbo.customer c ON c.customer_id = p.customer_id LEFT JOIN dbo.vendor v ON v.vendor_id = p.vendor_id
    WHERE (@deleted_flag = 1 OR p.deleted_flag = 0)
      AND ISNULL(c.customer_name, N'') LIKE N'%' + ISNULL(@customer_filter, N'') + N'%' AND ISNULL(v.vendor_name, N'') LIKE N'%' + ISNULL(@vendor_filter, N'') + N'%'
      AND (ISNULL(@location_filter, N'') = N'' OR EXISTS (SELECT 1 FROM dbo.inventory i JOIN dbo.location l ON l.location_id = i.location_id
                                                       WHERE i.product_id = p.product_id AND i.qty <> 0 AND l.location_name LIKE N'%' + @location_filter + N'%'))
      AND (ISNULL(@search_text, N'') = N'' OR ISNULL(p.product_number, N'') LIKE N'%' + @search_text + N'%' OR ISNULL(p.product_name, N'') LIKE N'%' + @search_text + N'%'
           OR ISNULL(p.standard, N'') LIKE N'%' + @search_text + N'%')
      AND ISNULL(p.product_number, N'') LIKE N'%' + ISNULL(@product_number_filter, N'') + N'%' AND ISNULL(p.product_name, N'') LIKE N'%' + ISNULL(@product_name_filter, N'') + N'%'
      AND ISNULL(p.product_description, N'') LIKE N'%' + ISNULL(@product_description_filter, N'') + N'%' AND ISNULL(p.standard, N'') LIKE N'%' + ISNULL(@standard_filter, N'') + N'%'
      AND (NOT EXISTS (SELECT 1 FROM @product_type1_filter) OR p.product_type1_id IN (SELECT ID FROM @product_type1_filter))
      AND (NOT EXISTS (SELECT 1 FROM @product_type2_filter) OR p.product_type2_id IN (SELECT ID FROM @product_type2_filter));
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.uom_id, p.unit_decimal_point, p.standard,
           p.customer_id, p.customer_name, p.vendor_id, p.vendor_name
    FROM #rows p
    ORDER BY CASE WHEN @sort_by_product_number = 0 THEN p.product_number END, CASE WHEN @sort_by_product_number = 1 THEN p.product_number END DESC,
             CASE WHEN @sort_by_product_name = 0 THEN p.product_name END, CASE WHEN @sort_by_product_name = 1 THEN p.product_name END DESC,
             CASE WHEN @sort_by_product_type1 = 0 THEN p.type1_name END, CASE WHEN @sort_by_product_type1 = 1 THEN p.type1_name END DESC,
             CASE WHEN @sort_by_product_type2 = 0 THEN p.type2_name END, CASE WHEN @sort_by_product_type2 = 1 THEN p.type2_name END DESC,
             CASE WHEN @sort_by_product_description = 0 THEN p.product_description END, CASE WHEN @sort_by_product_description = 1 THEN p.product_description END DESC,
             CASE WHEN @sort_by_standard = 0 THEN p.standard END, CASE WHEN @sort_by_standard = 1 THEN p.standard END DESC,
             CASE WHEN @sort_by_customer = 0 THEN p.customer_name END, CASE WHEN @sort_by_customer = 1 THEN p.customer_name END DESC,
             CASE WHEN @sort_by_vendor = 0 THEN p.vendor_name END, CASE WHEN @sort_by_vendor = 1 THEN p.vendor_name END DESC,
             CASE WHEN @sort_by_location = 0 THEN p.location_name END, CASE WHEN @sort_by_location = 1 THEN p.location_name END DESC,
             p.product_number
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.product WHERE @deleted_flag = 1 OR deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductImage
    @product_id int,
    @product_image varbinary(max),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product SET product_image = @product_image, modified_by = @app_user_id, modified_date = GETDATE() WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_ChkProduct
    @product_id int,
    @product_name nvarchar(60),
    @standard nvarchar(50),
    @o_result bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @o_result = CASE WHEN EXISTS (SELECT 1 FROM dbo.product WHERE deleted_flag = 0 AND product_id <> ISNULL(@product_id, 0)
                                      AND product_name = @product_name AND ISNULL(standard, N'') = ISNULL(@standard, N'')) THEN 1 ELSE 0 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductByID
    @product_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.uom_id, p.unit_decimal_point, p.standard,
           p.inventory_controlled, p.serial_tracked, p.list_price, p.current_cost, ISNULL(p.currency_id, (SELECT TOP 1 a.currency_id FROM dbo.app_config a WHERE a.active = 1 ORDER BY a.app_config_id DESC)) AS currency_id,
           p.taxable, p.product_category1_id, p.product_category2_id, p.product_category3_id, p.product_category4_id, p.height, p.width, p.depth, p.weight,
           p.barcode, p.barcode_type_id, p.manufacturer_barcode, p.manufacturer_barcode_type_id, p.customer_id, p.vendor_id, p.end_product_id,
           p.serial_barcode_size_from, p.serial_barcode_size_to, p.lot_managed, p.created_date, p.modified_date, p.deleted_flag
    FROM dbo.product p WHERE p.product_id = @product_id_input;
    SELECT u.app_user_id, u.name FROM dbo.app_user u JOIN dbo.product p ON p.modified_by = u.app_user_id WHERE p.product_id = @product_id_input;
    SELECT c.customer_id, c.customer_name, c.customer_description, c.product_prefix FROM dbo.customer c JOIN dbo.product p ON p.customer_id = c.customer_id WHERE p.product_id = @product_id_input;
    SELECT f.file_attach_id, f.reference_table, f.reference_id AS product_id, f.file_attach_type_id, c.code_name, c.code_description, f.file_path, f.file_name, ISNULL(f.file_size, 0) AS file_size, f.extension
    FROM dbo.file_attach f JOIN dbo.code c ON c.code_id = f.file_attach_type_id
    WHERE f.reference_table = N'Product' AND f.reference_id = @product_id_input ORDER BY f.file_attach_id;
    SELECT TOP 1 product_product_attribute_id, product_id, sales_line_id, material1_type_id, material1_backsheet_type_id, material1_adhesive_type_id, material1_vendor_id, material1_width, material1_height, material1_number_of_colors, material1_material_width, material1_cmyk, material1_color1, material1_color2, material1_color3, material1_color4, material1_color5, material1_color6, material1_color7, material1_color8, material1_color9, material1_color10, material2_type_id, material2_backsheet_type_id, material2_adhesive_type_id, material2_vendor_id, material2_width, material2_height, material2_number_of_colors, material2_material_width, material2_cmyk, material2_color1, material2_color2, material2_color3, material2_color4, material2_color5, material2_color6, material2_color7, material2_color8, material2_color9, material2_color10, partial_adhesive_standard, coating_type_id, coating_others, paper_tube_type_id, foil_standard, number_of_foil
    FROM dbo.product_product_attribute WHERE product_id = @product_id_input AND sales_line_id IS NULL ORDER BY product_product_attribute_id DESC;
    SELECT TOP 1 product_process_attribute_id, product_id, sales_line_id, equipment_type_id, cylinder_phi, cylinder_size1, cylinder_size2, cylinder_size3, scale_down_rate, space_vertical, space_horizontal, roll_type_id, cutting_type_id, sheet_per_set, arrangement, backsheet_numbering, engraving_type_id, printing_resolution_id, dot_density_id, print_width
    FROM dbo.product_process_attribute WHERE product_id = @product_id_input AND sales_line_id IS NULL ORDER BY product_process_attribute_id DESC;
    SELECT vendor_id, vendor_name, vendor_description FROM dbo.vendor ORDER BY vendor_name;
    SELECT product_id, product_number, product_name, product_type1_id, product_type2_id, product_description, standard, uom_id, unit_decimal_point, inventory_controlled, serial_tracked, list_price, current_cost, taxable, modified_date FROM dbo.product WHERE end_product_id = @product_id_input AND deleted_flag = 0 ORDER BY product_id;
    SELECT pa.product_attribute_id, pa.extra_attribute_id, t.code_type_name, t.code_type_description, pa.product_attribute_value_id, pa.product_attribute_text_value, pa.product_attribute_numeric_value
    FROM dbo.product_attribute pa LEFT JOIN dbo.code_type t ON t.code_type_id = pa.extra_attribute_id
    WHERE pa.product_id = @product_id_input AND pa.deleted_flag = 0 ORDER BY pa.product_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertProduct
    @product_number nvarchar(20),
    @product_name nvarchar(60),
    @product_type1_id int,
    @product_type2_id int,
    @product_description nvarchar(1000),
    @uom_id int,
    @unit_decimal_point int,
    @standard nvarchar(50),
    @inventory_controlled bit,
    @serial_tracked bit,
    @taxable bit,
    @list_price decimal(18,4),
    @current_cost decimal(18,4),
    @barcode nvarchar(200),
    @barcode_type_id int,
    @manufacturer_barcode nvarchar(200),
    @manufacturer_barcode_type_id int,
    @customer_id int,
    @vendor_id int,
    @product_category1_id int,
    @product_category2_id int,
    @product_category3_id int,
    @product_category4_id int,
    @height decimal(18,4),
    @width decimal(18,4),
    @depth decimal(18,4),
    @weight decimal(18,4),
    @end_product_id int,
    @app_user_id int,
    @o_product_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product (product_number, product_name, product_type1_id, product_type2_id, product_description, uom_id, unit_decimal_point, standard, inventory_controlled, serial_tracked, taxable, list_price, current_cost, barcode, barcode_type_id, manufacturer_barcode, manufacturer_barcode_type_id, customer_id, vendor_id, product_category1_id, product_category2_id, product_category3_id, product_category4_id, height, width, depth, weight, end_product_id, currency_id, created_by, modified_by)
    VALUES (@product_number, @product_name, ISNULL(@product_type1_id, 0), @product_type2_id, @product_description, ISNULL(@uom_id, 0), @unit_decimal_point, @standard, @inventory_controlled, @serial_tracked, @taxable, @list_price, @current_cost, @barcode, @barcode_type_id, @manufacturer_barcode, @manufacturer_barcode_type_id, @customer_id, @vendor_id, @product_category1_id, @product_category2_id, @product_category3_id, @product_category4_id, @height, @width, @depth, @weight, @end_product_id, (SELECT TOP 1 a.currency_id FROM dbo.app_config a WHERE a.active = 1 ORDER BY a.app_config_id DESC), @app_user_id, @app_user_id);
    SET @o_product_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProduct
    @product_id int,
    @product_number nvarchar(20),
    @product_name nvarchar(60),
    @product_type1_id int,
    @product_type2_id int,
    @product_description nvarchar(1000),
    @uom_id int,
    @unit_decimal_point int,
    @standard nvarchar(50),
    @inventory_controlled bit,
    @serial_tracked bit,
    @taxable bit,
    @list_price decimal(18,4),
    @current_cost decimal(18,4),
    @barcode nvarchar(200),
    @barcode_type_id int,
    @manufacturer_barcode nvarchar(200),
    @manufacturer_barcode_type_id int,
    @customer_id int,
    @vendor_id int,
    @product_category1_id int,
    @product_category2_id int,
    @product_category3_id int,
    @product_category4_id int,
    @height decimal(18,4),
    @width decimal(18,4),
    @depth decimal(18,4),
    @weight decimal(18,4),
    @end_product_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product
    SET product_number = @product_number, product_name = @product_name, product_type1_id = ISNULL(@product_type1_id, 0), product_type2_id = @product_type2_id, product_description = @product_description, uom_id = ISNULL(@uom_id, 0), unit_decimal_point = @unit_decimal_point, standard = @standard, inventory_controlled = @inventory_controlled, serial_tracked = @serial_tracked, taxable = @taxable, list_price = @list_price, current_cost = @current_cost, barcode = @barcode, barcode_type_id = @barcode_type_id, manufacturer_barcode = @manufacturer_barcode, manufacturer_barcode_type_id = @manufacturer_barcode_type_id, customer_id = @customer_id, vendor_id = @vendor_id, product_category1_id = @product_category1_id, product_category2_id = @product_category2_id, product_category3_id = @product_category3_id, product_category4_id = @product_category4_id, height = @height, width = @width, depth = @depth, weight = @weight, end_product_id = @end_product_id,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteProduct
    @product_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductsBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(50),
    @product_type2_code nvarchar(100),
    @culture nvarchar(5)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.standard, p.uom_id, p.unit_decimal_point, p.inventory_controlled, p.serial_tracked, p.list_price, p.current_cost, p.taxable, p.modified_date INTO #rows
    FROM dbo.product p
    WHERE p.deleted_flag = 0
      AND (ISNULL(@product_type2_code, N'') = N'' OR p.product_type2_id IN (SELECT c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                                                                          WHERE t.code_type_name = N'ProductType2' AND c.code_name = @product_type2_code))
      AND (p.product_number LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR p.product_name LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR ISNULL(p.standard, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT product_id, product_number, product_name, product_type1_id, product_type2_id, product_description, standard, uom_id, unit_decimal_point, inventory_controlled, serial_tracked, list_price, current_cost, taxable, modified_date FROM #rows ORDER BY product_name OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.product WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertProductAttribute
    @product_id int,
    @extra_attribute_id int,
    @product_attribute_value_id int,
    @product_attribute_text_value nvarchar(450),
    @product_attribute_numeric_value nvarchar(450),
    @app_user_id int,
    @o_product_attribute_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_attribute (product_id, extra_attribute_id, product_attribute_value_id, product_attribute_text_value, product_attribute_numeric_value, created_by, modified_by)
    VALUES (@product_id, @extra_attribute_id, @product_attribute_value_id, @product_attribute_text_value, @product_attribute_numeric_value, @app_user_id, @app_user_id);
    SET @o_product_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductAttribute
    @product_attribute_id int,
    @product_id int,
    @extra_attribute_id int,
    @product_attribute_value_id int,
    @product_attribute_text_value nvarchar(450),
    @product_attribute_numeric_value nvarchar(450),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_attribute SET product_id = @product_id, extra_attribute_id = @extra_attribute_id, product_attribute_value_id = @product_attribute_value_id, product_attribute_text_value = @product_attribute_text_value, product_attribute_numeric_value = @product_attribute_numeric_value, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_attribute_id = @product_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteProductAttribute
    @product_attribute_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_attribute SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE product_attribute_id = @product_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductImage
    @product_id int,
    @o_product_image varbinary(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @o_product_image = product_image FROM dbo.product WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductImageListByProductID
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT file_attach_id, reference_id, reference_table, ISNULL(file_attach_type_id, 0) AS file_attach_type_id, file_path, file_name, ISNULL(file_size, 0) AS file_size, extension
    FROM dbo.file_attach WHERE reference_table = N'Product' AND reference_id = @product_id ORDER BY file_attach_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertProductProductAttribute
    @product_id int,
    @sales_line_id int,
    @material1_type_id int,
    @material1_backsheet_type_id int,
    @material1_adhesive_type_id int,
    @material1_vendor_id int,
    @material1_width decimal(18,4),
    @material1_height decimal(18,4),
    @material1_number_of_colors int,
    @material1_material_width decimal(18,4),
    @material1_cmyk bit,
    @material1_color1 nvarchar(50),
    @material1_color2 nvarchar(50),
    @material1_color3 nvarchar(50),
    @material1_color4 nvarchar(50),
    @material1_color5 nvarchar(50),
    @material1_color6 nvarchar(50),
    @material1_color7 nvarchar(50),
    @material1_color8 nvarchar(50),
    @material1_color9 nvarchar(50),
    @material1_color10 nvarchar(50),
    @material2_type_id int,
    @material2_backsheet_type_id int,
    @material2_adhesive_type_id int,
    @material2_vendor_id int,
    @material2_width decimal(18,4),
    @material2_height decimal(18,4),
    @material2_number_of_colors int,
    @material2_material_width decimal(18,4),
    @material2_cmyk bit,
    @material2_color1 nvarchar(50),
    @material2_color2 nvarchar(50),
    @material2_color3 nvarchar(50),
    @material2_color4 nvarchar(50),
    @material2_color5 nvarchar(50),
    @material2_color6 nvarchar(50),
    @material2_color7 nvarchar(50),
    @material2_color8 nvarchar(50),
    @material2_color9 nvarchar(50),
    @material2_color10 nvarchar(50),
    @partial_adhesive_standard nvarchar(50),
    @coating_type_id int,
    @coating_others nvarchar(50),
    @paper_tube_type_id int,
    @foil_standard nvarchar(50),
    @number_of_foil int,
    @app_user_id int,
    @o_product_product_attribute_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_product_attribute (product_id, sales_line_id, material1_type_id, material1_backsheet_type_id, material1_adhesive_type_id, material1_vendor_id, material1_width, material1_height, material1_number_of_colors, material1_material_width, material1_cmyk, material1_color1, material1_color2, material1_color3, material1_color4, material1_color5, material1_color6, material1_color7, material1_color8, material1_color9, material1_color10, material2_type_id, material2_backsheet_type_id, material2_adhesive_type_id, material2_vendor_id, material2_width, material2_height, material2_number_of_colors, material2_material_width, material2_cmyk, material2_color1, material2_color2, material2_color3, material2_color4, material2_color5, material2_color6, material2_color7, material2_color8, material2_color9, material2_color10, partial_adhesive_standard, coating_type_id, coating_others, paper_tube_type_id, foil_standard, number_of_foil, created_by, modified_by)
    VALUES (@product_id, @sales_line_id, @material1_type_id, @material1_backsheet_type_id, @material1_adhesive_type_id, @material1_vendor_id, @material1_width, @material1_height, @material1_number_of_colors, @material1_material_width, @material1_cmyk, @material1_color1, @material1_color2, @material1_color3, @material1_color4, @material1_color5, @material1_color6, @material1_color7, @material1_color8, @material1_color9, @material1_color10, @material2_type_id, @material2_backsheet_type_id, @material2_adhesive_type_id, @material2_vendor_id, @material2_width, @material2_height, @material2_number_of_colors, @material2_material_width, @material2_cmyk, @material2_color1, @material2_color2, @material2_color3, @material2_color4, @material2_color5, @material2_color6, @material2_color7, @material2_color8, @material2_color9, @material2_color10, @partial_adhesive_standard, @coating_type_id, @coating_others, @paper_tube_type_id, @foil_standard, @number_of_foil, @app_user_id, @app_user_id);
    SET @o_product_product_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductProductAttribute
    @product_product_attribute_id int,
    @product_id int,
    @sales_line_id int,
    @material1_type_id int,
    @material1_backsheet_type_id int,
    @material1_adhesive_type_id int,
    @material1_vendor_id int,
    @material1_width decimal(18,4),
    @material1_height decimal(18,4),
    @material1_number_of_colors int,
    @material1_material_width decimal(18,4),
    @material1_cmyk bit,
    @material1_color1 nvarchar(50),
    @material1_color2 nvarchar(50),
    @material1_color3 nvarchar(50),
    @material1_color4 nvarchar(50),
    @material1_color5 nvarchar(50),
    @material1_color6 nvarchar(50),
    @material1_color7 nvarchar(50),
    @material1_color8 nvarchar(50),
    @material1_color9 nvarchar(50),
    @material1_color10 nvarchar(50),
    @material2_type_id int,
    @material2_backsheet_type_id int,
    @material2_adhesive_type_id int,
    @material2_vendor_id int,
    @material2_width decimal(18,4),
    @material2_height decimal(18,4),
    @material2_number_of_colors int,
    @material2_material_width decimal(18,4),
    @material2_cmyk bit,
    @material2_color1 nvarchar(50),
    @material2_color2 nvarchar(50),
    @material2_color3 nvarchar(50),
    @material2_color4 nvarchar(50),
    @material2_color5 nvarchar(50),
    @material2_color6 nvarchar(50),
    @material2_color7 nvarchar(50),
    @material2_color8 nvarchar(50),
    @material2_color9 nvarchar(50),
    @material2_color10 nvarchar(50),
    @partial_adhesive_standard nvarchar(50),
    @coating_type_id int,
    @coating_others nvarchar(50),
    @paper_tube_type_id int,
    @foil_standard nvarchar(50),
    @number_of_foil int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_product_attribute
    SET product_id = @product_id, sales_line_id = @sales_line_id, material1_type_id = @material1_type_id, material1_backsheet_type_id = @material1_backsheet_type_id, material1_adhesive_type_id = @material1_adhesive_type_id, material1_vendor_id = @material1_vendor_id, material1_width = @material1_width, material1_height = @material1_height, material1_number_of_colors = @material1_number_of_colors, material1_material_width = @material1_material_width, material1_cmyk = @material1_cmyk, material1_color1 = @material1_color1, material1_color2 = @material1_color2, material1_color3 = @material1_color3, material1_color4 = @material1_color4, material1_color5 = @material1_color5, material1_color6 = @material1_color6, material1_color7 = @material1_color7, material1_color8 = @material1_color8, material1_color9 = @material1_color9, material1_color10 = @material1_color10, material2_type_id = @material2_type_id, material2_backsheet_type_id = @material2_backsheet_type_id, material2_adhesive_type_id = @material2_adhesive_type_id, material2_vendor_id = @material2_vendor_id, material2_width = @material2_width, material2_height = @material2_height, material2_number_of_colors = @material2_number_of_colors, material2_material_width = @material2_material_width, material2_cmyk = @material2_cmyk, material2_color1 = @material2_color1, material2_color2 = @material2_color2, material2_color3 = @material2_color3, material2_color4 = @material2_color4, material2_color5 = @material2_color5, material2_color6 = @material2_color6, material2_color7 = @material2_color7, material2_color8 = @material2_color8, material2_color9 = @material2_color9, material2_color10 = @material2_color10, partial_adhesive_standard = @partial_adhesive_standard, coating_type_id = @coating_type_id, coating_others = @coating_others, paper_tube_type_id = @paper_tube_type_id, foil_standard = @foil_standard, number_of_foil = @number_of_foil,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_product_attribute_id = @product_product_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertProductProcessAttribute
    @product_id int,
    @sales_line_id int,
    @equipment_type_id int,
    @cylinder_phi decimal(18,4),
    @cylinder_size1 decimal(18,4),
    @cylinder_size2 decimal(18,4),
    @cylinder_size3 decimal(18,4),
    @scale_down_rate decimal(18,4),
    @space_vertical decimal(18,4),
    @space_horizontal decimal(18,4),
    @roll_type_id int,
    @cutting_type_id int,
    @sheet_per_set int,
    @arrangement nvarchar(50),
    @backsheet_numbering nvarchar(50),
    @engraving_type_id int,
    @printing_resolution_id int,
    @dot_density_id int,
    @app_user_id int,
    @o_product_process_attribute_id int OUTPUT,
    @print_width decimal(18,4) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.product_process_attribute (product_id, sales_line_id, equipment_type_id, cylinder_phi, cylinder_size1, cylinder_size2, cylinder_size3, scale_down_rate, space_vertical, space_horizontal, roll_type_id, cutting_type_id, sheet_per_set, arrangement, backsheet_numbering, engraving_type_id, printing_resolution_id, dot_density_id, print_width, created_by, modified_by)
    VALUES (@product_id, @sales_line_id, @equipment_type_id, @cylinder_phi, @cylinder_size1, @cylinder_size2, @cylinder_size3, @scale_down_rate, @space_vertical, @space_horizontal, @roll_type_id, @cutting_type_id, @sheet_per_set, @arrangement, @backsheet_numbering, @engraving_type_id, @printing_resolution_id, @dot_density_id, @print_width, @app_user_id, @app_user_id);
    SET @o_product_process_attribute_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductProcessAttribute
    @product_process_attribute_id int,
    @product_id int,
    @sales_line_id int,
    @equipment_type_id int,
    @cylinder_phi decimal(18,4),
    @cylinder_size1 decimal(18,4),
    @cylinder_size2 decimal(18,4),
    @cylinder_size3 decimal(18,4),
    @scale_down_rate decimal(18,4),
    @space_vertical decimal(18,4),
    @space_horizontal decimal(18,4),
    @roll_type_id int,
    @cutting_type_id int,
    @sheet_per_set int,
    @arrangement nvarchar(50),
    @backsheet_numbering nvarchar(50),
    @engraving_type_id int,
    @printing_resolution_id int,
    @dot_density_id int,
    @app_user_id int,
    @print_width decimal(18,4) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product_process_attribute
    SET product_id = @product_id, sales_line_id = @sales_line_id, equipment_type_id = @equipment_type_id, cylinder_phi = @cylinder_phi, cylinder_size1 = @cylinder_size1, cylinder_size2 = @cylinder_size2, cylinder_size3 = @cylinder_size3, scale_down_rate = @scale_down_rate, space_vertical = @space_vertical, space_horizontal = @space_horizontal, roll_type_id = @roll_type_id, cutting_type_id = @cutting_type_id, sheet_per_set = @sheet_per_set, arrangement = @arrangement, backsheet_numbering = @backsheet_numbering, engraving_type_id = @engraving_type_id, printing_resolution_id = @printing_resolution_id, dot_density_id = @dot_density_id, print_width = @print_width,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE product_process_attribute_id = @product_process_attribute_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductForProductProductAttribute
    @product_id int,
    @product_product_attribute_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product SET product_product_attribute_id = @product_product_attribute_id, modified_by = @app_user_id, modified_date = GETDATE() WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateProductForProductProcessAttribute
    @product_id int,
    @product_process_attribute_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.product SET product_process_attribute_id = @product_process_attribute_id, modified_by = @app_user_id, modified_date = GETDATE() WHERE product_id = @product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductProductAttributeByProductID
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT product_product_attribute_id, product_id, sales_line_id, material1_type_id, material1_backsheet_type_id, material1_adhesive_type_id, material1_vendor_id, material1_width, material1_height, material1_number_of_colors, material1_material_width, material1_cmyk, material1_color1, material1_color2, material1_color3, material1_color4, material1_color5, material1_color6, material1_color7, material1_color8, material1_color9, material1_color10, material2_type_id, material2_backsheet_type_id, material2_adhesive_type_id, material2_vendor_id, material2_width, material2_height, material2_number_of_colors, material2_material_width, material2_cmyk, material2_color1, material2_color2, material2_color3, material2_color4, material2_color5, material2_color6, material2_color7, material2_color8, material2_color9, material2_color10, partial_adhesive_standard, coating_type_id, coating_others, paper_tube_type_id, foil_standard, number_of_foil
    FROM dbo.product_product_attribute WHERE product_id = @product_id AND sales_line_id IS NULL ORDER BY product_product_attribute_id;
    SELECT vendor_id, vendor_name, vendor_description FROM dbo.vendor ORDER BY vendor_name;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetProductProcessAttributeByProductID
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT product_process_attribute_id, product_id, sales_line_id, equipment_type_id, cylinder_phi, cylinder_size1, cylinder_size2, cylinder_size3, scale_down_rate, space_vertical, space_horizontal, roll_type_id, cutting_type_id, sheet_per_set, arrangement, backsheet_numbering, engraving_type_id, printing_resolution_id, dot_density_id, print_width
    FROM dbo.product_process_attribute WHERE product_id = @product_id AND sales_line_id IS NULL ORDER BY product_process_attribute_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GenerateNewProductNumberByCustomer
    @customer_id int,
    @o_sequence_number nvarchar(50) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @type nvarchar(50) = N'CustomerProduct' + CAST(@customer_id AS nvarchar(10)), @n int;
    DECLARE @prefix nvarchar(10) = (SELECT product_prefix FROM dbo.customer WHERE customer_id = @customer_id);
    IF NOT EXISTS (SELECT 1 FROM dbo.number_sequence WITH (UPDLOCK, HOLDLOCK) WHERE number_type_name = @type)
        INSERT INTO dbo.number_sequence (number_type_name, prefix, last_number) VALUES (@type, @prefix, 0);
    UPDATE dbo.number_sequence SET @n = last_number = last_number + 1 WHERE number_type_name = @type;
    SET @o_sequence_number = @prefix + N'-' + RIGHT(N'000000' + CAST(@n AS nvarchar(10)), 6);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetIntermediateProduct
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT product_id, product_number, product_name, product_type1_id, product_type2_id, product_description, standard, uom_id, unit_decimal_point, inventory_controlled, serial_tracked, list_price, current_cost, taxable, modified_date FROM dbo.product WHERE end_product_id = @product_id AND deleted_flag = 0 ORDER BY product_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetWoodPatternsBySearchText
    @search_text nvarchar(50),
    @page_number int,
    @page_row_count int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT w.wood_pattern_id, w.wood_pattern_code, w.wood_pattern_description, w.product_id, w.purchase_date, w.disposed_date, w.created_by, w.modified_by, w.created_date, w.modified_date INTO #rows
    FROM dbo.wood_pattern w LEFT JOIN dbo.product p ON p.product_id = w.product_id
    WHERE (w.wood_pattern_code LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR ISNULL(w.wood_pattern_description, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR ISNULL(p.product_name, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT wood_pattern_id, wood_pattern_code, wood_pattern_description, product_id, purchase_date, disposed_date, created_date, modified_date
    FROM #rows ORDER BY wood_pattern_code OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.wood_pattern) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.organizational_unit_id, u.deleted_flag
    FROM dbo.app_user u WHERE u.app_user_id IN (SELECT created_by FROM #rows UNION SELECT modified_by FROM #rows);
    SELECT p.product_id, p.product_number, p.product_name, p.product_type1_id, p.product_type2_id, p.product_description, p.unit_decimal_point, p.uom_id, p.inventory_controlled
    FROM dbo.product p WHERE p.product_id IN (SELECT product_id FROM #rows);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertWoodPattern
    @wood_pattern_code nvarchar(50),
    @wood_pattern_description nvarchar(200),
    @product_id int,
    @purchase_date datetime,
    @disposed_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.wood_pattern (wood_pattern_code, wood_pattern_description, product_id, purchase_date, disposed_date, created_by, modified_by)
    VALUES (@wood_pattern_code, @wood_pattern_description, @product_id, @purchase_date, @disposed_date, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateWoodPattern
    @wood_pattern_id int,
    @wood_pattern_code nvarchar(50),
    @wood_pattern_description nvarchar(200),
    @product_id int,
    @purchase_date datetime,
    @disposed_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.wood_pattern
    SET wood_pattern_code = @wood_pattern_code, wood_pattern_description = @wood_pattern_description, product_id = @product_id,
        purchase_date = @purchase_date, disposed_date = @disposed_date, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE wood_pattern_id = @wood_pattern_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteWoodPattern
    @wood_pattern_id int,
    @out_val int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @out_val = (SELECT COUNT(*) FROM dbo.sales_line_process_attribute WHERE wood_pattern_id = @wood_pattern_id);
    IF @out_val = 0 DELETE FROM dbo.wood_pattern WHERE wood_pattern_id = @wood_pattern_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_ChkWoodPatternForDuplication
    @wood_pattern_id int,
    @wood_pattern_code nvarchar(50),
    @o_result bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @o_result = CASE WHEN EXISTS (SELECT 1 FROM dbo.wood_pattern WHERE wood_pattern_code = @wood_pattern_code AND wood_pattern_id <> ISNULL(@wood_pattern_id, 0)) THEN 1 ELSE 0 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetMaterialPricesByFilter
    @page_number int,
    @page_row_count int,
    @material_type_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @currency_id int,
    @apply_date datetime,
    @visible_history bit,
    @sort_by_material_type bit,
    @sort_by_backsheet_type bit,
    @sort_by_adhesive_type bit,
    @sort_by_currency bit,
    @sort_by_price bit,
    @sort_by_default_price bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT m.* INTO #rows FROM dbo.material_price m
    WHERE (@material_type_id IS NULL OR m.material_type_id = @material_type_id)
      AND (@backsheet_type_id IS NULL OR m.backsheet_type_id = @backsheet_type_id)
      AND (@adhesive_type_id IS NULL OR m.adhesive_type_id = @adhesive_type_id)
      AND (@currency_id IS NULL OR m.currency_id = @currency_id)
      AND (@apply_date IS NULL OR m.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))
      AND (@visible_history = 1 OR m.apply_date = (SELECT MAX(x.apply_date) FROM dbo.material_price x
              WHERE ISNULL(x.material_type_id, 0) = ISNULL(m.material_type_id, 0) AND ISNULL(x.backsheet_type_id, 0) = ISNULL(m.backsheet_type_id, 0)
                AND ISNULL(x.adhesive_type_id, 0) = ISNULL(m.adhesive_type_id, 0) AND ISNULL(x.currency_id, 0) = ISNULL(m.currency_id, 0)
                AND (@apply_date IS NULL OR x.apply_date < DATEADD(day, 1, CAST(@apply_date AS date)))));
    SELECT material_price_id, ISNULL(material_type_id, 0) AS material_type_id, ISNULL(backsheet_type_id, 0) AS backsheet_type_id,
           ISNULL(adhesive_type_id, 0) AS adhesive_type_id, ISNULL(currency_id, 0) AS currency_id, price, default_price, apply_date
    FROM #rows
    ORDER BY CASE WHEN @sort_by_material_type = 0 THEN material_type_id END, CASE WHEN @sort_by_material_type = 1 THEN material_type_id END DESC,
             CASE WHEN @sort_by_backsheet_type = 0 THEN backsheet_type_id END, CASE WHEN @sort_by_backsheet_type = 1 THEN backsheet_type_id END DESC,
             CASE WHEN @sort_by_adhesive_type = 0 THEN adhesive_type_id END, CASE WHEN @sort_by_adhesive_type = 1 THEN adhesive_type_id END DESC,
             CASE WHEN @sort_by_currency = 0 THEN currency_id END, CASE WHEN @sort_by_currency = 1 THEN currency_id END DESC,
             CASE WHEN @sort_by_price = 0 THEN price END, CASE WHEN @sort_by_price = 1 THEN price END DESC,
             CASE WHEN @sort_by_default_price = 0 THEN default_price END, CASE WHEN @sort_by_default_price = 1 THEN default_price END DESC,
             apply_date DESC, material_price_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.material_price) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertMaterialPrice
    @material_type_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @currency_id int,
    @price decimal(18,4),
    @default_price decimal(18,4),
    @apply_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.material_price (material_type_id, backsheet_type_id, adhesive_type_id, currency_id, price, default_price, apply_date, created_by, modified_by)
    VALUES (@material_type_id, @backsheet_type_id, @adhesive_type_id, @currency_id, ISNULL(@price, 0), ISNULL(@default_price, 0), ISNULL(@apply_date, CAST(GETDATE() AS date)), @app_user_id, @app_user_id);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateMaterialPrice
    @material_price_id int,
    @material_type_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @currency_id int,
    @price decimal(18,4),
    @default_price decimal(18,4),
    @apply_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.material_price
    SET material_type_id = @material_type_id, backsheet_type_id = @backsheet_type_id, adhesive_type_id = @adhesive_type_id, currency_id = @currency_id,
        price = ISNULL(@price, 0), default_price = ISNULL(@default_price, 0), apply_date = ISNULL(@apply_date, apply_date), modified_by = @app_user_id, modified_date = GETDATE()
    WHERE material_price_id = @material_price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteMaterialPrice
    @material_price_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.material_price WHERE material_price_id = @material_price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPrices
    @product_name nvarchar(100),
    @vendor_name nvarchar(100),
    @customer_name nvarchar(100),
    @from_date nvarchar(30),
    @to_date nvarchar(30),
    @price_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT r.price_id, ISNULL(r.product_id, 0) AS product_id, p.product_number, p.product_name, p.uom_id, r.vendor_id, r.customer_id, r.price_type_id, r.currency_id,
           r.unit_price, r.from_date, r.to_date, r.modified_by, r.modified_date
    FROM dbo.price r
    LEFT JOIN dbo.product p ON p.product_id = r.product_id
    LEFT JOIN dbo.vendor v ON v.vendor_id = r.vendor_id
    LEFT JOIN dbo.customer c ON c.customer_id = r.customer_id
    WHERE r.price_type_id = @price_type_id
      AND ISNULL(p.product_name, N'') LIKE N'%' + ISNULL(@product_name, N'') + N'%'
      AND (ISNULL(@vendor_name, N'') = N'' OR v.vendor_name LIKE N'%' + @vendor_name + N'%')
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (TRY_CONVERT(datetime, @to_date) IS NULL OR r.from_date <= TRY_CONVERT(datetime, @to_date))
      AND (TRY_CONVERT(datetime, @from_date) IS NULL OR r.to_date >= TRY_CONVERT(datetime, @from_date))
    ORDER BY p.product_name, r.from_date DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPricesByFilter
    @page_number int,
    @page_row_count int,
    @product_name nvarchar(100),
    @customer_name nvarchar(100),
    @vendor_name nvarchar(100),
    @from_date datetime,
    @to_date datetime,
    @price_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT r.price_id, ISNULL(r.product_id, 0) AS product_id, p.product_number, p.product_name, p.uom_id, r.vendor_id, r.customer_id, r.price_type_id, r.currency_id,
           r.unit_price, r.from_date, r.to_date, r.modified_by, r.modified_date INTO #rows
    FROM dbo.price r
    LEFT JOIN dbo.product p ON p.product_id = r.product_id
    LEFT JOIN dbo.vendor v ON v.vendor_id = r.vendor_id
    LEFT JOIN dbo.customer c ON c.customer_id = r.customer_id
    WHERE r.price_type_id = @price_type_id
      AND ISNULL(p.product_name, N'') LIKE N'%' + ISNULL(@product_name, N'') + N'%'
      AND (ISNULL(@vendor_name, N'') = N'' OR v.vendor_name LIKE N'%' + @vendor_name + N'%')
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (@to_date IS NULL OR r.from_date <= @to_date) AND (@from_date IS NULL OR r.to_date >= @from_date);
    SELECT price_id, product_id, product_number, product_name, uom_id, vendor_id, customer_id, price_type_id, currency_id, unit_price, from_date, to_date, modified_by, modified_date
    FROM #rows ORDER BY product_name, from_date DESC, price_id DESC OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.price WHERE price_type_id = @price_type_id) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPrice
    @product_id int,
    @vendor_id int,
    @customer_id int,
    @price_type_id int,
    @currency_id int,
    @unit_price float,
    @from_date datetime,
    @to_date datetime,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.price (product_id, vendor_id, customer_id, price_type_id, currency_id, unit_price, from_date, to_date, created_by, modified_by)
    VALUES (@product_id, @vendor_id, @customer_id, @price_type_id, @currency_id, ISNULL(@unit_price, 0), ISNULL(@from_date, CAST(GETDATE() AS date)), ISNULL(@to_date, '99991231'), @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePrice
    @price_id int,
    @product_id int,
    @vendor_id int,
    @customer_id int,
    @price_type_id int,
    @currency_id int,
    @unit_price float,
    @from_date datetime,
    @to_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.price
    SET product_id = @product_id, vendor_id = @vendor_id, customer_id = @customer_id, price_type_id = @price_type_id, currency_id = @currency_id,
        unit_price = ISNULL(@unit_price, 0), from_date = ISNULL(@from_date, from_date), to_date = ISNULL(@to_date, '99991231'),
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE price_id = @price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeletePrice
    @price_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.price WHERE price_id = @price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_ChkPriceDuplicate
    @price_id int,
    @product_id int,
    @vendor_id int,
    @customer_id int,
    @price_type_id int,
    @currency_id int,
    @from_date datetime,
    @o_result bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @o_result = CASE WHEN EXISTS (SELECT 1 FROM dbo.price
        WHERE price_id <> ISNULL(@price_id, 0) AND ISNULL(product_id, 0) = ISNULL(@product_id, 0) AND ISNULL(vendor_id, 0) = ISNULL(@vendor_id, 0)
          AND ISNULL(customer_id, 0) = ISNULL(@customer_id, 0) AND price_type_id = @price_type_id AND currency_id = @currency_id
          AND CAST(from_date AS date) = CAST(@from_date AS date)) THEN 0 ELSE 1 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchasePrice
    @product_id int,
    @vendor_id int,
    @apply_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT r.price_id, r.product_id, r.vendor_id, r.customer_id, r.price_type_id, r.currency_id, r.unit_price, r.from_date, r.to_date
    FROM dbo.price r JOIN dbo.code t ON t.code_id = r.price_type_id AND t.code_name = N'Purchase'
    WHERE r.product_id = @product_id AND r.vendor_id = @vendor_id AND r.from_date <= @apply_date AND r.to_date >= @apply_date
    ORDER BY r.from_date, r.price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesPrice
    @product_id int,
    @customer_id int,
    @apply_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT r.price_id, r.product_id, r.vendor_id, r.customer_id, r.price_type_id, r.currency_id, r.unit_price, r.from_date, r.to_date
    FROM dbo.price r JOIN dbo.code t ON t.code_id = r.price_type_id AND t.code_name = N'Sales'
    WHERE r.product_id = @product_id AND r.customer_id = @customer_id AND r.from_date <= @apply_date AND r.to_date >= @apply_date
    ORDER BY r.from_date, r.price_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetWeeklyWorkReports
    @search_text nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT weekly_work_report_id, weekly_work_report_title, weekly_work_report_body, ISNULL(weekly_work_report_date, created_date) AS weekly_work_report_date, modified_by
    FROM dbo.weekly_work_report
    WHERE deleted_flag = 0
      AND (ISNULL(weekly_work_report_title, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR ISNULL(weekly_work_report_body, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%')
    ORDER BY weekly_work_report_date DESC, weekly_work_report_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetWeeklyWorkReportByID
    @weekly_work_report_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT weekly_work_report_id, weekly_work_report_title, weekly_work_report_body, ISNULL(weekly_work_report_date, created_date) AS weekly_work_report_date, ISNULL(modified_by, 0) AS modified_by, modified_date
    FROM dbo.weekly_work_report WHERE weekly_work_report_id = @weekly_work_report_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertWeeklyWorkReport
    @weekly_work_report_date datetime,
    @weekly_work_report_title nvarchar(100),
    @weekly_work_report_body nvarchar(1000),
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.weekly_work_report (weekly_work_report_date, weekly_work_report_title, weekly_work_report_body, created_by, modified_by)
    VALUES (ISNULL(@weekly_work_report_date, GETDATE()), @weekly_work_report_title, @weekly_work_report_body, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateWeeklyWorkReport
    @weekly_work_report_id int,
    @weekly_work_report_date datetime,
    @weekly_work_report_title nvarchar(100),
    @weekly_work_report_body nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.weekly_work_report
    SET weekly_work_report_date = ISNULL(@weekly_work_report_date, weekly_work_report_date), weekly_work_report_title = @weekly_work_report_title,
        weekly_work_report_body = @weekly_work_report_body, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE weekly_work_report_id = @weekly_work_report_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteWeeklyWorkReport
    @weekly_work_report_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.weekly_work_report SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE weekly_work_report_id = @weekly_work_report_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLots
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT l.lot_id, l.lot_number, l.lot_type_id, l.lot_description, ISNULL(l.modified_by, 0) AS modified_by, u.name
    FROM dbo.lot l LEFT JOIN dbo.app_user u ON u.app_user_id = l.modified_by
    WHERE l.lot_number LIKE N'%' + ISNULL(@lot_number, N'') + N'%'
    ORDER BY l.lot_number;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLotByID
    @lot_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT l.lot_id, l.lot_number, l.lot_type_id, l.lot_description, ISNULL(l.modified_by, 0) AS modified_by, u.name
    FROM dbo.lot l LEFT JOIN dbo.app_user u ON u.app_user_id = l.modified_by WHERE l.lot_id = @lot_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLotByNumber
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT lot_id, lot_number, lot_type_id, lot_description FROM dbo.lot WHERE lot_number = @lot_number ORDER BY lot_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertLot
    @lot_number nvarchar(50),
    @lot_type_id int,
    @lot_description nvarchar(200),
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.lot (lot_number, lot_type_id, lot_description, created_by, modified_by)
    VALUES (@lot_number, ISNULL(@lot_type_id, 0), @lot_description, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateLot
    @lot_id int,
    @lot_number nvarchar(50),
    @lot_type_id int,
    @lot_description nvarchar(200),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.lot SET lot_number = @lot_number, lot_type_id = ISNULL(@lot_type_id, 0), lot_description = @lot_description,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE lot_id = @lot_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteLot
    @lot_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.lot WHERE lot_id = @lot_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchaseOrdersByFiltersAndSortOrder
    @page_number int,
    @page_row_count int,
    @purchase_order_number nvarchar(20),
    @vendor_name nvarchar(60),
    @purchase_type dbo.Codes READONLY,
    @purchase_status dbo.Codes READONLY,
    @ordered_date_from datetime,
    @ordered_date_to datetime,
    @sort_by_purchase_order_number bit,
    @sort_by_vendor_name bit,
    @sort_by_purchase_type bit,
    @sort_by_purchase_status bit,
    @sort_by_ordered_date bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT o.*, v.vendor_name, t.code_name AS type_name, s.code_name AS status_name INTO #rows
    FROM dbo.purchase_order o JOIN dbo.vendor v ON v.vendor_id = o.vendor_id
    LEFT JOIN dbo.code t ON t.code_id = o.purchase_type_id LEFT JOIN dbo.code s ON s.code_id = o.purchase_status_id
    WHERE o.deleted_flag = 0
      AND o.purchase_order_number LIKE N'%' + ISNULL(@purchase_order_number, N'') + N'%' AND v.vendor_name LIKE N'%' + ISNULL(@vendor_name, N'') + N'%'
      AND (NOT EXISTS (SELECT 1 FROM @purchase_type) OR o.purchase_type_id IN (SELECT ID FROM @purchase_type))
      AND (NOT EXISTS (SELECT 1 FROM @purchase_status) OR o.purchase_status_id IN (SELECT ID FROM @purchase_status))
      AND (@ordered_date_from IS NULL OR o.ordered_date >= CAST(@ordered_date_from AS date))
      AND (@ordered_date_to IS NULL OR o.ordered_date < DATEADD(day, 1, CAST(@ordered_date_to AS date)));
    SELECT vendor_id, vendor_name, vendor_description FROM dbo.vendor WHERE vendor_id IN (SELECT vendor_id FROM #rows);
    SELECT purchase_order_id, purchase_order_number, vendor_id, ordered_date, purchase_type_id, purchase_status_id, payment_terms_id, payment_method_id,
           total_supply_price, total_vat, currency_id, modified_date
    FROM #rows
    ORDER BY CASE WHEN @sort_by_purchase_order_number = 0 THEN purchase_order_number END, CASE WHEN @sort_by_purchase_order_number = 1 THEN purchase_order_number END DESC,
             CASE WHEN @sort_by_vendor_name = 0 THEN vendor_name END, CASE WHEN @sort_by_vendor_name = 1 THEN vendor_name END DESC,
             CASE WHEN @sort_by_purchase_type = 0 THEN type_name END, CASE WHEN @sort_by_purchase_type = 1 THEN type_name END DESC,
             CASE WHEN @sort_by_purchase_status = 0 THEN status_name END, CASE WHEN @sort_by_purchase_status = 1 THEN status_name END DESC,
             CASE WHEN @sort_by_ordered_date = 0 THEN ordered_date END, CASE WHEN @sort_by_ordered_date = 1 THEN ordered_date END DESC,
             purchase_order_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.purchase_order WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchaseOrderByID
    @purchase_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT purchase_order_id, purchase_order_number, vendor_id, purchase_type_id, ordered_date, payment_terms_id, payment_method_id, bank_name, depositor, bank_account,
           currency_id, total_supply_price, total_vat, purchase_status_id, modified_date
    FROM dbo.purchase_order WHERE purchase_order_id = @purchase_order_id;
    SELECT l.purchase_order_line_id, l.purchase_order_id, l.product_id, p.product_name, p.product_number, p.standard, l.qty, l.back_order_qty, l.uom_id, l.unit_price,
           l.currency_id, l.supply_price, l.vat, l.purchase_status_id
    FROM dbo.purchase_order_line l JOIN dbo.product p ON p.product_id = l.product_id
    WHERE l.purchase_order_id = @purchase_order_id ORDER BY l.purchase_order_line_id;
    SELECT purchase_contact_id, purchase_order_id, contact_person_name, title, phone_number, mobile_number, fax_number, email
    FROM dbo.purchase_contact WHERE purchase_order_id = @purchase_order_id ORDER BY purchase_contact_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPurchaseOrder
    @purchase_order_number nvarchar(20),
    @vendor_id int,
    @purchase_type_id int,
    @ordered_date datetime,
    @payment_terms_id int,
    @payment_method_id int,
    @bank_name nvarchar(50),
    @depositor nvarchar(50),
    @bank_account nvarchar(50),
    @total_supply_price decimal(18,4),
    @total_vat decimal(18,4),
    @purchase_status_id int,
    @currency_id int,
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.purchase_order (purchase_order_number, vendor_id, purchase_type_id, ordered_date, payment_terms_id, payment_method_id, bank_name, depositor, bank_account,
                                    total_supply_price, total_vat, purchase_status_id, currency_id, created_by, modified_by)
    VALUES (@purchase_order_number, @vendor_id, @purchase_type_id, @ordered_date, @payment_terms_id, @payment_method_id, @bank_name, @depositor, @bank_account,
            ISNULL(@total_supply_price, 0), ISNULL(@total_vat, 0), @purchase_status_id, @currency_id, @app_user, @app_user);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePurchaseOrder
    @purchase_order_id int,
    @purchase_order_number nvarchar(20),
    @vendor_id int,
    @purchase_type_id int,
    @ordered_date datetime,
    @payment_terms_id int,
    @payment_method_id int,
    @bank_name nvarchar(50),
    @depositor nvarchar(50),
    @bank_account nvarchar(50),
    @total_supply_price decimal(18,4),
    @total_vat decimal(18,4),
    @purchase_status_id int,
    @currency_id int,
    @app_user_id int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.purchase_order
    SET purchase_order_number = @purchase_order_number, vendor_id = @vendor_id, purchase_type_id = @purchase_type_id, ordered_date = @ordered_date,
        payment_terms_id = @payment_terms_id, payment_method_id = @payment_method_id, bank_name = @bank_name, depositor = @depositor, bank_account = @bank_account,
        total_supply_price = ISNULL(@total_supply_price, 0), total_vat = ISNULL(@total_vat, 0), purchase_status_id = @purchase_status_id, currency_id = @currency_id,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE purchase_order_id = @purchase_order_id;
    SET @out_id = CASE WHEN @@ROWCOUNT > 0 THEN @purchase_order_id ELSE 0 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeletePurchaseOrder
    @purchase_order_id int,
    @out_val int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @out_val = 0;
    IF EXISTS (SELECT 1 FROM dbo.invent_trans WHERE purchase_order_id = @purchase_order_id) RETURN;
    UPDATE dbo.purchase_order SET deleted_flag = 1, modified_date = GETDATE() WHERE purchase_order_id = @purchase_order_id AND deleted_flag = 0;
    SET @out_val = @@ROWCOUNT;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPurchaseContact
    @purchase_order_id int,
    @contact_person_name nvarchar(50),
    @title nvarchar(20),
    @phone_number nvarchar(50),
    @mobile_number nvarchar(50),
    @fax_number nvarchar(50),
    @email nvarchar(50),
    @app_user_id int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.purchase_contact (purchase_order_id, contact_person_name, title, phone_number, mobile_number, fax_number, email, created_by, modified_by)
    VALUES (@purchase_order_id, @contact_person_name, @title, @phone_number, @mobile_number, @fax_number, @email, @app_user_id, @app_user_id);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePurchaseContact
    @purchase_contact_id int,
    @contact_person_name nvarchar(50),
    @title nvarchar(20),
    @phone_number nvarchar(50),
    @mobile_number nvarchar(50),
    @fax_number nvarchar(50),
    @email nvarchar(50),
    @app_user_id int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.purchase_contact
    SET contact_person_name = @contact_person_name, title = @title, phone_number = @phone_number, mobile_number = @mobile_number, fax_number = @fax_number, email = @email,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE purchase_contact_id = @purchase_contact_id;
    SET @out_id = CASE WHEN @@ROWCOUNT > 0 THEN @purchase_contact_id ELSE 0 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeletePurchaseContact
    @purchase_contact_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.purchase_contact WHERE purchase_contact_id = @purchase_contact_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPurchaseOrderLine
    @purchase_order_id int,
    @purchase_status_id int,
    @product_id int,
    @qty decimal(18,4),
    @uom_id int,
    @unit_price decimal(18,4),
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @app_user_id int,
    @out_line_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.purchase_order_line (purchase_order_id, purchase_status_id, product_id, qty, back_order_qty, uom_id, unit_price, currency_id, supply_price, vat, created_by, modified_by)
    VALUES (@purchase_order_id, @purchase_status_id, @product_id, ISNULL(@qty, 0), ISNULL(@qty, 0), @uom_id, ISNULL(@unit_price, 0), @currency_id,
            ISNULL(@supply_price, 0), ISNULL(@vat, 0), @app_user_id, @app_user_id);
    SET @out_line_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePurchaseOrderLine
    @purchase_order_line_id int,
    @purchase_status_id int,
    @product_id int,
    @qty decimal(18,4),
    @uom_id int,
    @unit_price decimal(18,4),
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @app_user_id int,
    @out_line_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.purchase_order_line
    SET purchase_status_id = @purchase_status_id, product_id = @product_id, back_order_qty = back_order_qty + ISNULL(@qty, 0) - qty, qty = ISNULL(@qty, 0),
        uom_id = @uom_id, unit_price = ISNULL(@unit_price, 0), currency_id = @currency_id, supply_price = ISNULL(@supply_price, 0), vat = ISNULL(@vat, 0),
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE purchase_order_line_id = @purchase_order_line_id;
    SET @out_line_id = CASE WHEN @@ROWCOUNT > 0 THEN @purchase_order_line_id ELSE 0 END;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeletePurchaseOrderLine
    @purchase_order_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.purchase_order_line WHERE purchase_order_line_id = @purchase_order_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesOrdersByFiltersAndSortOrder
    @page_number int,
    @page_row_count int,
    @sales_order_number_filter nvarchar(20),
    @customer_name_filter nvarchar(60),
    @sales_type_filter dbo.Codes READONLY,
    @sales_status_filter dbo.Codes READONLY,
    @ordered_date_from_filter datetime,
    @ordered_date_to_filter datetime,
    @sort_by_sales_order_number bit,
    @sort_by_customer_name bit,
    @sort_by_sales_type bit,
    @sort_by_sales_status bit,
    @sort_by_ordered_date bit,
    @culture nvarchar(5)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT o.*, c.customer_name, t.code_name AS type_name, s.code_name AS status_name INTO #rows
    FROM dbo.sales_order o JOIN dbo.customer c ON c.customer_id = o.customer_id
    LEFT JOIN dbo.code t ON t.code_id = o.sales_type_id LEFT JOIN dbo.code s ON s.code_id = o.sales_status_id
    WHERE o.deleted_flag = 0
      AND o.sales_order_number LIKE N'%' + ISNULL(@sales_order_number_filter, N'') + N'%' AND c.customer_name LIKE N'%' + ISNULL(@customer_name_filter, N'') + N'%'
      AND (NOT EXISTS (SELECT 1 FROM @sales_type_filter) OR o.sales_type_id IN (SELECT ID FROM @sales_type_filter))
      AND (NOT EXISTS (SELECT 1 FROM @sales_status_filter) OR o.sales_status_id IN (SELECT ID FROM @sales_status_filter))
      AND (@ordered_date_from_filter IS NULL OR o.ordered_date >= CAST(@ordered_date_from_filter AS date))
      AND (@ordered_date_to_filter IS NULL OR o.ordered_date < DATEADD(day, 1, CAST(@ordered_date_to_filter AS date)));
    SELECT customer_id, customer_name, customer_description FROM dbo.customer WHERE customer_id IN (SELECT customer_id FROM #rows);
    SELECT sales_order_id, sales_order_number, customer_order_number, original_order_id, customer_id, ordered_date, requested_delivery_date, sales_type_id, sales_status_id,
           cancel_reason_id, payment_terms_id, payment_method_id, taxable, total_price, total_tax, currency_id, delivery_method_id, expected_shipping_date, delivered_date, modified_date
    FROM #rows
    ORDER BY CASE WHEN @sort_by_sales_order_number = 0 THEN sales_order_number END, CASE WHEN @sort_by_sales_order_number = 1 THEN sales_order_number END DESC,
             CASE WHEN @sort_by_customer_name = 0 THEN customer_name END, CASE WHEN @sort_by_customer_name = 1 THEN customer_name END DESC,
             CASE WHEN @sort_by_sales_type = 0 THEN type_name END, CASE WHEN @sort_by_sales_type = 1 THEN type_name END DESC,
             CASE WHEN @sort_by_sales_status = 0 THEN status_name END, CASE WHEN @sort_by_sales_status = 1 THEN status_name END DESC,
             CASE WHEN @sort_by_ordered_date = 0 THEN ordered_date END, CASE WHEN @sort_by_ordered_date = 1 THEN ordered_date END DESC,
             sales_order_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.sales_order WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesOrderByID
    @sales_order_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT sales_order_id, sales_order_number, customer_order_number, original_order_id, customer_id, ordered_date, requested_delivery_date, sales_type_id, sales_status_id,
           cancel_reason_id, payment_terms_id, payment_method_id, taxable, total_price, total_tax, currency_id, delivery_method_id, expected_shipping_date, delivered_date,
           invoice_type, created_date, modified_date
    FROM dbo.sales_order WHERE sales_order_id = @sales_order_id_input;
    SELECT u.app_user_id, u.user_account, u.name FROM dbo.app_user u JOIN dbo.sales_order o ON o.modified_by = u.app_user_id WHERE o.sales_order_id = @sales_order_id_input;
    SELECT c.customer_id, c.customer_account, c.customer_name, c.customer_description, c.product_prefix
    FROM dbo.customer c JOIN dbo.sales_order o ON o.customer_id = c.customer_id WHERE o.sales_order_id = @sales_order_id_input;
    SELECT l.sales_line_id, l.sales_order_id, l.sales_status_id, l.product_id, p.product_number, p.product_name, p.standard, p.inventory_controlled, p.serial_tracked,
           l.item_type_id, l.qty, l.uom_id, l.back_order_qty, l.unit_price, l.currency_id, l.total_tax, l.total_price, l.shipping_info_id, l.invoice_status_id,
           l.expected_shipping_date
    FROM dbo.sales_line l JOIN dbo.product p ON p.product_id = l.product_id WHERE l.sales_order_id = @sales_order_id_input ORDER BY l.sales_line_id;
    SELECT sales_contact_id, sales_order_id, contact_person_name, title, phone_number, mobile_number, fax_number, email
    FROM dbo.sales_contact WHERE sales_order_id = @sales_order_id_input ORDER BY sales_contact_id;
    SELECT shipping_info_id, sales_order_id, consignee_name, postal_code, shipping_address, phone_number, shipping_instruction
    FROM dbo.shipping_info WHERE sales_order_id = @sales_order_id_input ORDER BY shipping_info_id;
    SELECT file_attach_id, reference_table, reference_id, file_attach_type_id, file_path, file_name, file_size, extension
    FROM dbo.file_attach WHERE reference_table = N'SalesOrder' AND reference_id = @sales_order_id_input ORDER BY file_attach_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteSalesOrder
    @sales_order_id int,
    @out_val int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @out_val = 0;
    IF EXISTS (SELECT 1 FROM dbo.invent_trans WHERE sales_order_id = @sales_order_id) RETURN;
    UPDATE dbo.sales_order SET deleted_flag = 1, modified_date = GETDATE() WHERE sales_order_id = @sales_order_id AND deleted_flag = 0;
    SET @out_val = @@ROWCOUNT;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteFileAttach
    @file_attach_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.file_attach WHERE file_attach_id = @file_attach_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertSalesOrder
    @sales_order_number nvarchar(50),
    @customer_order_number nvarchar(50),
    @original_order_id int,
    @customer_id int,
    @ordered_date datetime,
    @requested_delivery_date datetime,
    @sales_type_id int,
    @sales_status_id int,
    @cancel_reason_id int,
    @payment_terms_id int,
    @payment_method_id int,
    @taxable bit,
    @total_price decimal(18,4),
    @total_tax decimal(18,4),
    @currency_id int,
    @delivery_method_id int,
    @expected_shipping_date datetime,
    @app_user_id int,
    @o_sales_order_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.sales_order (sales_order_number, customer_order_number, original_order_id, customer_id, ordered_date, requested_delivery_date, sales_type_id, sales_status_id,
                                 cancel_reason_id, payment_terms_id, payment_method_id, taxable, total_price, total_tax, currency_id, delivery_method_id, expected_shipping_date,
                                 created_by, modified_by)
    VALUES (@sales_order_number, @customer_order_number, @original_order_id, @customer_id, @ordered_date, @requested_delivery_date, @sales_type_id, @sales_status_id,
            @cancel_reason_id, @payment_terms_id, @payment_method_id, @taxable, @total_price, @total_tax, @currency_id, @delivery_method_id, @expected_shipping_date,
            @app_user_id, @app_user_id);
    SET @o_sales_order_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesOrder
    @sales_order_id int,
    @sales_order_number nvarchar(50),
    @customer_order_number nvarchar(50),
    @original_order_id int,
    @customer_id int,
    @ordered_date datetime,
    @requested_delivery_date datetime,
    @sales_type_id int,
    @sales_status_id int,
    @cancel_reason_id int,
    @payment_terms_id int,
    @payment_method_id int,
    @taxable bit,
    @total_price decimal(18,4),
    @total_tax decimal(18,4),
    @currency_id int,
    @delivery_method_id int,
    @expected_shipping_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_order
    SET sales_order_number = @sales_order_number, customer_order_number = @customer_order_number, original_order_id = @original_order_id, customer_id = @customer_id,
        ordered_date = @ordered_date, requested_delivery_date = @requested_delivery_date, sales_type_id = @sales_type_id, sales_status_id = @sales_status_id,
        cancel_reason_id = @cancel_reason_id, payment_terms_id = @payment_terms_id, payment_method_id = @payment_method_id, taxable = @taxable,
        total_price = @total_price, total_tax = @total_tax, currency_id = @currency_id, delivery_method_id = @delivery_method_id,
        expected_shipping_date = @expected_shipping_date, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_order_id = @sales_order_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertSalesContact
    @sales_order_id int,
    @contact_person_name nvarchar(50),
    @title nvarchar(20),
    @phone_number nvarchar(50),
    @mobile_number nvarchar(50),
    @fax_number nvarchar(50),
    @email nvarchar(50),
    @app_user_id int,
    @o_sales_contact_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.sales_contact (sales_order_id, contact_person_name, title, phone_number, mobile_number, fax_number, email, created_by, modified_by)
    VALUES (@sales_order_id, @contact_person_name, @title, @phone_number, @mobile_number, @fax_number, @email, @app_user_id, @app_user_id);
    SET @o_sales_contact_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesContact
    @sales_contact_id int,
    @contact_person_name nvarchar(50),
    @title nvarchar(20),
    @phone_number nvarchar(50),
    @mobile_number nvarchar(50),
    @fax_number nvarchar(50),
    @email nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_contact
    SET contact_person_name = @contact_person_name, title = @title, phone_number = @phone_number, mobile_number = @mobile_number, fax_number = @fax_number, email = @email,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_contact_id = @sales_contact_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteSalesContact
    @sales_contact_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.sales_contact WHERE sales_contact_id = @sales_contact_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertShippingInfo
    @sales_order_id int,
    @consignee_name nvarchar(50),
    @postal_code nvarchar(20),
    @shipping_address nvarchar(200),
    @phone_number nvarchar(20),
    @shipping_instruction nvarchar(1000),
    @app_user_id int,
    @o_shipping_info_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.shipping_info (sales_order_id, consignee_name, postal_code, shipping_address, phone_number, shipping_instruction, created_by, modified_by)
    VALUES (@sales_order_id, @consignee_name, @postal_code, @shipping_address, @phone_number, @shipping_instruction, @app_user_id, @app_user_id);
    SET @o_shipping_info_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateShippingInfo
    @shipping_info_id int,
    @consignee_name nvarchar(50),
    @postal_code nvarchar(20),
    @shipping_address nvarchar(200),
    @phone_number nvarchar(20),
    @shipping_instruction nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.shipping_info
    SET consignee_name = @consignee_name, postal_code = @postal_code, shipping_address = @shipping_address, phone_number = @phone_number,
        shipping_instruction = @shipping_instruction, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE shipping_info_id = @shipping_info_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteShippingInfo
    @shipping_info_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_line SET shipping_info_id = NULL WHERE shipping_info_id = @shipping_info_id;
    DELETE FROM dbo.shipping_info WHERE shipping_info_id = @shipping_info_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertSalesLine
    @sales_order_id int,
    @sales_status_id int,
    @product_id int,
    @item_type_id int,
    @qty decimal(18,4),
    @uom_id int,
    @back_order_qty decimal(18,4),
    @unit_price decimal(18,4),
    @currency_id int,
    @total_tax decimal(18,4),
    @total_price decimal(18,4),
    @shipping_info_id int,
    @invoice_status_id int,
    @expected_shipping_date datetime,
    @app_user_id int,
    @o_sales_line_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.sales_line (sales_order_id, sales_status_id, product_id, item_type_id, qty, uom_id, back_order_qty, unit_price, currency_id, total_tax, total_price,
                                shipping_info_id, invoice_status_id, expected_shipping_date, created_by, modified_by)
    VALUES (@sales_order_id, @sales_status_id, @product_id, @item_type_id, @qty, @uom_id, @back_order_qty, @unit_price, @currency_id, @total_tax, @total_price,
            @shipping_info_id, @invoice_status_id, @expected_shipping_date, @app_user_id, @app_user_id);
    SET @o_sales_line_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesLine
    @sales_line_id int,
    @sales_status_id int,
    @product_id int,
    @item_type_id int,
    @qty decimal(18,4),
    @uom_id int,
    @back_order_qty decimal(18,4),
    @unit_price decimal(18,4),
    @currency_id int,
    @total_tax decimal(18,4),
    @total_price decimal(18,4),
    @invoice_status_id int,
    @expected_shipping_date datetime,
    @shipping_info_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    -- A changed quantity moves the back order by the difference; what was issued stays issued.
    UPDATE dbo.sales_line
    SET sales_status_id = @sales_status_id, product_id = @product_id, item_type_id = @item_type_id, qty = @qty, uom_id = @uom_id, back_order_qty = @back_order_qty + @qty - qty,
        unit_price = @unit_price, currency_id = @currency_id, total_tax = @total_tax, total_price = @total_price, invoice_status_id = @invoice_status_id,
        expected_shipping_date = @expected_shipping_date, shipping_info_id = @shipping_info_id, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_line_id = @sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteSalesLine
    @sales_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.sales_line_process_attribute WHERE sales_line_id = @sales_line_id;
    DELETE FROM dbo.sales_line WHERE sales_line_id = @sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesOrdersBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(50),
    @culture nvarchar(5)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT o.sales_order_id, o.sales_order_number, o.customer_order_number, o.customer_id, c.customer_name, o.ordered_date, o.sales_type_id, o.sales_status_id,
           o.total_price, o.total_tax, o.currency_id, o.expected_shipping_date, o.modified_date INTO #rows
    FROM dbo.sales_order o JOIN dbo.customer c ON c.customer_id = o.customer_id
    WHERE o.deleted_flag = 0
      AND (o.sales_order_number LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR ISNULL(o.customer_order_number, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR c.customer_name LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT * FROM #rows ORDER BY ordered_date DESC, sales_order_id DESC OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.sales_order WHERE deleted_flag = 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_CancelSalesOrder
    @sales_order_id int,
    @app_user_id int,
    @o_result int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @o_result = 1;
    IF EXISTS (SELECT 1 FROM dbo.invent_trans WHERE sales_order_id = @sales_order_id) RETURN;
    UPDATE dbo.sales_order
    SET sales_status_id = ISNULL((SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                                  WHERE t.code_type_name = N'SalesStatus' AND c.code_name = N'Cancelled'), sales_status_id),
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_order_id = @sales_order_id AND deleted_flag = 0;
    IF @@ROWCOUNT > 0 SET @o_result = 0;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesLinesBySalesOrderIDs
    @sales_order_string nvarchar(1000)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT l.sales_line_id, l.sales_order_id, o.sales_order_number, o.customer_id, l.sales_status_id, l.product_id, p.product_number, p.product_name, p.standard,
           l.item_type_id, l.qty, l.uom_id, l.back_order_qty, l.unit_price, l.currency_id, l.total_tax, l.total_price, l.invoice_status_id, l.invoice_type,
           (SELECT MAX(il.invent_trans_line_id) FROM dbo.invent_trans_line il WHERE il.sales_line_id = l.sales_line_id) AS invent_trans_line_id
    FROM dbo.sales_line l JOIN dbo.sales_order o ON o.sales_order_id = l.sales_order_id JOIN dbo.product p ON p.product_id = l.product_id
    WHERE l.sales_order_id IN (SELECT TRY_CAST(value AS int) FROM STRING_SPLIT(@sales_order_string, N','))
    ORDER BY l.sales_order_id, l.sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertInvoice
    @invoice_type_id int,
    @customer_id int,
    @currency_id int,
    @document_number nvarchar(50),
    @confirm_number nvarchar(50),
    @reason_for_modification_id int,
    @issued_date datetime,
    @total_price decimal(18,4),
    @total_tax decimal(18,4),
    @total_amount decimal(18,4),
    @app_user_id int,
    @o_invoice_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.invoice (invoice_type_id, customer_id, currency_id, document_number, confirm_number, reason_for_modification_id, issued_date,
                             total_price, total_tax, total_amount, created_by, modified_by)
    VALUES (@invoice_type_id, @customer_id, @currency_id, @document_number, @confirm_number, @reason_for_modification_id, @issued_date,
            @total_price, @total_tax, @total_amount, @app_user_id, @app_user_id);
    SET @o_invoice_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesLineForInvoice
    @invoice_id int,
    @sales_line_id int,
    @invent_trans_line_id int,
    @sales_status_id int,
    @invoice_type nvarchar(50),
    @invoice_status_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.invoice_line (invoice_id, sales_line_id, invent_trans_line_id, created_by) VALUES (@invoice_id, @sales_line_id, @invent_trans_line_id, @app_user_id);
    UPDATE dbo.sales_line SET sales_status_id = @sales_status_id, invoice_type = @invoice_type, invoice_status_id = @invoice_status_id,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_line_id = @sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesOrderForInvoice
    @sales_order_id int,
    @sales_status_id int,
    @invoice_type nvarchar(50),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_order SET sales_status_id = @sales_status_id, invoice_type = @invoice_type, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE sales_order_id = @sales_order_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInvoicesBySalesOrderIDs
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT i.invoice_id, i.invoice_type_id, i.customer_id, i.currency_id, i.document_number, i.confirm_number, i.reason_for_modification_id, i.issued_date,
           i.total_price, i.total_tax, i.total_amount, i.cancelled_flag, i.modified_date
    FROM dbo.invoice i
    WHERE i.invoice_id IN (SELECT il.invoice_id FROM dbo.invoice_line il JOIN dbo.sales_line l ON l.sales_line_id = il.sales_line_id WHERE l.sales_order_id = @sales_order_id)
    ORDER BY i.issued_date, i.invoice_id;
    SELECT il.invoice_id, il.sales_line_id, il.invent_trans_line_id
    FROM dbo.invoice_line il JOIN dbo.sales_line l ON l.sales_line_id = il.sales_line_id WHERE l.sales_order_id = @sales_order_id ORDER BY il.invoice_id, il.sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateOriginalInvoiceCancelled
    @invoice_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.invoice SET cancelled_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE invoice_id = @invoice_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesLinesByExpectedShippingDate
    @expected_shipping_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT l.sales_line_id, l.sales_order_id, o.sales_order_number, o.customer_id, c.customer_name, l.product_id, p.product_number, p.product_name, p.standard,
           l.qty, l.back_order_qty, l.uom_id, l.expected_shipping_date, s.consignee_name, s.shipping_address, s.phone_number
    FROM dbo.sales_line l JOIN dbo.sales_order o ON o.sales_order_id = l.sales_order_id JOIN dbo.customer c ON c.customer_id = o.customer_id
    JOIN dbo.product p ON p.product_id = l.product_id LEFT JOIN dbo.shipping_info s ON s.shipping_info_id = l.shipping_info_id
    WHERE o.deleted_flag = 0 AND l.back_order_qty > 0
      AND CAST(ISNULL(l.expected_shipping_date, o.expected_shipping_date) AS date) = CAST(@expected_shipping_date AS date)
    ORDER BY o.sales_order_number, l.sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetMonthlySalesResults
    @base_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT YEAR(o.ordered_date) AS sales_year, MONTH(o.ordered_date) AS sales_month, SUM(l.total_price) AS total_price
    FROM dbo.sales_order o JOIN dbo.sales_line l ON l.sales_order_id = o.sales_order_id
    WHERE o.deleted_flag = 0 AND o.ordered_date >= DATEFROMPARTS(YEAR(@base_date), 1, 1) AND o.ordered_date < DATEADD(month, 1, DATEFROMPARTS(YEAR(@base_date), MONTH(@base_date), 1))
    GROUP BY YEAR(o.ordered_date), MONTH(o.ordered_date)
    ORDER BY sales_year, sales_month;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesByCustomerType
    @base_date datetime,
    @customer_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT c.customer_id, c.customer_name, SUM(l.total_price) AS total_price
    FROM dbo.sales_order o JOIN dbo.sales_line l ON l.sales_order_id = o.sales_order_id JOIN dbo.customer c ON c.customer_id = o.customer_id
    WHERE o.deleted_flag = 0 AND c.customer_type_id = @customer_type_id
      AND o.ordered_date >= DATEFROMPARTS(YEAR(@base_date), 1, 1) AND o.ordered_date < DATEADD(month, 1, DATEFROMPARTS(YEAR(@base_date), MONTH(@base_date), 1))
    GROUP BY c.customer_id, c.customer_name
    ORDER BY total_price DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetLatestPickingList
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @picking_list_id int = (SELECT TOP 1 picking_list_id FROM dbo.picking_list WHERE sales_order_id = @sales_order_id AND deleted_flag = 0 ORDER BY picking_list_id DESC);
    SELECT picking_list_id, sales_order_id, transaction_date, status_id, modified_by, modified_date FROM dbo.picking_list WHERE picking_list_id = @picking_list_id;
    SELECT u.app_user_id, u.user_account, u.name AS Name FROM dbo.app_user u JOIN dbo.picking_list p ON p.modified_by = u.app_user_id WHERE p.picking_list_id = @picking_list_id;
    SELECT picking_list_line_id, picking_list_id, sales_line_id, requested_qty, modified_by, modified_date
    FROM dbo.picking_list_line WHERE picking_list_id = @picking_list_id ORDER BY picking_list_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPickingLists
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT u.app_user_id, u.user_account, u.name AS Name FROM dbo.app_user u
    WHERE u.app_user_id IN (SELECT modified_by FROM dbo.picking_list WHERE sales_order_id = @sales_order_id AND deleted_flag = 0);
    SELECT picking_list_id, sales_order_id, transaction_date, status_id, ISNULL(modified_by, 0) AS modified_by, modified_date
    FROM dbo.picking_list WHERE sales_order_id = @sales_order_id AND deleted_flag = 0 ORDER BY picking_list_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPickingList
    @sales_order_id int,
    @transaction_date datetime,
    @status_id int,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.picking_list (sales_order_id, transaction_date, status_id, created_by, modified_by)
    VALUES (@sales_order_id, @transaction_date, @status_id, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertPickingListLine
    @picking_list_id int,
    @sales_line_id int,
    @requested_qty float,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.picking_list_line (picking_list_id, sales_line_id, requested_qty, created_by, modified_by)
    VALUES (@picking_list_id, @sales_line_id, @requested_qty, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePickingList
    @picking_list_id int,
    @transaction_date datetime,
    @status_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.picking_list SET transaction_date = @transaction_date, status_id = @status_id, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE picking_list_id = @picking_list_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdatePickingListLine
    @picking_list_line_id int,
    @requested_qty float,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.picking_list_line SET requested_qty = @requested_qty, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE picking_list_line_id = @picking_list_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeletePickingListLine
    @picking_list_line_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.picking_list_line WHERE picking_list_line_id = @picking_list_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPickingListLines
    @picking_list_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT u.app_user_id, u.user_account, u.name AS Name FROM dbo.app_user u
    WHERE u.app_user_id IN (SELECT modified_by FROM dbo.picking_list_line WHERE picking_list_id = @picking_list_id);
    SELECT picking_list_line_id, picking_list_id, sales_line_id, requested_qty, ISNULL(modified_by, 0) AS modified_by, modified_date
    FROM dbo.picking_list_line WHERE picking_list_id = @picking_list_id ORDER BY picking_list_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoriesByFilter
    @page_number int,
    @page_row_count int,
    @product_name nvarchar(40),
    @product_number nvarchar(40),
    @product_type2_id int,
    @location_name nvarchar(100),
    @lot_number nvarchar(100),
    @standard nvarchar(100),
    @sort_by_product_name bit,
    @sort_by_product_number bit,
    @sort_by_product_type2 bit,
    @sort_by_location_name bit,
    @sort_by_lot_number bit,
    @sort_by_qty bit,
    @sort_by_standard bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT i.inventory_id, i.product_id, p.product_name, p.product_number, p.product_type2_id, t.code_name AS type2_name, p.standard, p.uom_id,
           i.lot_id, l.lot_number, i.location_id, c.location_name, i.qty INTO #rows
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id LEFT JOIN dbo.code t ON t.code_id = p.product_type2_id
    LEFT JOIN dbo.lot l ON l.lot_id = i.lot_id LEFT JOIN dbo.location c ON c.location_id = i.location_id
    WHERE i.qty <> 0
      AND p.product_name LIKE N'%' + ISNULL(@product_name, N'') + N'%' AND ISNULL(p.product_number, N'') LIKE N'%' + ISNULL(@product_number, N'') + N'%'
      AND (@product_type2_id IS NULL OR p.product_type2_id = @product_type2_id)
      AND ISNULL(c.location_name, N'') LIKE N'%' + ISNULL(@location_name, N'') + N'%' AND ISNULL(l.lot_number, N'') LIKE N'%' + ISNULL(@lot_number, N'') + N'%'
      AND ISNULL(p.standard, N'') LIKE N'%' + ISNULL(@standard, N'') + N'%';
    SELECT inventory_id, product_id, product_name, product_number, product_type2_id, standard, uom_id, lot_id, location_id, qty
    FROM #rows
    ORDER BY CASE WHEN @sort_by_product_name = 0 THEN product_name END, CASE WHEN @sort_by_product_name = 1 THEN product_name END DESC,
             CASE WHEN @sort_by_product_number = 0 THEN product_number END, CASE WHEN @sort_by_product_number = 1 THEN product_number END DESC,
             CASE WHEN @sort_by_product_type2 = 0 THEN type2_name END, CASE WHEN @sort_by_product_type2 = 1 THEN type2_name END DESC,
             CASE WHEN @sort_by_location_name = 0 THEN location_name END, CASE WHEN @sort_by_location_name = 1 THEN location_name END DESC,
             CASE WHEN @sort_by_lot_number = 0 THEN lot_number END, CASE WHEN @sort_by_lot_number = 1 THEN lot_number END DESC,
             CASE WHEN @sort_by_qty = 0 THEN qty END, CASE WHEN @sort_by_qty = 1 THEN qty END DESC,
             CASE WHEN @sort_by_standard = 0 THEN standard END, CASE WHEN @sort_by_standard = 1 THEN standard END DESC,
             product_number, inventory_id
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.inventory WHERE qty <> 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoriesByLocation
    @product_number nvarchar(40),
    @product_name nvarchar(60),
    @location_id int,
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT i.inventory_id, i.product_id, p.product_name, p.product_number, p.product_type2_id, p.standard, p.uom_id, i.lot_id, i.location_id, i.qty
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id LEFT JOIN dbo.lot l ON l.lot_id = i.lot_id
    WHERE i.location_id = @location_id AND i.qty <> 0
      AND p.product_number LIKE N'%' + ISNULL(@product_number, N'') + N'%' AND p.product_name LIKE N'%' + ISNULL(@product_name, N'') + N'%'
      AND ISNULL(l.lot_number, N'') LIKE N'%' + ISNULL(@lot_number, N'') + N'%'
    ORDER BY p.product_number, l.lot_number;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoriesBySalesOrder
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT i.inventory_id, i.product_id, ISNULL(i.lot_id, 0) AS lot_id, i.location_id, i.qty INTO #rows
    FROM dbo.inventory i
    WHERE i.qty > 0 AND i.location_id IS NOT NULL AND i.product_id IN (SELECT product_id FROM dbo.sales_line WHERE sales_order_id = @sales_order_id);
    SELECT inventory_id, product_id, lot_id, location_id, qty FROM #rows ORDER BY product_id, location_id, lot_id;
    SELECT product_id, product_number, product_name, product_description FROM dbo.product WHERE product_id IN (SELECT product_id FROM #rows);
    SELECT location_id, location_name, deleted_flag FROM dbo.location WHERE location_id IN (SELECT location_id FROM #rows);
    SELECT lot_id, lot_number FROM dbo.lot WHERE lot_id IN (SELECT lot_id FROM #rows);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoriesByProduct
    @product_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT inventory_id, product_id, ISNULL(lot_id, 0) AS lot_id, location_id, qty INTO #rows
    FROM dbo.inventory WHERE product_id = @product_id AND qty <> 0 AND location_id IS NOT NULL;
    SELECT inventory_id, product_id, lot_id, location_id, qty FROM #rows ORDER BY location_id, lot_id;
    SELECT location_id, location_name, deleted_flag FROM dbo.location WHERE location_id IN (SELECT location_id FROM #rows);
    SELECT lot_id, lot_number FROM dbo.lot WHERE lot_id IN (SELECT lot_id FROM #rows);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateInventory
    @product_id int,
    @lot_id int,
    @location_id int,
    @qty decimal(18,4),
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @output_id = NULL;
    SELECT @output_id = inventory_id FROM dbo.inventory WITH (UPDLOCK, HOLDLOCK)
    WHERE product_id = @product_id AND ISNULL(lot_id, 0) = ISNULL(@lot_id, 0) AND ISNULL(location_id, 0) = ISNULL(@location_id, 0);
    IF @output_id IS NULL
    BEGIN
        INSERT INTO dbo.inventory (product_id, lot_id, location_id, qty, created_by, modified_by) VALUES (@product_id, @lot_id, @location_id, ISNULL(@qty, 0), @app_user_id, @app_user_id);
        SET @output_id = SCOPE_IDENTITY();
    END
    ELSE
        UPDATE dbo.inventory SET qty = qty + ISNULL(@qty, 0), modified_by = @app_user_id, modified_date = GETDATE() WHERE inventory_id = @output_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoriesBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT i.inventory_id, i.product_id, i.lot_id, i.location_id, i.qty, p.product_number INTO #rows
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id LEFT JOIN dbo.lot l ON l.lot_id = i.lot_id LEFT JOIN dbo.location c ON c.location_id = i.location_id
    WHERE i.qty <> 0
      AND (p.product_number LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR p.product_name LIKE N'%' + ISNULL(@search_text, N'') + N'%'
           OR ISNULL(l.lot_number, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR ISNULL(c.location_name, N'') LIKE N'%' + ISNULL(@search_text, N'') + N'%');
    SELECT inventory_id, product_id, lot_id, location_id, qty, product_number INTO #page FROM #rows ORDER BY product_number, inventory_id OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT inventory_id, product_id, lot_id, location_id, qty FROM #page ORDER BY product_number, inventory_id;
    SELECT (SELECT COUNT(*) FROM dbo.inventory WHERE qty <> 0) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
    SELECT location_id, location_name, deleted_flag FROM dbo.location WHERE location_id IN (SELECT location_id FROM #page);
    SELECT lot_id, lot_number FROM dbo.lot WHERE lot_id IN (SELECT lot_id FROM #page);
    SELECT product_id, product_number, product_name, product_type1_id, product_type2_id, product_description, unit_decimal_point, uom_id
    FROM dbo.product WHERE product_id IN (SELECT product_id FROM #page);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventory
    @product_id int,
    @lot_id int,
    @location_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT p.product_id, p.product_name, p.product_number, i.qty
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id
    WHERE i.product_id = @product_id AND ISNULL(i.lot_id, 0) = ISNULL(@lot_id, 0) AND ISNULL(i.location_id, 0) = ISNULL(@location_id, 0);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoryiesByProductID
    @product_id int,
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT i.inventory_id, i.product_id, p.product_number, p.product_name, p.uom_id, i.lot_id, i.location_id, i.qty
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id LEFT JOIN dbo.lot l ON l.lot_id = i.lot_id
    WHERE i.product_id = @product_id AND i.qty > 0 AND i.location_id IS NOT NULL AND ISNULL(l.lot_number, N'') LIKE N'%' + ISNULL(@lot_number, N'') + N'%'
    ORDER BY l.lot_number, i.location_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoryiesByLotNumber
    @product_id int,
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT i.product_id, p.product_number, p.product_name, p.uom_id, i.lot_id, i.location_id, i.qty
    FROM dbo.inventory i JOIN dbo.product p ON p.product_id = i.product_id JOIN dbo.lot l ON l.lot_id = i.lot_id
    WHERE i.product_id = @product_id AND l.lot_number = @lot_number AND i.qty <> 0 AND i.location_id IS NOT NULL
    ORDER BY i.location_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPossibleSalesIssueReturn
    @sales_order_id int,
    @product_id int,
    @lot_number nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT x.product_id, p.product_number, p.product_name, p.uom_id, x.lot_id, x.location_from AS location_id, SUM(x.qty) AS qty
    FROM dbo.invent_trans_line x JOIN dbo.invent_trans t ON t.invent_trans_id = x.invent_trans_id JOIN dbo.product p ON p.product_id = x.product_id
    LEFT JOIN dbo.lot l ON l.lot_id = x.lot_id
    WHERE t.sales_order_id = @sales_order_id AND x.product_id = @product_id AND x.location_from IS NOT NULL
      AND ISNULL(l.lot_number, N'') LIKE N'%' + ISNULL(@lot_number, N'') + N'%'
    GROUP BY x.product_id, p.product_number, p.product_name, p.uom_id, x.lot_id, x.location_from
    HAVING SUM(x.qty) > 0
    ORDER BY x.lot_id, x.location_from;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_PostInventTrans
    @transaction_type varchar(50),
    @transaction_date datetime,
    @customer_id int = NULL,
    @sales_order_id int = NULL,
    @picking_list_id int = NULL,
    @vendor_id int = NULL,
    @purchase_order_id int = NULL,
    @production_order_id int = NULL,
    @reason_id int = NULL,
    @app_user_id int,
    @o_invent_trans_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.invent_trans (transaction_type_id, transaction_date, customer_id, vendor_id, sales_order_id, picking_list_id, purchase_order_id, production_order_id,
                                  reason_id, created_by, modified_by)
    SELECT c.code_id, ISNULL(@transaction_date, GETDATE()), @customer_id, @vendor_id, @sales_order_id, @picking_list_id, @purchase_order_id, @production_order_id,
           @reason_id, @app_user_id, @app_user_id
    FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
    WHERE t.code_type_name = N'InventTransType' AND c.code_name = @transaction_type;
    SET @o_invent_trans_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_PostInventTransLine
    @invent_trans_id int,
    @product_id int,
    @location_from_id int = NULL,
    @location_to_id int = NULL,
    @lot_id int = NULL,
    @sales_line_id int = NULL,
    @picking_list_line_id int = NULL,
    @purchase_order_line_id int = NULL,
    @qty decimal(18,4),
    @app_user_id int,
    @o_result int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @type nvarchar(50) = (SELECT c.code_name FROM dbo.invent_trans t JOIN dbo.code c ON c.code_id = t.transaction_type_id WHERE t.invent_trans_id = @invent_trans_id);
    DECLARE @controlled bit = (SELECT inventory_controlled FROM dbo.product WHERE product_id = @product_id);
    DECLARE @post TABLE (location_id int NULL, qty decimal(18,4) NOT NULL);
    IF @controlled = 1
    BEGIN
        IF @type IN (N'SalesIssue', N'InventoryIssue') INSERT INTO @post VALUES (@location_from_id, -@qty);
        ELSE IF @type = N'InventoryMovement' INSERT INTO @post VALUES (@location_from_id, -@qty), (@location_to_id, @qty);
        ELSE INSERT INTO @post VALUES (@location_to_id, @qty);
    END
    IF EXISTS (SELECT 1 FROM @post p WHERE p.qty < 0
                 AND ISNULL((SELECT TOP 1 a.sales_order_negative FROM dbo.app_config a WHERE a.active = 1 ORDER BY a.app_config_id DESC), 0) = 0
                 AND -p.qty > ISNULL((SELECT i.qty FROM dbo.inventory i WHERE i.product_id = @product_id AND ISNULL(i.lot_id, 0) = ISNULL(@lot_id, 0)
                                                                          AND ISNULL(i.location_id, 0) = ISNULL(p.location_id, 0)), 0))
    BEGIN
        SET @o_result = 1;
        RETURN;
    END
    INSERT INTO dbo.invent_trans_line (invent_trans_id, product_id, location_from, location_to, lot_id, qty, sales_line_id, picking_list_line_id, purchase_order_line_id,
                                       created_by, modified_by)
    VALUES (@invent_trans_id, @product_id, @location_from_id, @location_to_id, @lot_id, @qty, @sales_line_id, @picking_list_line_id, @purchase_order_line_id,
            @app_user_id, @app_user_id);
    MERGE dbo.inventory AS i
    USING @post AS p ON i.product_id = @product_id AND ISNULL(i.lot_id, 0) = ISNULL(@lot_id, 0) AND ISNULL(i.location_id, 0) = ISNULL(p.location_id, 0)
    WHEN MATCHED THEN UPDATE SET qty = i.qty + p.qty, modified_by = @app_user_id, modified_date = GETDATE()
    WHEN NOT MATCHED THEN INSERT (product_id, lot_id, location_id, qty, created_by, modified_by) VALUES (@product_id, @lot_id, p.location_id, p.qty, @app_user_id, @app_user_id);
    UPDATE dbo.sales_line SET back_order_qty = back_order_qty - @qty, modified_by = @app_user_id, modified_date = GETDATE() WHERE sales_line_id = @sales_line_id;
    UPDATE dbo.purchase_order_line SET back_order_qty = back_order_qty - @qty, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE purchase_order_line_id = @purchase_order_line_id;
    SET @o_result = 0;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventTransLineByInventTransID
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT x.invent_trans_id, x.invent_trans_line_id, x.product_id, p.product_name, p.product_number, p.standard, ISNULL(p.product_type2_id, 0) AS product_type2_id, p.uom_id,
           x.location_from, x.location_to, x.reason_id, x.lot_id, x.qty,
           ISNULL((SELECT SUM(i.qty) FROM dbo.inventory i WHERE i.product_id = x.product_id AND ISNULL(i.lot_id, 0) = ISNULL(x.lot_id, 0) AND i.location_id = x.location_from), 0) AS inventory_qty_from,
           ISNULL((SELECT SUM(i.qty) FROM dbo.inventory i WHERE i.product_id = x.product_id AND ISNULL(i.lot_id, 0) = ISNULL(x.lot_id, 0) AND i.location_id = x.location_to), 0) AS inventory_qty_to
    FROM dbo.invent_trans_line x JOIN dbo.product p ON p.product_id = x.product_id
    WHERE x.invent_trans_id = @invent_trans_id ORDER BY x.invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventTransByID
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.invent_trans_id, t.transaction_type_id, t.transaction_date, f.location_from, f.location_to, t.customer_id, t.vendor_id, t.reason_id, t.description,
           t.sales_order_id, t.purchase_order_id, t.modified_date
    FROM dbo.invent_trans t
    OUTER APPLY (SELECT TOP 1 x.location_from, x.location_to FROM dbo.invent_trans_line x WHERE x.invent_trans_id = t.invent_trans_id ORDER BY x.invent_trans_line_id) f
    WHERE t.invent_trans_id = @invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertInventTrans
    @transaction_type_id int,
    @transaction_date datetime,
    @customer_id int,
    @vendor_id int,
    @reason_id int,
    @description nvarchar(1000),
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.invent_trans (transaction_type_id, transaction_date, customer_id, vendor_id, reason_id, description, created_by, modified_by)
    VALUES (@transaction_type_id, ISNULL(@transaction_date, GETDATE()), @customer_id, @vendor_id, @reason_id, @description, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateInventTrans
    @invent_trans_id int,
    @transaction_type_id int,
    @transaction_date datetime,
    @customer_id int = NULL,
    @vendor_id int,
    @reason_id int = NULL,
    @description nvarchar(1000) = NULL,
    @ref_po_id int = NULL,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.invent_trans
    SET transaction_type_id = ISNULL(@transaction_type_id, transaction_type_id), transaction_date = ISNULL(@transaction_date, transaction_date),
        customer_id = ISNULL(@customer_id, customer_id), vendor_id = @vendor_id, reason_id = ISNULL(@reason_id, reason_id), description = ISNULL(@description, description),
        purchase_order_id = ISNULL(@ref_po_id, purchase_order_id), modified_by = @app_user_id, modified_date = GETDATE()
    WHERE invent_trans_id = @invent_trans_id;
    SET @output_id = @invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertInventTransLine
    @invent_trans_id int,
    @product_id int,
    @location_from int,
    @location_to int,
    @lot_id int,
    @qty decimal(18,4),
    @reason_id int,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.invent_trans_line (invent_trans_id, product_id, location_from, location_to, lot_id, qty, reason_id, created_by, modified_by)
    VALUES (@invent_trans_id, @product_id, @location_from, @location_to, @lot_id, ISNULL(@qty, 0), @reason_id, @app_user_id, @app_user_id);
    SET @output_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateInventTransLine
    @invent_trans_id int,
    @invent_trans_line_id int,
    @product_id int,
    @location_from int = NULL,
    @location_to int,
    @lot_id int,
    @qty decimal(18,4),
    @ref_po_line_id int = NULL,
    @app_user_id int,
    @output_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE l SET back_order_qty = l.back_order_qty + x.qty - ISNULL(@qty, 0), modified_by = @app_user_id, modified_date = GETDATE()
    FROM dbo.purchase_order_line l JOIN dbo.invent_trans_line x ON x.purchase_order_line_id = l.purchase_order_line_id
    WHERE x.invent_trans_line_id = @invent_trans_line_id;
    UPDATE dbo.invent_trans_line
    SET invent_trans_id = @invent_trans_id, product_id = @product_id, location_from = ISNULL(@location_from, location_from), location_to = @location_to, lot_id = @lot_id,
        qty = ISNULL(@qty, 0), purchase_order_line_id = ISNULL(@ref_po_line_id, purchase_order_line_id), modified_by = @app_user_id, modified_date = GETDATE()
    WHERE invent_trans_line_id = @invent_trans_line_id;
    SET @output_id = @invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteInventTrans
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.invent_trans_line WHERE invent_trans_id = @invent_trans_id;
    DELETE FROM dbo.invent_trans WHERE invent_trans_id = @invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteInventTransLine
    @invent_trans_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.invent_trans_line WHERE invent_trans_line_id = @invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventoryTransByFiltersAndSortOrder
    @page_number int,
    @page_row_count int,
    @transaction_type_id int,
    @customer_name nvarchar(40),
    @vendor_name nvarchar(40),
    @location_from nvarchar(40),
    @location_to nvarchar(40),
    @transaction_date_from datetime,
    @transaction_date_to datetime,
    @sort_by_transaction_type bit,
    @sort_by_customer_name bit,
    @sort_by_vendor_name bit,
    @sort_by_transaction_date bit,
    @sort_by_location_from bit,
    @sort_by_location_to bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT t.invent_trans_id, t.transaction_type_id, ty.code_name AS type_name, t.customer_id, c.customer_name, t.vendor_id, v.vendor_name, f.product_name,
           t.transaction_date, f.location_from, lf.location_name AS location_from_name, f.location_to, lt.location_name AS location_to_name,
           ISNULL(t.reason_id, f.reason_id) AS reason_id INTO #rows
    FROM dbo.invent_trans t
    OUTER APPLY (SELECT TOP 1 x.location_from, x.location_to, x.reason_id, p.product_name FROM dbo.invent_trans_line x JOIN dbo.product p ON p.product_id = x.product_id
                 WHERE x.invent_trans_id = t.invent_trans_id ORDER BY x.invent_trans_line_id) f
    LEFT JOIN dbo.code ty ON ty.code_id = t.transaction_type_id
    LEFT JOIN dbo.customer c ON c.customer_id = t.customer_id LEFT JOIN dbo.vendor v ON v.vendor_id = t.vendor_id
    LEFT JOIN dbo.location lf ON lf.location_id = f.location_from LEFT JOIN dbo.location lt ON lt.location_id = f.location_to
    WHERE (ISNULL(@transaction_type_id, 0) = 0 OR t.transaction_type_id = @transaction_type_id)
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (ISNULL(@vendor_name, N'') = N'' OR v.vendor_name LIKE N'%' + @vendor_name + N'%')
      AND (ISNULL(@location_from, N'') = N'' OR lf.location_name LIKE N'%' + @location_from + N'%')
      AND (ISNULL(@location_to, N'') = N'' OR lt.location_name LIKE N'%' + @location_to + N'%')
      AND (@transaction_date_from IS NULL OR t.transaction_date >= CAST(@transaction_date_from AS date))
      AND (@transaction_date_to IS NULL OR t.transaction_date < DATEADD(day, 1, CAST(@transaction_date_to AS date)));
    SELECT invent_trans_id, transaction_type_id, customer_id, vendor_id, product_name, transaction_date, location_from, location_to, reason_id
    FROM #rows
    ORDER BY CASE WHEN @sort_by_transaction_type = 0 THEN type_name END, CASE WHEN @sort_by_transaction_type = 1 THEN type_name END DESC,
             CASE WHEN @sort_by_customer_name = 0 THEN customer_name END, CASE WHEN @sort_by_customer_name = 1 THEN customer_name END DESC,
             CASE WHEN @sort_by_vendor_name = 0 THEN vendor_name END, CASE WHEN @sort_by_vendor_name = 1 THEN vendor_name END DESC,
             CASE WHEN @sort_by_transaction_date = 0 THEN transaction_date END, CASE WHEN @sort_by_transaction_date = 1 THEN transaction_date END DESC,
             CASE WHEN @sort_by_location_from = 0 THEN location_from_name END, CASE WHEN @sort_by_location_from = 1 THEN location_from_name END DESC,
             CASE WHEN @sort_by_location_to = 0 THEN location_to_name END, CASE WHEN @sort_by_location_to = 1 THEN location_to_name END DESC,
             transaction_date DESC, invent_trans_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.invent_trans) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventTransProductByFiltersAndSortOrder
    @page_number int,
    @page_row_count int,
    @product_id int,
    @lot_number varchar(100),
    @transaction_type_id int,
    @customer_name nvarchar(40),
    @vendor_name nvarchar(40),
    @location_from nvarchar(40),
    @location_to nvarchar(40),
    @transaction_date_from datetime = NULL,
    @transaction_date_to datetime = NULL,
    @sort_by_lot_number bit,
    @sort_by_transaction_type bit,
    @sort_by_transaction_date bit,
    @sort_by_customer_name bit,
    @sort_by_vendor_name bit,
    @sort_by_location_from bit,
    @sort_by_location_to bit,
    @sort_by_qty bit,
    @sort_by_reason bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    DECLARE @from_id int = TRY_CAST(@location_from AS int), @to_id int = TRY_CAST(@location_to AS int);
    SELECT x.product_id, p.product_name, p.product_number, p.uom_id, p.product_type2_id, x.lot_id, l.lot_number, t.transaction_type_id, ty.code_name AS type_name,
           t.customer_id, c.customer_name, t.vendor_id, v.vendor_name, t.transaction_date, x.location_from, lf.location_name AS location_from_name,
           x.location_to, lt.location_name AS location_to_name, x.qty, ISNULL(x.reason_id, t.reason_id) AS reason_id, r.code_name AS reason_name, x.invent_trans_line_id INTO #rows
    FROM dbo.invent_trans_line x JOIN dbo.invent_trans t ON t.invent_trans_id = x.invent_trans_id JOIN dbo.product p ON p.product_id = x.product_id
    LEFT JOIN dbo.lot l ON l.lot_id = x.lot_id LEFT JOIN dbo.code ty ON ty.code_id = t.transaction_type_id LEFT JOIN dbo.code r ON r.code_id = ISNULL(x.reason_id, t.reason_id)
    LEFT JOIN dbo.customer c ON c.customer_id = t.customer_id LEFT JOIN dbo.vendor v ON v.vendor_id = t.vendor_id
    LEFT JOIN dbo.location lf ON lf.location_id = x.location_from LEFT JOIN dbo.location lt ON lt.location_id = x.location_to
    WHERE x.product_id = @product_id
      AND (ISNULL(@lot_number, '') = '' OR l.lot_number LIKE N'%' + CAST(@lot_number AS nvarchar(100)) + N'%')
      AND (ISNULL(@transaction_type_id, 0) = 0 OR t.transaction_type_id = @transaction_type_id)
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (ISNULL(@vendor_name, N'') = N'' OR v.vendor_name LIKE N'%' + @vendor_name + N'%')
      AND (ISNULL(@from_id, 0) = 0 OR x.location_from = @from_id) AND (ISNULL(@to_id, 0) = 0 OR x.location_to = @to_id)
      AND (@transaction_date_from IS NULL OR t.transaction_date >= CAST(@transaction_date_from AS date))
      AND (@transaction_date_to IS NULL OR t.transaction_date < DATEADD(day, 1, CAST(@transaction_date_to AS date)));
    SELECT product_id, product_name, product_number, uom_id, product_type2_id, lot_id, transaction_type_id, customer_id, vendor_id, transaction_date,
           location_from, location_to, qty, reason_id
    FROM #rows
    ORDER BY CASE WHEN @sort_by_lot_number = 0 THEN lot_number END, CASE WHEN @sort_by_lot_number = 1 THEN lot_number END DESC,
             CASE WHEN @sort_by_transaction_type = 0 THEN type_name END, CASE WHEN @sort_by_transaction_type = 1 THEN type_name END DESC,
             CASE WHEN @sort_by_transaction_date = 0 THEN transaction_date END, CASE WHEN @sort_by_transaction_date = 1 THEN transaction_date END DESC,
             CASE WHEN @sort_by_customer_name = 0 THEN customer_name END, CASE WHEN @sort_by_customer_name = 1 THEN customer_name END DESC,
             CASE WHEN @sort_by_vendor_name = 0 THEN vendor_name END, CASE WHEN @sort_by_vendor_name = 1 THEN vendor_name END DESC,
             CASE WHEN @sort_by_location_from = 0 THEN location_from_name END, CASE WHEN @sort_by_location_from = 1 THEN location_from_name END DESC,
             CASE WHEN @sort_by_location_to = 0 THEN location_to_name END, CASE WHEN @sort_by_location_to = 1 THEN location_to_name END DESC,
             CASE WHEN @sort_by_qty = 0 THEN qty END, CASE WHEN @sort_by_qty = 1 THEN qty END DESC,
             CASE WHEN @sort_by_reason = 0 THEN reason_name END, CASE WHEN @sort_by_reason = 1 THEN reason_name END DESC,
             transaction_date DESC, invent_trans_line_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.invent_trans_line WHERE product_id = @product_id) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventTransListBySalesOrderID
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT invent_trans_id, transaction_type_id, customer_id, transaction_date, modified_by
    FROM dbo.invent_trans WHERE sales_order_id = @sales_order_id ORDER BY transaction_date, invent_trans_id;
    SELECT c.customer_id, c.customer_name, c.customer_description FROM dbo.customer c JOIN dbo.sales_order o ON o.customer_id = c.customer_id WHERE o.sales_order_id = @sales_order_id;
    SELECT u.app_user_id, u.user_account, u.name AS Name FROM dbo.app_user u
    WHERE u.app_user_id IN (SELECT modified_by FROM dbo.invent_trans WHERE sales_order_id = @sales_order_id);
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchaseReceiptByPurchaseOrderID
    @purchase_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT o.purchase_order_id, o.purchase_order_number, o.vendor_id, o.ordered_date, r.invent_trans_id, r.transaction_date
    FROM dbo.purchase_order o
    OUTER APPLY (SELECT TOP 1 t.invent_trans_id, t.transaction_date FROM dbo.invent_trans t WHERE t.purchase_order_id = o.purchase_order_id ORDER BY t.invent_trans_id DESC) r
    WHERE o.purchase_order_id = @purchase_order_id;
    SELECT l.purchase_order_line_id, l.product_id, p.product_number, p.product_name, p.inventory_controlled, l.uom_id, l.qty AS order_qty, l.unit_price, l.currency_id,
           l.supply_price, l.vat, l.supply_price + l.vat AS total_price, l.back_order_qty,
           (SELECT SUM(x.qty) FROM dbo.invent_trans_line x WHERE x.purchase_order_line_id = l.purchase_order_line_id) AS qty
    FROM dbo.purchase_order_line l JOIN dbo.product p ON p.product_id = l.product_id
    WHERE l.purchase_order_id = @purchase_order_id ORDER BY l.purchase_order_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchaseReceiptRecord
    @purchase_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.invent_trans_id, t.transaction_date, ISNULL(t.vendor_id, o.vendor_id) AS vendor_id
    FROM dbo.invent_trans t JOIN dbo.purchase_order o ON o.purchase_order_id = t.purchase_order_id
    WHERE t.purchase_order_id = @purchase_order_id ORDER BY t.transaction_date, t.invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetPurchaseReceiptLineRecord
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT x.invent_trans_line_id, x.product_id, p.product_number, p.product_name, p.uom_id, x.location_to, x.lot_id, x.qty
    FROM dbo.invent_trans_line x JOIN dbo.product p ON p.product_id = x.product_id
    WHERE x.invent_trans_id = @invent_trans_id ORDER BY x.invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetInventTransLineByLineID
    @invent_trans_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT x.invent_trans_line_id, x.invent_trans_id, x.product_id, p.product_name, p.product_number, p.uom_id, x.location_from, x.location_to, x.lot_id, x.qty
    FROM dbo.invent_trans_line x JOIN dbo.product p ON p.product_id = x.product_id
    WHERE x.invent_trans_line_id = @invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesIssueBySalesOrderID
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT sales_order_id, sales_order_number, ordered_date, customer_id FROM dbo.sales_order WHERE sales_order_id = @sales_order_id;
    SELECT l.sales_line_id, l.product_id, p.product_number, p.product_name, p.inventory_controlled, l.uom_id, l.item_type_id, l.qty AS order_qty, l.back_order_qty,
           (SELECT SUM(x.qty) FROM dbo.invent_trans_line x WHERE x.sales_line_id = l.sales_line_id) AS qty
    FROM dbo.sales_line l JOIN dbo.product p ON p.product_id = l.product_id
    WHERE l.sales_order_id = @sales_order_id ORDER BY l.sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesIssueRecord
    @sales_order_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT t.invent_trans_id, t.transaction_date, ISNULL(t.customer_id, o.customer_id) AS customer_id
    FROM dbo.invent_trans t JOIN dbo.sales_order o ON o.sales_order_id = t.sales_order_id
    WHERE t.sales_order_id = @sales_order_id ORDER BY t.transaction_date, t.invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetSalesIssueLineRecord
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT x.invent_trans_line_id, x.product_id, p.product_number, p.product_name, p.uom_id, x.lot_id, x.location_from, x.qty
    FROM dbo.invent_trans_line x JOIN dbo.product p ON p.product_id = x.product_id
    WHERE x.invent_trans_id = @invent_trans_id ORDER BY x.invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertSalesOrderToInventTrans
    @sales_order_id int,
    @invent_trans_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.invent_trans SET sales_order_id = @sales_order_id WHERE invent_trans_id = @invent_trans_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertSalesLineToInventTransLine
    @sales_line_id int,
    @invent_trans_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.invent_trans_line SET sales_line_id = @sales_line_id WHERE invent_trans_line_id = @invent_trans_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesOrderBySalesIssue
    @sales_order_id int,
    @delivered_date datetime,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_order SET delivered_date = @delivered_date, modified_by = @app_user_id, modified_date = GETDATE() WHERE sales_order_id = @sales_order_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateSalesLineBySalesIssue
    @sales_line_id int,
    @qty decimal(18,4),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.sales_line SET back_order_qty = back_order_qty - ISNULL(@qty, 0), modified_by = @app_user_id, modified_date = GETDATE() WHERE sales_line_id = @sales_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetEstimatesByFilters
    @page_number int,
    @page_row_count int,
    @estimate_id nvarchar(20),
    @customer_name nvarchar(100),
    @estimate_date_from datetime,
    @estimate_date_to datetime,
    @currency_id int,
    @estimate_statuses dbo.Codes READONLY,
    @sort_estimate_id bit,
    @sort_customer_name bit,
    @sort_estimate_date bit,
    @sort_currency bit,
    @sort_supply_price bit,
    @sort_vat bit,
    @sort_total_price bit,
    @sort_estimate_status bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT e.estimate_id, ISNULL(e.customer_id, 0) AS customer_id, c.customer_name, e.estimate_date, ISNULL(e.currency_id, 0) AS currency_id, e.supply_price, e.vat, e.total_price,
           ISNULL(e.estimate_status_id, 0) AS estimate_status_id, s.code_name AS status_name INTO #rows
    FROM dbo.estimate e LEFT JOIN dbo.customer c ON c.customer_id = e.customer_id LEFT JOIN dbo.code s ON s.code_id = e.estimate_status_id
    WHERE (ISNULL(@estimate_id, N'') = N'' OR CAST(e.estimate_id AS nvarchar(20)) LIKE N'%' + @estimate_id + N'%')
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (@estimate_date_from IS NULL OR e.estimate_date >= CAST(@estimate_date_from AS date))
      AND (@estimate_date_to IS NULL OR e.estimate_date < DATEADD(day, 1, CAST(@estimate_date_to AS date)))
      AND (@currency_id IS NULL OR e.currency_id = @currency_id)
      AND (NOT EXISTS (SELECT 1 FROM @estimate_statuses) OR e.estimate_status_id IN (SELECT ID FROM @estimate_statuses));
    SELECT estimate_id, customer_id, estimate_date, currency_id, supply_price, vat, total_price, estimate_status_id
    FROM #rows
    ORDER BY CASE WHEN @sort_estimate_id = 0 THEN estimate_id END, CASE WHEN @sort_estimate_id = 1 THEN estimate_id END DESC,
             CASE WHEN @sort_customer_name = 0 THEN customer_name END, CASE WHEN @sort_customer_name = 1 THEN customer_name END DESC,
             CASE WHEN @sort_estimate_date = 0 THEN estimate_date END, CASE WHEN @sort_estimate_date = 1 THEN estimate_date END DESC,
             CASE WHEN @sort_currency = 0 THEN currency_id END, CASE WHEN @sort_currency = 1 THEN currency_id END DESC,
             CASE WHEN @sort_supply_price = 0 THEN supply_price END, CASE WHEN @sort_supply_price = 1 THEN supply_price END DESC,
             CASE WHEN @sort_vat = 0 THEN vat END, CASE WHEN @sort_vat = 1 THEN vat END DESC,
             CASE WHEN @sort_total_price = 0 THEN total_price END, CASE WHEN @sort_total_price = 1 THEN total_price END DESC,
             CASE WHEN @sort_estimate_status = 0 THEN status_name END, CASE WHEN @sort_estimate_status = 1 THEN status_name END DESC,
             estimate_date DESC, estimate_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.estimate) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetEstimateByID
    @estimate_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT estimate_id, ISNULL(customer_id, 0) AS customer_id, contactor_id, ISNULL(payment_method_id, 0) AS payment_method_id, ISNULL(payment_terms_id, 0) AS payment_terms_id,
           estimate_date, ISNULL(currency_id, 0) AS currency_id, supply_price, vat, total_price, ISNULL(estimate_status_id, 0) AS estimate_status_id, modified_date
    FROM dbo.estimate WHERE estimate_id = @estimate_id;
    SELECT estimate_line_id, estimate_id, product_name, ISNULL(material_kind_id, 0) AS material_kind_id, ISNULL(coating_type_id, 0) AS coating_type_id, ISNULL(backsheet_type_id, 0) AS backsheet_type_id, backprocess_name, ISNULL(cmyk_id, 0) AS cmyk_id, width, height, qty, unit_price, supply_price, vat, total_price, remark
    FROM dbo.estimate_line WHERE estimate_id = @estimate_id ORDER BY estimate_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertEstimate
    @customer_id int,
    @contactor_id int,
    @payment_method_id int,
    @payment_terms_id int,
    @estimate_date datetime,
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @estimate_status_id int,
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.estimate (customer_id, contactor_id, payment_method_id, payment_terms_id, estimate_date, currency_id, supply_price, vat, total_price, estimate_status_id, created_by, modified_by)
    VALUES (@customer_id, @contactor_id, @payment_method_id, @payment_terms_id, @estimate_date, @currency_id, ISNULL(@supply_price, 0), ISNULL(@vat, 0), ISNULL(@total_price, 0), @estimate_status_id, @app_user, @app_user);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateEstimate
    @estimate_id int,
    @customer_id int,
    @contactor_id int,
    @payment_method_id int,
    @payment_terms_id int,
    @estimate_date datetime,
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @estimate_status_id int,
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.estimate
    SET customer_id = @customer_id, contactor_id = @contactor_id, payment_method_id = @payment_method_id, payment_terms_id = @payment_terms_id, estimate_date = @estimate_date, currency_id = @currency_id, supply_price = ISNULL(@supply_price, 0), vat = ISNULL(@vat, 0), total_price = ISNULL(@total_price, 0), estimate_status_id = @estimate_status_id,
        modified_by = @app_user, modified_date = GETDATE()
    WHERE estimate_id = @estimate_id;
    SET @out_id = @estimate_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteEstimate
    @estimate_id int,
    @out_val int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.estimate_line WHERE estimate_id = @estimate_id;
    DELETE FROM dbo.estimate WHERE estimate_id = @estimate_id;
    SET @out_val = @@ROWCOUNT;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertEstimateLine
    @estimate_id int,
    @product_name nvarchar(100),
    @material_kind_id int,
    @coating_type_id int,
    @backsheet_type_id int,
    @backprocess_name nvarchar(100),
    @cmyk_id int,
    @width decimal(18,4),
    @height decimal(18,4),
    @qty decimal(18,4),
    @unit_price decimal(18,4),
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @remark nvarchar(1000),
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.estimate_line (estimate_id, product_name, material_kind_id, coating_type_id, backsheet_type_id, backprocess_name, cmyk_id, width, height, qty, unit_price, supply_price, vat, total_price, remark, created_by, modified_by)
    VALUES (@estimate_id, @product_name, @material_kind_id, @coating_type_id, @backsheet_type_id, @backprocess_name, @cmyk_id, ISNULL(@width, 0), ISNULL(@height, 0), ISNULL(@qty, 0), ISNULL(@unit_price, 0), ISNULL(@supply_price, 0), ISNULL(@vat, 0), ISNULL(@total_price, 0), @remark, @app_user, @app_user);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateEstimateLine
    @estimate_line_id int,
    @estimate_id int,
    @product_name nvarchar(100),
    @material_kind_id int,
    @coating_type_id int,
    @backsheet_type_id int,
    @backprocess_name nvarchar(100),
    @cmyk_id int,
    @width decimal(18,4),
    @height decimal(18,4),
    @qty decimal(18,4),
    @unit_price decimal(18,4),
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @remark nvarchar(1000),
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.estimate_line
    SET estimate_id = @estimate_id, product_name = @product_name, material_kind_id = @material_kind_id, coating_type_id = @coating_type_id, backsheet_type_id = @backsheet_type_id, backprocess_name = @backprocess_name, cmyk_id = @cmyk_id, width = ISNULL(@width, 0), height = ISNULL(@height, 0), qty = ISNULL(@qty, 0), unit_price = ISNULL(@unit_price, 0), supply_price = ISNULL(@supply_price, 0), vat = ISNULL(@vat, 0), total_price = ISNULL(@total_price, 0), remark = @remark,
        modified_by = @app_user, modified_date = GETDATE()
    WHERE estimate_line_id = @estimate_line_id;
    SET @out_id = @estimate_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteEstimateLine
    @estimate_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.estimate_line WHERE estimate_line_id = @estimate_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetMaterialPriceForEstimate
    @material_type_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @estimate_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    -- An estimate line names its material by a MaterialKind code; prices are kept by the MaterialType code of the same name.
    SELECT TOP 1 p.price, p.default_price FROM dbo.material_price p
    JOIN dbo.code t ON t.code_id = p.material_type_id JOIN dbo.code k ON k.code_name = t.code_name AND k.code_id = @material_type_id
    WHERE ISNULL(p.backsheet_type_id, 0) = ISNULL(@backsheet_type_id, 0)
      AND ISNULL(p.adhesive_type_id, 0) = ISNULL(@adhesive_type_id, 0) AND p.apply_date < DATEADD(day, 1, CAST(ISNULL(@estimate_date, GETDATE()) AS date))
    ORDER BY p.apply_date DESC, p.material_price_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetQuotationsByFilters
    @page_number int,
    @page_row_count int,
    @quotation_id nvarchar(20),
    @customer_name nvarchar(100),
    @quotation_date_from datetime,
    @quotation_date_to datetime,
    @quotation_statuses dbo.Codes READONLY,
    @sort_quotation_id bit,
    @sort_customer_name bit,
    @sort_quotation_date bit,
    @sort_currency bit,
    @sort_supply_price bit,
    @sort_vat bit,
    @sort_total_price bit,
    @sort_quotation_status bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT e.quotation_id, ISNULL(e.customer_id, 0) AS customer_id, c.customer_name, e.quotation_date, ISNULL(e.currency_id, 0) AS currency_id, e.supply_price, e.vat, e.total_price,
           ISNULL(e.quotation_status_id, 0) AS quotation_status_id, s.code_name AS status_name INTO #rows
    FROM dbo.quotation e LEFT JOIN dbo.customer c ON c.customer_id = e.customer_id LEFT JOIN dbo.code s ON s.code_id = e.quotation_status_id
    WHERE (ISNULL(@quotation_id, N'') = N'' OR CAST(e.quotation_id AS nvarchar(20)) LIKE N'%' + @quotation_id + N'%')
      AND (ISNULL(@customer_name, N'') = N'' OR c.customer_name LIKE N'%' + @customer_name + N'%')
      AND (@quotation_date_from IS NULL OR e.quotation_date >= CAST(@quotation_date_from AS date))
      AND (@quotation_date_to IS NULL OR e.quotation_date < DATEADD(day, 1, CAST(@quotation_date_to AS date)))
      AND (NOT EXISTS (SELECT 1 FROM @quotation_statuses) OR e.quotation_status_id IN (SELECT ID FROM @quotation_statuses));
    SELECT quotation_id, customer_id, quotation_date, currency_id, supply_price, vat, total_price, quotation_status_id
    FROM #rows
    ORDER BY CASE WHEN @sort_quotation_id = 0 THEN quotation_id END, CASE WHEN @sort_quotation_id = 1 THEN quotation_id END DESC,
             CASE WHEN @sort_customer_name = 0 THEN customer_name END, CASE WHEN @sort_customer_name = 1 THEN customer_name END DESC,
             CASE WHEN @sort_quotation_date = 0 THEN quotation_date END, CASE WHEN @sort_quotation_date = 1 THEN quotation_date END DESC,
             CASE WHEN @sort_currency = 0 THEN currency_id END, CASE WHEN @sort_currency = 1 THEN currency_id END DESC,
             CASE WHEN @sort_supply_price = 0 THEN supply_price END, CASE WHEN @sort_supply_price = 1 THEN supply_price END DESC,
             CASE WHEN @sort_vat = 0 THEN vat END, CASE WHEN @sort_vat = 1 THEN vat END DESC,
             CASE WHEN @sort_total_price = 0 THEN total_price END, CASE WHEN @sort_total_price = 1 THEN total_price END DESC,
             CASE WHEN @sort_quotation_status = 0 THEN status_name END, CASE WHEN @sort_quotation_status = 1 THEN status_name END DESC,
             quotation_date DESC, quotation_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT (SELECT COUNT(*) FROM dbo.quotation) AS total_row_count, (SELECT COUNT(*) FROM #rows) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetQuotationByID
    @quotation_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT quotation_id, ISNULL(customer_id, 0) AS customer_id, contactor_id, contactor_name, ISNULL(expiry_date, quotation_date) AS expiry_date, remark, ISNULL(payment_method_id, 0) AS payment_method_id, ISNULL(payment_terms_id, 0) AS payment_terms_id,
           quotation_date, ISNULL(currency_id, 0) AS currency_id, supply_price, vat, total_price, ISNULL(quotation_status_id, 0) AS quotation_status_id, modified_date
    FROM dbo.quotation WHERE quotation_id = @quotation_id;
    SELECT quotation_line_id, quotation_id, product_name, ISNULL(material_type_id, 0) AS material_type_id, ISNULL(coating_type_id, 0) AS coating_type_id, ISNULL(backsheet_type_id, 0) AS backsheet_type_id, backprocess_name, ISNULL(cmyk_id, 0) AS cmyk_id, width, height, qty, unit_price, supply_price, vat, total_price, remark
    FROM dbo.quotation_line WHERE quotation_id = @quotation_id ORDER BY quotation_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertQuotation
    @customer_id int,
    @contactor_name nvarchar(50),
    @payment_method_id int,
    @payment_terms_id int,
    @quotation_date datetime,
    @expiry_date datetime,
    @remark nvarchar(1000),
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @quotation_status_id int,
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.quotation (customer_id, contactor_name, payment_method_id, payment_terms_id, quotation_date, expiry_date, remark, currency_id, supply_price, vat, total_price, quotation_status_id, created_by, modified_by)
    VALUES (@customer_id, @contactor_name, @payment_method_id, @payment_terms_id, @quotation_date, @expiry_date, @remark, @currency_id, ISNULL(@supply_price, 0), ISNULL(@vat, 0), ISNULL(@total_price, 0), @quotation_status_id, @app_user, @app_user);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateQuotation
    @quotation_id int,
    @customer_id int,
    @contactor_name nvarchar(50),
    @payment_method_id int,
    @payment_terms_id int,
    @quotation_date datetime,
    @expiry_date datetime,
    @remark nvarchar(1000),
    @currency_id int,
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @quotation_status_id int,
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.quotation
    SET customer_id = @customer_id, contactor_name = @contactor_name, payment_method_id = @payment_method_id, payment_terms_id = @payment_terms_id, quotation_date = @quotation_date, expiry_date = @expiry_date, remark = @remark, currency_id = @currency_id, supply_price = ISNULL(@supply_price, 0), vat = ISNULL(@vat, 0), total_price = ISNULL(@total_price, 0), quotation_status_id = @quotation_status_id,
        modified_by = @app_user, modified_date = GETDATE()
    WHERE quotation_id = @quotation_id;
    SET @out_id = @quotation_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteQuotation
    @quotation_id int,
    @out_val int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.quotation_line WHERE quotation_id = @quotation_id;
    DELETE FROM dbo.quotation WHERE quotation_id = @quotation_id;
    SET @out_val = @@ROWCOUNT;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertQuotationLine
    @quotation_id int,
    @product_name nvarchar(100),
    @material_type_id int,
    @coating_type_id int,
    @backsheet_type_id int,
    @backprocess_name nvarchar(100),
    @cmyk_id int,
    @width decimal(18,4),
    @height decimal(18,4),
    @qty decimal(18,4),
    @unit_price decimal(18,4),
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @remark nvarchar(1000),
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.quotation_line (quotation_id, product_name, material_type_id, coating_type_id, backsheet_type_id, backprocess_name, cmyk_id, width, height, qty, unit_price, supply_price, vat, total_price, remark, created_by, modified_by)
    VALUES (@quotation_id, @product_name, @material_type_id, @coating_type_id, @backsheet_type_id, @backprocess_name, @cmyk_id, ISNULL(@width, 0), ISNULL(@height, 0), ISNULL(@qty, 0), ISNULL(@unit_price, 0), ISNULL(@supply_price, 0), ISNULL(@vat, 0), ISNULL(@total_price, 0), @remark, @app_user, @app_user);
    SET @out_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Distribution_UpdateQuotationLine
    @quotation_line_id int,
    @quotation_id int,
    @product_name nvarchar(100),
    @material_type_id int,
    @coating_type_id int,
    @backsheet_type_id int,
    @backprocess_name nvarchar(100),
    @cmyk_id int,
    @width decimal(18,4),
    @height decimal(18,4),
    @qty decimal(18,4),
    @unit_price decimal(18,4),
    @supply_price decimal(18,4),
    @vat decimal(18,4),
    @total_price decimal(18,4),
    @remark nvarchar(1000),
    @app_user int,
    @out_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.quotation_line
    SET quotation_id = @quotation_id, product_name = @product_name, material_type_id = @material_type_id, coating_type_id = @coating_type_id, backsheet_type_id = @backsheet_type_id, backprocess_name = @backprocess_name, cmyk_id = @cmyk_id, width = ISNULL(@width, 0), height = ISNULL(@height, 0), qty = ISNULL(@qty, 0), unit_price = ISNULL(@unit_price, 0), supply_price = ISNULL(@supply_price, 0), vat = ISNULL(@vat, 0), total_price = ISNULL(@total_price, 0), remark = @remark,
        modified_by = @app_user, modified_date = GETDATE()
    WHERE quotation_line_id = @quotation_line_id;
    SET @out_id = @quotation_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_DeleteQuotationLine
    @quotation_line_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.quotation_line WHERE quotation_line_id = @quotation_line_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetMaterialPriceForQuotation
    @material_type_id int,
    @backsheet_type_id int,
    @adhesive_type_id int,
    @quotation_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP 1 price, default_price FROM dbo.material_price
    WHERE ISNULL(material_type_id, 0) = ISNULL(@material_type_id, 0) AND ISNULL(backsheet_type_id, 0) = ISNULL(@backsheet_type_id, 0)
      AND ISNULL(adhesive_type_id, 0) = ISNULL(@adhesive_type_id, 0) AND apply_date <= ISNULL(@quotation_date, GETDATE())
    ORDER BY apply_date DESC, material_price_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_GetQuotationRecords
    @material_type_id int,
    @customer_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT ISNULL(l.material_type_id, 0) AS material_type_id, ISNULL(l.backsheet_type_id, 0) AS backsheet_type_id, ISNULL(l.coating_type_id, 0) AS coating_type_id,
           l.backprocess_name, ISNULL(l.cmyk_id, 0) AS cmyk_id, l.width, l.height, l.qty, l.unit_price, l.supply_price, l.vat, l.total_price, q.quotation_date
    FROM dbo.quotation_line l JOIN dbo.quotation q ON q.quotation_id = l.quotation_id
    WHERE q.customer_id = @customer_id AND l.material_type_id = @material_type_id
    ORDER BY q.quotation_date DESC, l.quotation_line_id DESC;
END
GO
