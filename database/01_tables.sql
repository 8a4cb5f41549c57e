CREATE TABLE dbo.organizational_unit (
    organizational_unit_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    organizational_unit_name nvarchar(50) NOT NULL,
    organizational_unit_description nvarchar(1000) NULL,
    organization_type_id int NOT NULL DEFAULT 1,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.app_user (
    app_user_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    user_account nvarchar(50) NOT NULL UNIQUE,
    password nvarchar(50) NOT NULL,
    salt nvarchar(50) NOT NULL,
    name nvarchar(100) NOT NULL,
    email nvarchar(100) NULL,
    employee_number nvarchar(50) NULL,
    organizational_unit_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.role (
    role_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    role_name nvarchar(50) NOT NULL,
    role_description nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.privilege (
    privilege_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    privilege_name nvarchar(50) NOT NULL,
    view_name nvarchar(200) NULL,
    privilege_description nvarchar(1000) NULL,
    is_used_for_field_also bit NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.user_to_role (
    app_user_id int NOT NULL,
    role_id int NOT NULL,
    PRIMARY KEY (app_user_id, role_id)
);
GO
CREATE TABLE dbo.role_to_privilege (
    role_id int NOT NULL,
    privilege_id int NOT NULL,
    PRIMARY KEY (role_id, privilege_id)
);
GO
CREATE TABLE dbo.code_type (
    code_type_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    code_type_name nvarchar(50) NOT NULL UNIQUE,
    code_type_description nvarchar(1000) NULL,
    is_primary bit NOT NULL DEFAULT 1,
    is_editable bit NOT NULL DEFAULT 1,
    parent_code_type_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.code (
    code_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    code_name nvarchar(50) NOT NULL,
    code_description nvarchar(1000) NULL,
    code_type_id int NOT NULL,
    code_sub_type_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.code_translation (
    code_translation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    code_id int NOT NULL,
    culture_id int NOT NULL,
    code_translation nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.menu (
    menu_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    menu_level_id int NOT NULL,
    menu_title nvarchar(50) NOT NULL,
    menu_description nvarchar(1000) NULL,
    privilege_id int NULL,
    parent_menu_id int NULL,
    display_order int NOT NULL DEFAULT 0,
    icon_path nvarchar(200) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.menu_translation (
    menu_translation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    menu_id int NOT NULL,
    culture_id int NOT NULL,
    menu_translation nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.notice (
    notice_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    notice_title nvarchar(200) NOT NULL,
    notice_body nvarchar(max) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.dashboard (
    dashboard_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    dashboard_name nvarchar(50) NOT NULL,
    view_name nvarchar(200) NOT NULL,
    sort_order int NOT NULL DEFAULT 0,
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.my_dashboard (
    app_user_id int NOT NULL,
    dashboard_id int NOT NULL,
    sort_order int NOT NULL DEFAULT 0,
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY (app_user_id, dashboard_id)
);
GO
CREATE TABLE dbo.currency (
    currency_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    currency_code nvarchar(10) NOT NULL,
    currency_name nvarchar(50) NOT NULL,
    currency_symbol nvarchar(10) NULL,
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.location (
    location_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    location_name nvarchar(50) NOT NULL,
    location_description nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.app_config (
    app_config_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    currency_id int NULL,
    sales_picking_list bit NOT NULL DEFAULT 0,
    one_step_production_order bit NOT NULL DEFAULT 0,
    auto_invent_trans_production bit NOT NULL DEFAULT 0,
    production_negative bit NOT NULL DEFAULT 0,
    sales_order_negative bit NOT NULL DEFAULT 0,
    purchase_order_negative bit NOT NULL DEFAULT 0,
    customer_order_folder nvarchar(100) NULL,
    product_image_folder nvarchar(100) NULL,
    print_image_folder nvarchar(100) NULL,
    sales_issue_report_folder nvarchar(100) NULL,
    vision_image_folder nvarchar(100) NULL,
    production_order_folder nvarchar(100) NULL,
    default_location_production int NULL,
    default_location_receipt int NULL,
    is_dev_environement bit NOT NULL DEFAULT 0,
    link_id nvarchar(50) NULL,
    secret_key nvarchar(100) NULL,
    user_id nvarchar(50) NULL,
    test_email nvarchar(50) NULL,
    corporate_registration_number nvarchar(50) NULL,
    minor_business_identification_number nvarchar(50) NULL,
    corporate_name nvarchar(50) NULL,
    representative_name nvarchar(50) NULL,
    address nvarchar(200) NULL,
    type_of_business nvarchar(50) NULL,
    business_condition nvarchar(50) NULL,
    contact_name nvarchar(50) NULL,
    contact_email nvarchar(50) NULL,
    contact_phone_number nvarchar(20) NULL,
    contact_mobile_number nvarchar(20) NULL,
    environment_id int NULL,
    active bit NOT NULL DEFAULT 1,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.file_attach (
    file_attach_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    reference_id int NOT NULL,
    reference_table nvarchar(50) NOT NULL,
    file_attach_type_id int NULL,
    file_path nvarchar(500) NULL,
    file_name nvarchar(200) NULL,
    extension nvarchar(20) NULL,
    file_size decimal(18,0) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.notics (
    notics_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    notics_date datetime NULL,
    notics_title nvarchar(100) NULL,
    notics_body nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.quotation_option (
    quotation_option_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    quotation_option_kind_id int NOT NULL,
    currency_id int NOT NULL,
    price decimal(18,4) NOT NULL DEFAULT 0,
    apply_date datetime NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.laminating_price (
    laminating_price_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    currency_id int NOT NULL,
    base_price decimal(18,4) NOT NULL DEFAULT 0,
    material_price decimal(18,4) NOT NULL DEFAULT 0,
    apply_date datetime NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.base_calculation (
    base_calculation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    material_kind_id int NOT NULL,
    backsheet_type_id int NULL,
    adhesive_type_id int NULL,
    cmyk_id int NOT NULL,
    currency_id int NOT NULL,
    price_by_area1 decimal(18,4) NOT NULL DEFAULT 0,
    price_by_area2 decimal(18,4) NOT NULL DEFAULT 0,
    price_by_area3 decimal(18,4) NOT NULL DEFAULT 0,
    apply_date datetime NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.number_sequence (
    number_type_name nvarchar(50) NOT NULL PRIMARY KEY,
    prefix nvarchar(10) NOT NULL,
    last_number int NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.customer (
    customer_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    customer_account nvarchar(20) NULL,
    customer_name nvarchar(100) NOT NULL,
    customer_description nvarchar(200) NULL,
    customer_type_id int NULL,
    invoicee_type_id int NULL,
    payment_terms_id int NULL,
    payment_method_id int NULL,
    product_prefix nvarchar(10) NULL,
    bussiness_number nvarchar(20) NULL,
    minor_business_identification_number nvarchar(50) NULL,
    bussiness_condition nvarchar(50) NULL,
    bussiness_type nvarchar(50) NULL,
    representative_name nvarchar(50) NULL,
    zipcode nvarchar(10) NULL,
    address1 nvarchar(100) NULL,
    address2 nvarchar(100) NULL,
    phone nvarchar(40) NULL,
    fax nvarchar(40) NULL,
    email nvarchar(100) NULL,
    manager nvarchar(40) NULL,
    position nvarchar(40) NULL,
    manager_phone nvarchar(100) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.customer_contactor (
    contactor_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    customer_id int NOT NULL,
    contactor_name nvarchar(30) NULL,
    position nvarchar(30) NULL,
    contactor_phone nvarchar(50) NULL,
    contact_point_type_id int NULL,
    tel nvarchar(50) NULL,
    fax nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.extra_attribute (
    extra_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    extra_attribute_name nvarchar(50) NOT NULL,
    extra_attribute_description nvarchar(1000) NULL,
    extra_attribute_group_id int NULL,
    extra_attribute_value_type_id int NOT NULL,
    number_of_lines int NULL,
    decimal_position int NULL,
    unit_text nvarchar(50) NULL,
    checkbox_default_value bit NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.extra_attribute_translation (
    extra_attribute_translation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    extra_attribute_id int NOT NULL,
    culture_id int NOT NULL,
    extra_attribute_translation nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.extra_attribute_value (
    extra_attribute_value_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    extra_attribute_id int NOT NULL,
    extra_attribute_value_name nvarchar(50) NOT NULL,
    extra_attribute_value_description nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.extra_attribute_value_translation (
    extra_attribute_value_translation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    extra_attribute_value_id int NOT NULL,
    culture_id int NOT NULL,
    extra_attribute_value_translation nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.sales_line_process_attribute (
    sales_line_process_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_id int NOT NULL,
    sales_line_id int NOT NULL,
    wood_pattern_id int NULL,
    changeable_label_text nvarchar(1000) NULL,
    special_notes nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.vendor (
    vendor_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vendor_account nvarchar(20) NULL,
    vendor_name nvarchar(100) NOT NULL,
    vendor_description nvarchar(200) NULL,
    payment_terms_id int NULL,
    payment_method_id int NULL,
    bussiness_number nvarchar(20) NULL,
    minor_business_identification_number nvarchar(50) NULL,
    bussiness_condition nvarchar(50) NULL,
    bussiness_type nvarchar(50) NULL,
    representative_name nvarchar(50) NULL,
    zipcode nvarchar(10) NULL,
    address1 nvarchar(100) NULL,
    address2 nvarchar(100) NULL,
    phone nvarchar(40) NULL,
    fax nvarchar(40) NULL,
    email nvarchar(100) NULL,
    manager nvarchar(40) NULL,
    position nvarchar(40) NULL,
    manager_phone nvarchar(100) NULL,
    bank_name nvarchar(50) NULL,
    bank_account nvarchar(50) NULL,
    depositor nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.vendor_contactor (
    contactor_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vendor_id int NOT NULL,
    contactor_name nvarchar(30) NULL,
    position nvarchar(30) NULL,
    contactor_phone nvarchar(50) NULL,
    contact_point_type_id int NULL,
    tel nvarchar(50) NULL,
    fax nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.product (
    product_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_number nvarchar(20) NULL,
    product_name nvarchar(60) NULL,
    product_type1_id int NOT NULL DEFAULT 0,
    product_type2_id int NULL,
    product_description nvarchar(1000) NULL,
    uom_id int NOT NULL DEFAULT 0,
    unit_decimal_point int NOT NULL DEFAULT 0,
    standard nvarchar(50) NULL,
    inventory_controlled bit NOT NULL DEFAULT 0,
    serial_tracked bit NOT NULL DEFAULT 0,
    taxable bit NOT NULL DEFAULT 0,
    list_price decimal(18,4) NOT NULL DEFAULT 0,
    current_cost decimal(18,4) NOT NULL DEFAULT 0,
    barcode nvarchar(200) NULL,
    barcode_type_id int NULL,
    manufacturer_barcode nvarchar(200) NULL,
    manufacturer_barcode_type_id int NULL,
    customer_id int NULL,
    vendor_id int NULL,
    product_category1_id int NULL,
    product_category2_id int NULL,
    product_category3_id int NULL,
    product_category4_id int NULL,
    height decimal(18,4) NOT NULL DEFAULT 0,
    width decimal(18,4) NOT NULL DEFAULT 0,
    depth decimal(18,4) NOT NULL DEFAULT 0,
    weight decimal(18,4) NOT NULL DEFAULT 0,
    end_product_id int NULL,
    currency_id int NULL,
    product_product_attribute_id int NULL,
    product_process_attribute_id int NULL,
    serial_barcode_size_from int NOT NULL DEFAULT 0,
    serial_barcode_size_to int NOT NULL DEFAULT 0,
    lot_managed bit NOT NULL DEFAULT 0,
    product_image varbinary(max) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.product_attribute (
    product_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_id int NOT NULL,
    extra_attribute_id int NOT NULL,
    product_attribute_value_id int NULL,
    product_attribute_text_value nvarchar(450) NULL,
    product_attribute_numeric_value decimal(18,4) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.product_product_attribute (
    product_product_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_id int NOT NULL,
    sales_line_id int NULL,
    material1_type_id int NULL,
    material1_backsheet_type_id int NULL,
    material1_adhesive_type_id int NULL,
    material1_vendor_id int NULL,
    material1_width decimal(18,4) NULL,
    material1_height decimal(18,4) NULL,
    material1_number_of_colors int NULL,
    material1_material_width decimal(18,4) NULL,
    material1_cmyk bit NOT NULL DEFAULT 0,
    material1_color1 nvarchar(50) NULL,
    material1_color2 nvarchar(50) NULL,
    material1_color3 nvarchar(50) NULL,
    material1_color4 nvarchar(50) NULL,
    material1_color5 nvarchar(50) NULL,
    material1_color6 nvarchar(50) NULL,
    material1_color7 nvarchar(50) NULL,
    material1_color8 nvarchar(50) NULL,
    material1_color9 nvarchar(50) NULL,
    material1_color10 nvarchar(50) NULL,
    material2_type_id int NULL,
    material2_backsheet_type_id int NULL,
    material2_adhesive_type_id int NULL,
    material2_vendor_id int NULL,
    material2_width decimal(18,4) NULL,
    material2_height decimal(18,4) NULL,
    material2_number_of_colors int NULL,
    material2_material_width decimal(18,4) NULL,
    material2_cmyk bit NOT NULL DEFAULT 0,
    material2_color1 nvarchar(50) NULL,
    material2_color2 nvarchar(50) NULL,
    material2_color3 nvarchar(50) NULL,
    material2_color4 nvarchar(50) NULL,
    material2_color5 nvarchar(50) NULL,
    material2_color6 nvarchar(50) NULL,
    material2_color7 nvarchar(50) NULL,
    material2_color8 nvarchar(50) NULL,
    material2_color9 nvarchar(50) NULL,
    material2_color10 nvarchar(50) NULL,
    partial_adhesive_standard nvarchar(50) NULL,
    coating_type_id int NULL,
    coating_others nvarchar(50) NULL,
    paper_tube_type_id int NULL,
    foil_standard nvarchar(50) NULL,
    number_of_foil int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.product_process_attribute (
    product_process_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_id int NOT NULL,
    sales_line_id int NULL,
    equipment_type_id int NULL,
    cylinder_phi decimal(18,4) NULL,
    cylinder_size1 decimal(18,4) NULL,
    cylinder_size2 decimal(18,4) NULL,
    cylinder_size3 decimal(18,4) NULL,
    scale_down_rate decimal(18,4) NULL,
    space_vertical decimal(18,4) NULL,
    space_horizontal decimal(18,4) NULL,
    roll_type_id int NULL,
    cutting_type_id int NULL,
    sheet_per_set int NULL,
    arrangement nvarchar(50) NULL,
    backsheet_numbering nvarchar(50) NULL,
    engraving_type_id int NULL,
    printing_resolution_id int NULL,
    dot_density_id int NULL,
    print_width decimal(18,4) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.wood_pattern (
    wood_pattern_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    wood_pattern_code nvarchar(50) NOT NULL,
    wood_pattern_description nvarchar(200) NULL,
    product_id int NULL,
    purchase_date datetime NULL,
    disposed_date datetime NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.material_price (
    material_price_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    material_type_id int NULL,
    backsheet_type_id int NULL,
    adhesive_type_id int NULL,
    currency_id int NULL,
    price decimal(18,4) NOT NULL DEFAULT 0,
    default_price decimal(18,4) NOT NULL DEFAULT 0,
    apply_date datetime NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.price (
    price_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_id int NULL,
    vendor_id int NULL,
    customer_id int NULL,
    price_type_id int NOT NULL,
    currency_id int NOT NULL,
    unit_price float NOT NULL DEFAULT 0,
    from_date datetime NOT NULL,
    to_date datetime NOT NULL DEFAULT '99991231',
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NOT NULL DEFAULT 0,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.weekly_work_report (
    weekly_work_report_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    weekly_work_report_date datetime NULL,
    weekly_work_report_title nvarchar(100) NULL,
    weekly_work_report_body nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.lot (
    lot_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    lot_number nvarchar(50) NOT NULL,
    lot_type_id int NOT NULL DEFAULT 0,
    lot_description nvarchar(200) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.purchase_order (
    purchase_order_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    purchase_order_number nvarchar(20) NOT NULL,
    vendor_id int NOT NULL,
    purchase_type_id int NOT NULL,
    ordered_date datetime NOT NULL,
    payment_terms_id int NULL,
    payment_method_id int NULL,
    bank_name nvarchar(50) NULL,
    depositor nvarchar(50) NULL,
    bank_account nvarchar(50) NULL,
    total_supply_price decimal(18,4) NOT NULL DEFAULT 0,
    total_vat decimal(18,4) NOT NULL DEFAULT 0,
    purchase_status_id int NOT NULL,
    currency_id int NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.purchase_order_line (
    purchase_order_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    purchase_order_id int NOT NULL,
    purchase_status_id int NOT NULL,
    product_id int NOT NULL,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    back_order_qty decimal(18,4) NOT NULL DEFAULT 0,
    uom_id int NOT NULL,
    unit_price decimal(18,4) NOT NULL DEFAULT 0,
    currency_id int NOT NULL,
    supply_price decimal(18,4) NOT NULL DEFAULT 0,
    vat decimal(18,4) NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.purchase_contact (
    purchase_contact_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    purchase_order_id int NOT NULL,
    contact_person_name nvarchar(50) NULL,
    title nvarchar(20) NULL,
    phone_number nvarchar(50) NULL,
    mobile_number nvarchar(50) NULL,
    fax_number nvarchar(50) NULL,
    email nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.sales_order (
    sales_order_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_number nvarchar(50) NOT NULL,
    customer_order_number nvarchar(50) NULL,
    original_order_id int NULL,
    customer_id int NOT NULL,
    ordered_date datetime NOT NULL,
    requested_delivery_date datetime NULL,
    sales_type_id int NOT NULL,
    sales_status_id int NOT NULL,
    cancel_reason_id int NULL,
    payment_terms_id int NULL,
    payment_method_id int NULL,
    taxable bit NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    total_tax decimal(18,4) NOT NULL DEFAULT 0,
    currency_id int NOT NULL,
    delivery_method_id int NULL,
    expected_shipping_date datetime NULL,
    delivered_date datetime NULL,
    invoice_type nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.sales_line (
    sales_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_id int NOT NULL,
    sales_status_id int NOT NULL,
    product_id int NOT NULL,
    item_type_id int NOT NULL,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    uom_id int NOT NULL,
    back_order_qty decimal(18,4) NOT NULL DEFAULT 0,
    unit_price decimal(18,4) NOT NULL DEFAULT 0,
    currency_id int NOT NULL,
    total_tax decimal(18,4) NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    shipping_info_id int NULL,
    invoice_status_id int NOT NULL,
    invoice_type nvarchar(50) NULL,
    expected_shipping_date datetime NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.sales_contact (
    sales_contact_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_id int NOT NULL,
    contact_person_name nvarchar(50) NULL,
    title nvarchar(20) NULL,
    phone_number nvarchar(50) NULL,
    mobile_number nvarchar(50) NULL,
    fax_number nvarchar(50) NULL,
    email nvarchar(50) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.shipping_info (
    shipping_info_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_id int NOT NULL,
    consignee_name nvarchar(50) NULL,
    postal_code nvarchar(20) NULL,
    shipping_address nvarchar(200) NULL,
    phone_number nvarchar(20) NULL,
    shipping_instruction nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.invoice (
    invoice_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    invoice_type_id int NOT NULL,
    customer_id int NOT NULL,
    currency_id int NOT NULL,
    document_number nvarchar(50) NULL,
    confirm_number nvarchar(50) NULL,
    reason_for_modification_id int NULL,
    issued_date datetime NOT NULL,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    total_tax decimal(18,4) NOT NULL DEFAULT 0,
    total_amount decimal(18,4) NOT NULL DEFAULT 0,
    cancelled_flag bit NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.invoice_line (
    invoice_id int NOT NULL,
    sales_line_id int NOT NULL,
    invent_trans_line_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.picking_list (
    picking_list_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    sales_order_id int NOT NULL,
    transaction_date datetime NOT NULL,
    status_id int NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.picking_list_line (
    picking_list_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    picking_list_id int NOT NULL,
    sales_line_id int NOT NULL,
    requested_qty float NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.inventory (
    inventory_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_id int NOT NULL,
    lot_id int NULL,
    location_id int NULL,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.invent_trans (
    invent_trans_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    transaction_type_id int NOT NULL,
    transaction_date datetime NOT NULL,
    customer_id int NULL,
    vendor_id int NULL,
    reason_id int NULL,
    description nvarchar(1000) NULL,
    sales_order_id int NULL,
    picking_list_id int NULL,
    purchase_order_id int NULL,
    production_order_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.invent_trans_line (
    invent_trans_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    invent_trans_id int NOT NULL,
    product_id int NOT NULL,
    location_from int NULL,
    location_to int NULL,
    lot_id int NULL,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    reason_id int NULL,
    sales_line_id int NULL,
    picking_list_line_id int NULL,
    purchase_order_line_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.estimate (
    estimate_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    customer_id int NULL,
    contactor_id int NULL,
    payment_method_id int NULL,
    payment_terms_id int NULL,
    estimate_date datetime NOT NULL,
    currency_id int NULL,
    supply_price decimal(18,4) NOT NULL DEFAULT 0,
    vat decimal(18,4) NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    estimate_status_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.estimate_line (
    estimate_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    estimate_id int NOT NULL,
    product_name nvarchar(100) NULL,
    material_kind_id int NULL,
    coating_type_id int NULL,
    backsheet_type_id int NULL,
    backprocess_name nvarchar(100) NULL,
    cmyk_id int NULL,
    width decimal(18,4) NOT NULL DEFAULT 0,
    height decimal(18,4) NOT NULL DEFAULT 0,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    unit_price decimal(18,4) NOT NULL DEFAULT 0,
    supply_price decimal(18,4) NOT NULL DEFAULT 0,
    vat decimal(18,4) NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    remark nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.quotation (
    quotation_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    customer_id int NULL,
    contactor_id int NULL,
    contactor_name nvarchar(50) NULL,
    expiry_date datetime NULL,
    remark nvarchar(1000) NULL,
    payment_method_id int NULL,
    payment_terms_id int NULL,
    quotation_date datetime NOT NULL,
    currency_id int NULL,
    supply_price decimal(18,4) NOT NULL DEFAULT 0,
    vat decimal(18,4) NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    quotation_status_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.quotation_line (
    quotation_line_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    quotation_id int NOT NULL,
    product_name nvarchar(100) NULL,
    material_type_id int NULL,
    coating_type_id int NULL,
    backsheet_type_id int NULL,
    backprocess_name nvarchar(100) NULL,
    cmyk_id int NULL,
    width decimal(18,4) NOT NULL DEFAULT 0,
    height decimal(18,4) NOT NULL DEFAULT 0,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    unit_price decimal(18,4) NOT NULL DEFAULT 0,
    supply_price decimal(18,4) NOT NULL DEFAULT 0,
    vat decimal(18,4) NOT NULL DEFAULT 0,
    total_price decimal(18,4) NOT NULL DEFAULT 0,
    remark nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.manufacturing_process (
    manufacturing_process_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    manufacturing_process_name nvarchar(50) NOT NULL,
    manufacturing_process_description nvarchar(1000) NULL,
    process_type_id int NULL,
    color nvarchar(50) NULL,
    sort_order int NOT NULL DEFAULT 0,
    is_quality_check_required bit NOT NULL DEFAULT 0,
    is_optical_inspection_available bit NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.quality_check_list (
    quality_check_list_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    quality_check_list_name nvarchar(50) NOT NULL,
    quality_check_list_description nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    deleted_flag bit NOT NULL DEFAULT 0
);
GO
CREATE TABLE dbo.product_manufacturing_process (
    product_manufacturing_process_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    manufacturing_process_id int NOT NULL,
    product_id int NOT NULL,
    unit_production_qty decimal(18,4) NULL,
    unit_production_uom_id int NULL,
    is_last_process bit NOT NULL DEFAULT 0,
    process_order int NOT NULL DEFAULT 0,
    special_notes nvarchar(1000) NULL,
    quality_check_list_id int NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.product_manufacturing_process_attribute (
    product_manufacturing_process_attribute_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_manufacturing_process_id int NOT NULL,
    sub_code_type_id int NOT NULL,
    process_attribute_value_id int NULL,
    process_attribute_text_value nvarchar(1000) NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.production_bom_consumption (
    production_bom_consumption_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    product_manufacturing_process_id int NOT NULL,
    production_bom_type_id int NOT NULL,
    product_id int NOT NULL,
    qty decimal(18,4) NOT NULL DEFAULT 0,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.product_quality_check_list (
    product_id int NOT NULL,
    quality_check_type_id int NOT NULL,
    quality_check_list_id int NOT NULL,
    created_by int NULL,
    created_date datetime NOT NULL DEFAULT GETDATE(),
    modified_by int NULL,
    modified_date datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY (product_id, quality_check_type_id)
);
GO
