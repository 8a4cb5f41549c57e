CREATE PROCEDURE dbo.USP_Infra_GetPassword
    @user_account_input nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT app_user_id, user_account, password, salt, name, email, employee_number, organizational_unit_id,
           created_by, created_date, modified_by, modified_date, deleted_flag
    FROM dbo.app_user WHERE user_account = @user_account_input AND deleted_flag = 0;
    SELECT o.organizational_unit_id, o.organizational_unit_name, o.organizational_unit_description, o.organization_type_id,
           o.created_by, o.created_date, o.modified_by, o.modified_date, o.deleted_flag
    FROM dbo.organizational_unit o JOIN dbo.app_user u ON u.organizational_unit_id = o.organizational_unit_id
    WHERE u.user_account = @user_account_input AND u.deleted_flag = 0;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetUsersByName
    @user_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT app_user_id, user_account, name, employee_number, email, organizational_unit_id, modified_date, deleted_flag
    FROM dbo.app_user
    WHERE (name LIKE N'%' + ISNULL(@user_name, N'') + N'%' OR user_account LIKE N'%' + ISNULL(@user_name, N'') + N'%')
      AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY name;
    SELECT organizational_unit_id, organizational_unit_name FROM dbo.organizational_unit ORDER BY organizational_unit_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetUserByID
    @user_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT app_user_id, user_account, salt, name AS user_name, email, employee_number, organizational_unit_id,
           created_date, modified_date, deleted_flag
    FROM dbo.app_user WHERE app_user_id = @user_id_input;
    SELECT o.organizational_unit_id, o.organizational_unit_name, o.organizational_unit_description
    FROM dbo.organizational_unit o JOIN dbo.app_user u ON u.organizational_unit_id = o.organizational_unit_id
    WHERE u.app_user_id = @user_id_input;
    SELECT c.app_user_id, c.user_account, c.name, c.email, c.employee_number, c.deleted_flag
    FROM dbo.app_user c JOIN dbo.app_user u ON u.created_by = c.app_user_id WHERE u.app_user_id = @user_id_input;
    SELECT m.app_user_id, m.user_account, m.name, m.email, m.employee_number, m.deleted_flag
    FROM dbo.app_user m JOIN dbo.app_user u ON u.modified_by = m.app_user_id WHERE u.app_user_id = @user_id_input;
    SELECT r.role_id, r.role_name, r.role_description
    FROM dbo.role r JOIN dbo.user_to_role ur ON ur.role_id = r.role_id
    WHERE ur.app_user_id = @user_id_input ORDER BY r.role_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertUser
    @user_account nvarchar(50),
    @user_name nvarchar(100),
    @salt nvarchar(50),
    @password nvarchar(50),
    @employee_number nvarchar(50),
    @email nvarchar(100),
    @organizational_unit_id int,
    @deleted_flag bit,
    @app_user_id int,
    @o_user_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.app_user (user_account, password, salt, name, email, employee_number, organizational_unit_id,
                              created_by, modified_by, deleted_flag)
    VALUES (@user_account, @password, @salt, @user_name, @email, @employee_number, @organizational_unit_id,
            @app_user_id, @app_user_id, @deleted_flag);
    SET @o_user_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateUser
    @user_id int,
    @user_account nvarchar(50),
    @user_name nvarchar(100),
    @employee_number nvarchar(50),
    @email nvarchar(100),
    @organizational_unit_id int,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.app_user
    SET user_account = @user_account, name = @user_name, employee_number = @employee_number, email = @email,
        organizational_unit_id = @organizational_unit_id, deleted_flag = @deleted_flag,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE app_user_id = @user_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdatePassword
    @user_id int,
    @password nvarchar(50),
    @app_user_id int,
    @salt nvarchar(50) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.app_user
    SET password = @password, salt = ISNULL(@salt, salt), modified_by = @app_user_id, modified_date = GETDATE()
    WHERE app_user_id = @user_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteUser
    @user_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.app_user SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE app_user_id = @user_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertUserToRole
    @user_id int,
    @role_id int
AS
BEGIN
    SET NOCOUNT ON;
    IF NOT EXISTS (SELECT 1 FROM dbo.user_to_role WHERE app_user_id = @user_id AND role_id = @role_id)
        INSERT INTO dbo.user_to_role (app_user_id, role_id) VALUES (@user_id, @role_id);
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteUserToRole
    @user_id int,
    @role_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.user_to_role WHERE app_user_id = @user_id AND role_id = @role_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteUserToRoleByID
    @user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.user_to_role WHERE app_user_id = @user_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetAllCodes
    @code_type_name nvarchar(50),
    @culture nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    SELECT c.code_id, c.code_name, c.code_description, ISNULL(ct.code_translation, c.code_name) AS code_translation,
           c.code_type_id, c.code_sub_type_id, s.code_type_name AS code_sub_type_name, c.deleted_flag
    FROM dbo.code c
    JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
    LEFT JOIN dbo.code_type s ON s.code_type_id = c.code_sub_type_id
    LEFT JOIN dbo.code_translation ct ON ct.code_id = c.code_id AND ct.culture_id = @culture_id
    WHERE t.code_type_name = @code_type_name
    ORDER BY c.code_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetCodeTypes
AS
BEGIN
    SET NOCOUNT ON;
    SELECT code_type_id, code_type_name, code_type_description, is_primary, is_editable, parent_code_type_id, modified_date
    FROM dbo.code_type WHERE parent_code_type_id IS NULL AND deleted_flag = 0 ORDER BY code_type_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetCodesByCodeTypeAndSearchText
    @code_type_id int,
    @sub_code_type_id int,
    @search_text nvarchar(50),
    @culture nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    SELECT c.code_id, c.code_name, c.code_description, s.code_type_name AS code_sub_type_name, ct.code_translation,
           c.modified_date, c.deleted_flag
    FROM dbo.code c
    LEFT JOIN dbo.code_type s ON s.code_type_id = c.code_sub_type_id
    LEFT JOIN dbo.code_translation ct ON ct.code_id = c.code_id AND ct.culture_id = @culture_id
    WHERE c.code_type_id = @code_type_id
      AND (@sub_code_type_id IS NULL OR c.code_sub_type_id = @sub_code_type_id)
      AND (c.code_name LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR c.code_description LIKE N'%' + ISNULL(@search_text, N'') + N'%')
      AND (@deleted_flag = 1 OR c.deleted_flag = 0)
    ORDER BY c.code_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetCodeByID
    @code_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT code_id, code_name, code_description, code_type_id, code_sub_type_id, created_date, modified_date, deleted_flag
    FROM dbo.code WHERE code_id = @code_id;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.code c ON c.modified_by = u.app_user_id WHERE c.code_id = @code_id;
    SELECT code_translation_id, code_id, culture_id, code_translation
    FROM dbo.code_translation WHERE code_id = @code_id ORDER BY code_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetSubCodeTypes
    @code_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT code_type_id, code_type_name, code_type_description, is_primary, is_editable, parent_code_type_id, modified_date
    FROM dbo.code_type WHERE parent_code_type_id = @code_type_id AND deleted_flag = 0 ORDER BY code_type_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertCode
    @code_name nvarchar(50),
    @code_description nvarchar(1000),
    @code_type_id int,
    @code_sub_type_id int,
    @deleted_flag bit,
    @app_user_id int,
    @o_code_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.code (code_name, code_description, code_type_id, code_sub_type_id, created_by, modified_by, deleted_flag)
    VALUES (@code_name, @code_description, @code_type_id, @code_sub_type_id, @app_user_id, @app_user_id, @deleted_flag);
    SET @o_code_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateCode
    @code_id int,
    @code_name nvarchar(50),
    @code_description nvarchar(1000),
    @code_type_id int,
    @code_sub_type_id int,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.code
    SET code_name = @code_name, code_description = @code_description, code_type_id = @code_type_id,
        code_sub_type_id = @code_sub_type_id, deleted_flag = @deleted_flag, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE code_id = @code_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteCode
    @code_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.code SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE code_id = @code_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertCodeTranslation
    @code_id int,
    @culture_id int,
    @code_translation nvarchar(1000),
    @app_user_id int,
    @o_code_translation_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.code_translation (code_id, culture_id, code_translation, created_by, modified_by)
    VALUES (@code_id, @culture_id, @code_translation, @app_user_id, @app_user_id);
    SET @o_code_translation_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateCodeTranslation
    @code_translation_id int,
    @code_id int,
    @culture_id int,
    @code_translation nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.code_translation
    SET code_id = @code_id, culture_id = @culture_id, code_translation = @code_translation,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE code_translation_id = @code_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteCodeTranslation
    @code_translation_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.code_translation WHERE code_translation_id = @code_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetCodeTypeByName
    @code_type_name nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT code_type_id, code_type_name, code_type_description, is_primary, is_editable, parent_code_type_id, modified_date
    FROM dbo.code_type WHERE code_type_name = @code_type_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetCodeSubTypesByName
    @code_type_name nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT s.code_type_id, s.code_type_name, s.code_type_description, s.is_primary, s.is_editable, s.parent_code_type_id, s.modified_date
    FROM dbo.code_type s JOIN dbo.code_type p ON p.code_type_id = s.parent_code_type_id
    WHERE p.code_type_name = @code_type_name AND s.deleted_flag = 0 ORDER BY s.code_type_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertCodeType
    @code_type_name nvarchar(50),
    @code_type_description nvarchar(1000),
    @is_primary bit,
    @is_editable bit,
    @parent_code_type_id int,
    @app_user_id int,
    @o_code_type_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.code_type (code_type_name, code_type_description, is_primary, is_editable, parent_code_type_id, created_by, modified_by)
    VALUES (@code_type_name, @code_type_description, @is_primary, @is_editable, @parent_code_type_id, @app_user_id, @app_user_id);
    SET @o_code_type_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetMenus
    @culture nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    DECLARE @menus TABLE (menu_id int, menu_level_id int, level_name nvarchar(50), menu_title nvarchar(50), description nvarchar(1000),
                          menu_translation nvarchar(1000), parent_menu_id int, display_order int, icon_path nvarchar(200));
    INSERT INTO @menus
    SELECT m.menu_id, m.menu_level_id, l.code_name, m.menu_title, m.menu_description, ISNULL(mt.menu_translation, m.menu_title),
           m.parent_menu_id, m.display_order, m.icon_path
    FROM dbo.menu m
    JOIN dbo.code l ON l.code_id = m.menu_level_id
    LEFT JOIN dbo.menu_translation mt ON mt.menu_id = m.menu_id AND mt.culture_id = @culture_id;
    SELECT menu_id, menu_level_id, menu_title, description, menu_translation, parent_menu_id, display_order, icon_path
    FROM @menus WHERE level_name = N'1' ORDER BY display_order, menu_id;
    SELECT menu_id, menu_level_id, menu_title, description, menu_translation, parent_menu_id, display_order, icon_path
    FROM @menus WHERE level_name = N'2' ORDER BY display_order, menu_id;
    SELECT menu_id, menu_level_id, menu_title, description, menu_translation, parent_menu_id, display_order, icon_path
    FROM @menus WHERE level_name = N'3' ORDER BY display_order, menu_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetMyMenus
    @app_user_id int,
    @culture nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @culture_id int = (SELECT TOP 1 c.code_id FROM dbo.code c JOIN dbo.code_type t ON t.code_type_id = c.code_type_id
                               WHERE t.code_type_name = N'Culture' AND c.code_name = @culture);
    DECLARE @menus TABLE (menu_id int, menu_level_id int, menu_title nvarchar(50), description nvarchar(1000),
                          menu_translation nvarchar(1000), parent_menu_id int, display_order int, icon_path nvarchar(200), privilege_id int);
    INSERT INTO @menus
    SELECT m.menu_id, m.menu_level_id, m.menu_title, m.menu_description, ISNULL(mt.menu_translation, m.menu_title),
           m.parent_menu_id, m.display_order, m.icon_path, m.privilege_id
    FROM dbo.menu m
    JOIN dbo.code l ON l.code_id = m.menu_level_id AND l.code_name = N'2'
    LEFT JOIN dbo.menu_translation mt ON mt.menu_id = m.menu_id AND mt.culture_id = @culture_id
    WHERE m.privilege_id IN (SELECT rp.privilege_id FROM dbo.role_to_privilege rp
                             JOIN dbo.user_to_role ur ON ur.role_id = rp.role_id
                             JOIN dbo.role r ON r.role_id = rp.role_id AND r.deleted_flag = 0
                             JOIN dbo.privilege p ON p.privilege_id = rp.privilege_id AND p.deleted_flag = 0
                             WHERE ur.app_user_id = @app_user_id);
    SELECT m.menu_id, m.menu_level_id, m.menu_title, m.menu_description AS description,
           ISNULL(mt.menu_translation, m.menu_title) AS menu_translation, m.parent_menu_id, m.display_order, m.icon_path
    FROM dbo.menu m
    LEFT JOIN dbo.menu_translation mt ON mt.menu_id = m.menu_id AND mt.culture_id = @culture_id
    WHERE m.menu_id IN (SELECT parent_menu_id FROM @menus)
    ORDER BY m.display_order, m.menu_id;
    SELECT menu_id, menu_level_id, menu_title, description, menu_translation, parent_menu_id, display_order, icon_path
    FROM @menus ORDER BY display_order, menu_id;
    SELECT m.menu_id, p.privilege_id, p.privilege_name, p.view_name
    FROM @menus m JOIN dbo.privilege p ON p.privilege_id = m.privilege_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetMenuByID
    @menu_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT menu_id, menu_level_id, menu_title, menu_description AS description, parent_menu_id, display_order, icon_path,
           created_date, modified_date
    FROM dbo.menu WHERE menu_id = @menu_id_input;
    SELECT p.privilege_id, p.privilege_name, p.view_name, p.privilege_description AS description
    FROM dbo.privilege p JOIN dbo.menu m ON m.privilege_id = p.privilege_id WHERE m.menu_id = @menu_id_input;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.menu m ON m.modified_by = u.app_user_id WHERE m.menu_id = @menu_id_input;
    SELECT menu_translation_id, menu_id, culture_id, menu_translation
    FROM dbo.menu_translation WHERE menu_id = @menu_id_input ORDER BY menu_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertMenu
    @menu_level_id int,
    @menu_title nvarchar(50),
    @menu_description nvarchar(1000),
    @privilege_id int,
    @parent_menu_id int,
    @display_order int,
    @icon_path nvarchar(200),
    @app_user_id int,
    @o_menu_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.menu (menu_level_id, menu_title, menu_description, privilege_id, parent_menu_id, display_order, icon_path, created_by, modified_by)
    VALUES (@menu_level_id, @menu_title, @menu_description, @privilege_id, @parent_menu_id, @display_order, @icon_path, @app_user_id, @app_user_id);
    SET @o_menu_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateMenu
    @menu_id int,
    @menu_level_id int,
    @menu_title nvarchar(50),
    @menu_description nvarchar(1000),
    @privilege_id int,
    @parent_menu_id int,
    @display_order int,
    @icon_path nvarchar(200),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.menu
    SET menu_level_id = @menu_level_id, menu_title = @menu_title, menu_description = @menu_description, privilege_id = @privilege_id,
        parent_menu_id = @parent_menu_id, display_order = @display_order, icon_path = @icon_path,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE menu_id = @menu_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteMenu
    @menu_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.menu_translation WHERE menu_id IN (SELECT menu_id FROM dbo.menu WHERE menu_id = @menu_id OR parent_menu_id = @menu_id);
    DELETE FROM dbo.menu WHERE menu_id = @menu_id OR parent_menu_id = @menu_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertMenuTranslation
    @menu_id int,
    @culture_id int,
    @menu_translation nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.menu_translation (menu_id, culture_id, menu_translation, created_by, modified_by)
    VALUES (@menu_id, @culture_id, @menu_translation, @app_user_id, @app_user_id);
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateMenuTranslation
    @menu_translation_id int,
    @menu_id int,
    @culture_id int,
    @menu_translation nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.menu_translation
    SET menu_id = @menu_id, culture_id = @culture_id, menu_translation = @menu_translation,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE menu_translation_id = @menu_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteMenuTranslation
    @menu_translation_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.menu_translation WHERE menu_translation_id = @menu_translation_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetOrganizationalUnitsByName
    @organizational_unit_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT organizational_unit_id, organizational_unit_name, organizational_unit_description, organization_type_id,
           modified_date, deleted_flag
    FROM dbo.organizational_unit
    WHERE organizational_unit_name LIKE N'%' + ISNULL(@organizational_unit_name, N'') + N'%'
      AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY organizational_unit_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetOrganizationalUnitByID
    @organizational_unit_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT organizational_unit_id, organizational_unit_name, organizational_unit_description, organization_type_id,
           created_by, created_date, modified_by, modified_date, deleted_flag
    FROM dbo.organizational_unit WHERE organizational_unit_id = @organizational_unit_id_input;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.organizational_unit o ON o.modified_by = u.app_user_id
    WHERE o.organizational_unit_id = @organizational_unit_id_input;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertOrganizationalUnit
    @organizational_unit_name nvarchar(50),
    @organizational_unit_description nvarchar(1000),
    @deleted_flag bit,
    @organization_type_id int,
    @app_user_id int,
    @o_organizational_unit_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.organizational_unit (organizational_unit_name, organizational_unit_description, organization_type_id,
                                         created_by, modified_by, deleted_flag)
    VALUES (@organizational_unit_name, @organizational_unit_description, @organization_type_id, @app_user_id, @app_user_id, @deleted_flag);
    SET @o_organizational_unit_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateOrganizationalUnit
    @organizational_unit_id int,
    @organizational_unit_name nvarchar(50),
    @organizational_unit_description nvarchar(1000),
    @organization_type_id int,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.organizational_unit
    SET organizational_unit_name = @organizational_unit_name, organizational_unit_description = @organizational_unit_description,
        organization_type_id = @organization_type_id, deleted_flag = @deleted_flag, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE organizational_unit_id = @organizational_unit_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteOrganizationalUnit
    @organizational_unit_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.organizational_unit SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE organizational_unit_id = @organizational_unit_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetPrivilegesByName
    @privilege_name nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT privilege_id, privilege_name, view_name, privilege_description AS description, is_used_for_field_also, deleted_flag
    FROM dbo.privilege
    WHERE privilege_name LIKE N'%' + ISNULL(@privilege_name, N'') + N'%' AND deleted_flag = 0
    ORDER BY privilege_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetPrivilegeByID
    @privilege_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT privilege_id, privilege_name, view_name, privilege_description AS description, is_used_for_field_also,
           created_date, modified_date, deleted_flag
    FROM dbo.privilege WHERE privilege_id = @privilege_id_input;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.privilege p ON p.modified_by = u.app_user_id WHERE p.privilege_id = @privilege_id_input;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertPrivilege
    @privilege_name nvarchar(50),
    @privilege_description nvarchar(1000),
    @view_name nvarchar(200),
    @is_used_for_field_also bit = 0,
    @deleted_flag bit,
    @app_user_id int,
    @o_privilege_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.privilege (privilege_name, privilege_description, view_name, is_used_for_field_also, created_by, modified_by, deleted_flag)
    VALUES (@privilege_name, @privilege_description, @view_name, @is_used_for_field_also, @app_user_id, @app_user_id, @deleted_flag);
    SET @o_privilege_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdatePrivilege
    @privilege_id int,
    @privilege_name nvarchar(50),
    @privilege_description nvarchar(1000),
    @view_name nvarchar(200),
    @is_used_for_field_also bit = 0,
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.privilege
    SET privilege_name = @privilege_name, privilege_description = @privilege_description, view_name = @view_name,
        is_used_for_field_also = @is_used_for_field_also, deleted_flag = @deleted_flag,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE privilege_id = @privilege_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeletePrivilege
    @privilege_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.role_to_privilege WHERE privilege_id = @privilege_id;
    UPDATE dbo.menu SET privilege_id = NULL WHERE privilege_id = @privilege_id;
    DELETE FROM dbo.privilege WHERE privilege_id = @privilege_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetRolesByName
    @role_name nvarchar(50),
    @deleted_flag bit
AS
BEGIN
    SET NOCOUNT ON;
    SELECT role_id, role_name, role_description, modified_date, deleted_flag
    FROM dbo.role
    WHERE role_name LIKE N'%' + ISNULL(@role_name, N'') + N'%' AND (@deleted_flag = 1 OR deleted_flag = 0)
    ORDER BY role_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetRoleByID
    @role_id_input int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT role_id, role_name, role_description, created_by, created_date, modified_by, modified_date, deleted_flag
    FROM dbo.role WHERE role_id = @role_id_input;
    SELECT u.app_user_id, u.user_account, u.name, u.email, u.employee_number, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.role r ON r.modified_by = u.app_user_id WHERE r.role_id = @role_id_input;
    SELECT p.privilege_id, p.privilege_name, p.privilege_description AS description, p.view_name
    FROM dbo.privilege p JOIN dbo.role_to_privilege rp ON rp.privilege_id = p.privilege_id
    WHERE rp.role_id = @role_id_input ORDER BY p.privilege_name;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertRole
    @role_name nvarchar(50),
    @role_description nvarchar(1000),
    @deleted_flag bit,
    @app_user_id int,
    @o_role_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.role (role_name, role_description, created_by, modified_by, deleted_flag)
    VALUES (@role_name, @role_description, @app_user_id, @app_user_id, @deleted_flag);
    SET @o_role_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateRole
    @role_id int,
    @role_name nvarchar(50),
    @role_description nvarchar(1000),
    @deleted_flag bit,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.role
    SET role_name = @role_name, role_description = @role_description, deleted_flag = @deleted_flag,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE role_id = @role_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteRole
    @role_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.user_to_role WHERE role_id = @role_id;
    DELETE FROM dbo.role WHERE role_id = @role_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertRoleToPrivilege
    @role_id int,
    @privilege_id int
AS
BEGIN
    SET NOCOUNT ON;
    IF NOT EXISTS (SELECT 1 FROM dbo.role_to_privilege WHERE role_id = @role_id AND privilege_id = @privilege_id)
        INSERT INTO dbo.role_to_privilege (role_id, privilege_id) VALUES (@role_id, @privilege_id);
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteRoleToPrivilege
    @role_id int,
    @privilege_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.role_to_privilege WHERE role_id = @role_id AND privilege_id = @privilege_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteRoleToPrivilegeByID
    @role_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.role_to_privilege WHERE role_id = @role_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_LatestAppConfig
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP 1 app_config_id, ISNULL(currency_id, 0) AS currency_id, sales_picking_list, one_step_production_order, auto_invent_trans_production,
           production_negative, sales_order_negative, purchase_order_negative, customer_order_folder, product_image_folder,
           print_image_folder, sales_issue_report_folder, vision_image_folder, production_order_folder,
           default_location_production, default_location_receipt, is_dev_environement, link_id, secret_key, user_id, test_email,
           corporate_registration_number, minor_business_identification_number, corporate_name, representative_name, address,
           type_of_business, business_condition, contact_name, contact_email, contact_phone_number, contact_mobile_number,
           environment_id, active, created_date, modified_date
    FROM dbo.app_config ORDER BY active DESC, app_config_id DESC;
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateAppConfig
    @app_config_id int,
    @currency_id int,
    @sales_picking_list bit,
    @one_step_production_order bit,
    @auto_invent_trans_production bit,
    @production_negative bit,
    @sales_order_negative bit,
    @purchase_order_negative bit,
    @customer_order_folder nvarchar(100),
    @product_image_folder nvarchar(100),
    @print_image_folder nvarchar(100),
    @sales_issue_report_folder nvarchar(100),
    @vision_image_folder nvarchar(100),
    @production_order_folder nvarchar(100),
    @default_location_production int,
    @default_location_receipt int,
    @is_dev_environement bit,
    @link_id nvarchar(50),
    @secret_key nvarchar(100),
    @user_id nvarchar(50),
    @test_email nvarchar(50),
    @corporate_registration_number nvarchar(50),
    @minor_business_identification_number nvarchar(50),
    @corporate_name nvarchar(50),
    @representative_name nvarchar(50),
    @address nvarchar(200),
    @type_of_business nvarchar(50),
    @business_condition nvarchar(50),
    @contact_name nvarchar(50),
    @contact_email nvarchar(50),
    @contact_phone_number nvarchar(20),
    @contact_mobile_number nvarchar(20),
    @active bit,
    @app_user_id int,
    @environment_id int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.app_config
    SET currency_id = @currency_id, sales_picking_list = @sales_picking_list, one_step_production_order = @one_step_production_order,
        auto_invent_trans_production = @auto_invent_trans_production, production_negative = @production_negative,
        sales_order_negative = @sales_order_negative, purchase_order_negative = @purchase_order_negative,
        customer_order_folder = @customer_order_folder, product_image_folder = @product_image_folder,
        print_image_folder = @print_image_folder, sales_issue_report_folder = @sales_issue_report_folder,
        vision_image_folder = @vision_image_folder, production_order_folder = @production_order_folder,
        default_location_production = @default_location_production, default_location_receipt = @default_location_receipt,
        is_dev_environement = @is_dev_environement, link_id = @link_id, secret_key = @secret_key, user_id = @user_id,
        test_email = @test_email, corporate_registration_number = @corporate_registration_number,
        minor_business_identification_number = @minor_business_identification_number, corporate_name = @corporate_name,
        representative_name = @representative_name, address = @address, type_of_business = @type_of_business,
        business_condition = @business_condition, contact_name = @contact_name, contact_email = @contact_email,
        contact_phone_number = @contact_phone_number, contact_mobile_number = @contact_mobile_number,
        environment_id = ISNULL(@environment_id, environment_id), active = @active,
        modified_by = @app_user_id, modified_date = GETDATE()
    WHERE app_config_id = @app_config_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetAllCurrencies
AS
BEGIN
    SET NOCOUNT ON;
    SELECT currency_id, currency_code, currency_name, currency_symbol, deleted_flag FROM dbo.currency ORDER BY currency_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteFileAttach
    @file_attach_id int
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.file_attach WHERE file_attach_id = @file_attach_id;
END
GO
CREATE PROCEDURE dbo.USP_Distribution_InsertFileAttach
    @reference_id int,
    @reference_table nvarchar(50),
    @file_attach_type_id int,
    @file_path nvarchar(500),
    @file_name nvarchar(200),
    @extension nvarchar(20),
    @file_size decimal(18,0),
    @app_user_id int,
    @out_file_attach_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.file_attach (reference_id, reference_table, file_attach_type_id, file_path, file_name, extension, file_size, created_by, modified_by)
    VALUES (@reference_id, @reference_table, @file_attach_type_id, @file_path, @file_name, @extension, @file_size, @app_user_id, @app_user_id);
    SET @out_file_attach_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Production_GetFileAttachList
    @reference_id int,
    @reference_table nvarchar(50),
    @file_attach_type_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT file_attach_id, reference_table, reference_id, file_attach_type_id, file_path, file_name, extension, ISNULL(file_size, 0) AS file_size
    FROM dbo.file_attach
    WHERE reference_id = @reference_id AND reference_table = @reference_table
      AND (@file_attach_type_id IS NULL OR file_attach_type_id = @file_attach_type_id)
    ORDER BY file_attach_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetMyDashboard
    @user_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT CAST(CASE WHEN m.dashboard_id IS NULL THEN 0 ELSE 1 END AS bit) AS is_selected,
           d.dashboard_id, d.dashboard_name, d.view_name, d.sort_order
    FROM dbo.dashboard d
    LEFT JOIN dbo.my_dashboard m ON m.dashboard_id = d.dashboard_id AND m.app_user_id = @user_id
    WHERE d.deleted_flag = 0
    ORDER BY CASE WHEN m.dashboard_id IS NULL THEN 1 ELSE 0 END, m.sort_order, d.sort_order, d.dashboard_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateMyDashboard
    @user_id int,
    @dashboard_ids nvarchar(1000),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @list nvarchar(1002) = N',' + REPLACE(ISNULL(@dashboard_ids, N''), N' ', N'') + N',';
    DELETE FROM dbo.my_dashboard WHERE app_user_id = @user_id;
    INSERT INTO dbo.my_dashboard (app_user_id, dashboard_id, sort_order, modified_by)
    SELECT @user_id, d.dashboard_id, CHARINDEX(N',' + CAST(d.dashboard_id AS nvarchar(12)) + N',', @list), @app_user_id
    FROM dbo.dashboard d
    WHERE CHARINDEX(N',' + CAST(d.dashboard_id AS nvarchar(12)) + N',', @list) > 0;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetNoticesBySearchText
    @page_number int,
    @page_row_count int,
    @search_text nvarchar(100),
    @start_date datetime,
    @end_date datetime
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @notices TABLE (notice_id int, notice_title nvarchar(200), notice_body nvarchar(max), modified_by int, modified_date datetime);
    INSERT INTO @notices
    SELECT notice_id, notice_title, notice_body, ISNULL(modified_by, 0), modified_date
    FROM dbo.notice
    WHERE deleted_flag = 0
      AND (notice_title LIKE N'%' + ISNULL(@search_text, N'') + N'%' OR notice_body LIKE N'%' + ISNULL(@search_text, N'') + N'%')
      AND (@start_date IS NULL OR modified_date >= @start_date)
      AND (@end_date IS NULL OR modified_date < DATEADD(day, 1, @end_date));
    DECLARE @rows int = CASE WHEN ISNULL(@page_row_count, 0) > 0 THEN @page_row_count ELSE 2147483647 END;
    DECLARE @skip int = CASE WHEN ISNULL(@page_number, 1) > 1 AND @rows < 2147483647 THEN (@page_number - 1) * @rows ELSE 0 END;
    SELECT notice_id, notice_title, notice_body, modified_by, modified_date
    FROM @notices ORDER BY modified_date DESC, notice_id DESC
    OFFSET @skip ROWS FETCH NEXT @rows ROWS ONLY;
    SELECT u.app_user_id, u.user_account, u.name, u.employee_number, u.organizational_unit_id, u.modified_date, u.deleted_flag
    FROM dbo.app_user u WHERE u.app_user_id IN (SELECT modified_by FROM @notices);
    SELECT (SELECT COUNT(*) FROM dbo.notice WHERE deleted_flag = 0) AS total_row_count,
           (SELECT COUNT(*) FROM @notices) AS filtered_row_count;
END
GO
CREATE PROCEDURE dbo.USP_Infra_GetNoticeByID
    @notice_id int
AS
BEGIN
    SET NOCOUNT ON;
    SELECT notice_id, notice_title, notice_body, ISNULL(modified_by, 0) AS modified_by, modified_date FROM dbo.notice WHERE notice_id = @notice_id;
    SELECT u.app_user_id, u.user_account, u.name, u.employee_number, u.organizational_unit_id, u.modified_date, u.deleted_flag
    FROM dbo.app_user u JOIN dbo.notice n ON n.modified_by = u.app_user_id WHERE n.notice_id = @notice_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_InsertNotice
    @notice_title nvarchar(200),
    @notice_body nvarchar(max),
    @app_user_id int,
    @o_notice_id int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.notice (notice_title, notice_body, created_by, modified_by) VALUES (@notice_title, @notice_body, @app_user_id, @app_user_id);
    SET @o_notice_id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE dbo.USP_Infra_UpdateNotice
    @notice_id int,
    @notice_title nvarchar(200),
    @notice_body nvarchar(max),
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.notice SET notice_title = @notice_title, notice_body = @notice_body, modified_by = @app_user_id, modified_date = GETDATE()
    WHERE notice_id = @notice_id;
END
GO
CREATE PROCEDURE dbo.USP_Infra_DeleteNotice
    @notice_id int,
    @app_user_id int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE dbo.notice SET deleted_flag = 1, modified_by = @app_user_id, modified_date = GETDATE() WHERE notice_id = @notice_id;
END
GO
