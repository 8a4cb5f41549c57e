/*
 * Turns menu rows from the DAL's DataSets into Menu objects and writes menu edits back through the
 * same DAL. The readers map result tables by position. For the full and per-user lists, table 0
 * holds top-level menus, table 1 holds second-level menus linked to them by parent_menu_id, and
 * table 2 holds either third-level menus or per-menu privileges. For a single menu, tables 0 to 3
 * hold the menu, its privilege, its last modifier and its translations. Add and update run the
 * menu write and every pending translation change in one TransactionScope, then tidy the
 * translation list and pick the display translation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;

namespace BELTATRO.Infra.Services
{
    /// <summary>
    /// 메뉴 서비스 클래스
    /// </summary>
    public class MenuService : IMenuService
    {
        /// <summary>
        /// 메뉴 DAL 객체
        /// </summary>
        private IMenuDAL _menuDAL;

        /// <summary>
        /// 메뉴수준 코드
        /// </summary>
        private MenuLevelCodes _menuLevelCodes;

        /// <summary>
        /// 문화권 코드
        /// </summary>
        private CultureCodes _cultureCodes;

        /// <summary>
        /// 필드값 속성 변경 Event Handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region << 생성자 메서드 >>

        /// <summary>
        /// 메뉴 서비스 생성자
        /// </summary>
        /// <param name="menuDAL">메뉴 DAL 객체</param>
        /// <param name="menuLevelCodes">메뉴수준 코드</param>
        /// <param name="cultureCodes">문화권 코드</param>
        public MenuService(IMenuDAL menuDAL
                         , MenuLevelCodes menuLevelCodes
                         , CultureCodes cultureCodes
                         )
        {
            // Every DataSet read in this class and every write goes through this DAL; the service
            // itself holds no menu data between calls.
            _menuDAL = menuDAL;
            // Used by each reader to turn a menu_level_id column into a code object through
            // List.Find, which yields null when no code has that CodeID rather than throwing.
            _menuLevelCodes = menuLevelCodes;
            // Used only by GetMenuByID, to turn each translation row's culture_id into a culture
            // code object; an unknown id leaves Culture null.
            _cultureCodes = cultureCodes;
        }

        #endregion

        #region << 메뉴 정보 처리 메서드 >>

        /// <summary>
        /// 모든 메뉴를 조회하는 메서드
        /// </summary>
        /// <returns>메뉴 컬렉션</returns>
        public ObservableCollection<Menu> GetAllMenus()
        {
            // 모든 메뉴를 보여주기 위하여
            DataSet ds = _menuDAL.GetAllMenus();

            // 모든 메뉴를 저장할 컬렉션
            ObservableCollection<Menu> myMenuGroups = new ObservableCollection<Menu>();

            // Top-level menus come from the first table; Field<int> throws InvalidCastException on
            // a DBNull in menu_id, menu_level_id or display_order, so these columns must be
            // filled. ParentMenuID is not set for this level.
            if (ds.Tables.Count >= 1 )
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_level_group_dt = ds.Tables[0];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_level_group_dt.Rows)
                {
                    // 메뉴 level 1 인스턴스 생성
                    Menu menu1 = new Menu()
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                        MenuTranslation = row.Field<string>("menu_translation"),
                        DisplayOrder = row.Field<int>("display_order"),
                        IconPath = row.Field<string>("icon_path")
                    };

                    // 메뉴 level 1 컬렉션에 추가
                    myMenuGroups.Add(menu1);
                }
            }

            // 메뉴 level 2 컬렉션 생성
            ObservableCollection<Menu> menuGroups = new ObservableCollection<Menu>();

            // Second-level rows are linked by parent_menu_id. For example, a row with menu_id 12
            // and parent_menu_id 3 is appended to NextLevelMenus of every top-level menu whose
            // MenuID is 3, and that menu gets HasChild = true. A row whose parent is absent is
            // kept in menuGroups but reaches no returned menu.
            if (ds.Tables.Count >= 2)
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_level_grop_menu_title_dt = ds.Tables[1];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_level_grop_menu_title_dt.Rows)
                {
                    // 메뉴 level 2 인스턴스 생성
                    Menu menu2 = new Menu()
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                        MenuTranslation = row.Field<string>("menu_translation"),
                        ParentMenuID = row.Field<int>("parent_menu_id"),
                        DisplayOrder = row.Field<int>("display_order"),
                        IconPath = row.Field<string>("icon_path")
                    };
            
                    // 메뉴 level 1의 Child인 경우 level 1 메뉴에 하부 메뉴로 추가
                    myMenuGroups.Where(m1 => m1.MenuID == menu2.ParentMenuID).ToList().ForEach(m => { m.NextLevelMenus.Add(menu2); m.HasChild = true; } );

                    // 메뉴 level 2 컬렉션에 추가
                    menuGroups.Add(menu2);
                }
            }

            // 컬렉션을 Data Table로 변환
            if (ds.Tables.Count >= 3)
            {
                // Data Table로 변환
                DataTable menu_dt = ds.Tables[2];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_dt.Rows)
                {
                    // 메뉴 level 3 인스턴스 생성
                    Menu menu3 = new Menu()
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                        MenuTranslation = row.Field<string>("menu_translation"),
                        ParentMenuID = row.Field<int>("parent_menu_id"),
                        DisplayOrder = row.Field<int>("display_order"),
                        IconPath = row.Field<string>("icon_path")
                    };

                    // 메뉴 level 2의 Child인 경우 level 2 메뉴에 하부 메뉴로 추가
                    menuGroups.Where(m1 => m1.MenuID == menu3.ParentMenuID).ToList().ForEach(m => { m.NextLevelMenus.Add(menu3); m.HasChild = true; } );
                }
            }

            // Only the top-level collection is returned; second- and third-level menus are
            // reachable solely through NextLevelMenus, so table 0 must be loaded for anything to
            // appear.
            return myMenuGroups;
        }

        /// <summary>
        /// 내 메뉴를 조회하는 메서드
        /// </summary>
        /// <param name="loginUser">로그인 계정</param>
        /// <returns>메뉴 컬렉션</returns>
        public ObservableCollection<Menu> GetMyMenus(ILoginUser loginUser)
        {
            // 사용자 권한 대한 모든 메뉴를 보여주기 위하여 DataSet에 자료 저장후 변수 저장
            DataSet ds = _menuDAL.GetMyMenus(loginUser.AppUserID);

            // 모든 메뉴를 저장할 컬렉션
            ObservableCollection<Menu> myMenuGroups = new ObservableCollection<Menu>();

            // Same top-level mapping as GetAllMenus, but the rows come from the DAL query for the
            // given AppUserID, so the tree holds only the menus that query yields for that user.
            if (ds.Tables.Count >= 1 )
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_level_group_dt = ds.Tables[0];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_level_group_dt.Rows)
                {
                    // 메뉴 level 1 인스턴스 생성
                    Menu menu1 = new Menu()
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                        MenuTranslation = row.Field<string>("menu_translation"),
                        DisplayOrder = row.Field<int>("display_order"),
                        IconPath = row.Field<string>("icon_path")
                    };

                    // 메뉴 level 1 컬렉션에 추가
                    myMenuGroups.Add(menu1);
                }
            }

            // 메뉴 level 2 컬렉션 생성
            ObservableCollection<Menu> menuGroups = new ObservableCollection<Menu>();

            // Second-level menus attach to their top-level parent exactly as in GetAllMenus: each
            // matching parent receives the menu in NextLevelMenus and HasChild = true.
            if (ds.Tables.Count >= 2)
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_level_grop_menu_title_dt = ds.Tables[1];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_level_grop_menu_title_dt.Rows)
                {
                    // 메뉴 level 2 인스턴스 생성
                    Menu menu2 = new Menu()
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                        MenuTranslation = row.Field<string>("menu_translation"),
                        ParentMenuID = row.Field<int>("parent_menu_id"),
                        DisplayOrder = row.Field<int>("display_order"),
                        IconPath = row.Field<string>("icon_path")
                    };
            
                    // 메뉴 level 1의 Child인 경우 level 1 메뉴에 하부 메뉴로 추가
                    myMenuGroups.Where(m1 => m1.MenuID == menu2.ParentMenuID).ToList().ForEach(m => { m.NextLevelMenus.Add(menu2); m.HasChild = true; } );

                    // 메뉴 level 2 컬렉션에 추가
                    menuGroups.Add(menu2);
                }
            }

            // Here the third table carries privilege rows rather than third-level menus, so the
            // tree returned is at most two levels deep and privileges land on second-level menus
            // only.
            if (ds.Tables.Count >= 3)
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_dt = ds.Tables[2];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_dt.Rows)
                {
                    // 메뉴에 권한 할당
                    var privilege = new Privilege()
                    {
                        PrivilegeID = row.Field<int>("privilege_id"),
                        PrivilegeName = row.Field<string>("privilege_name"),
                        ViewName = row.Field<string>("view_name"),
                    };
                    // Every second-level menu whose MenuID equals the row's menu_id gets this
                    // Privilege instance; if several rows share a menu_id, the last row read is
                    // the one that stays.
                    menuGroups.Where(m1 => m1.MenuID == row.Field<int>("menu_id")).ToList().ForEach(m => { m.Privilege = privilege; });
                }
            }

            // Top-level menus with privilege-bearing children are returned; a top-level menu with
            // no matching second-level rows is still included with an empty child list.
            return myMenuGroups;
        }

        /// <summary>
        /// 메뉴를 조회하는 메서드
        /// </summary>
        /// <param name="menuID">메뉴 ID</param>
        /// <returns>메뉴</returns>
        public Menu GetMenuByID(int menuID)
        {
            // 메뉴 변수
            Menu menu = null;

            // 수정자 변수 (다른 사용자가 수정한 경우도  확인하여 동시성을 제어하기 위함)
            AppUser lastModifier = null;

            // 메뉴ID에 해당하는 자료를 조회하여 메뉴 변수에 할당
            DataSet ds = _menuDAL.GetMenuByID(menuID);
            
            // If the DAL returns no tables at all, none of these blocks run and the method returns
            // null.
            if (ds.Tables.Count >= 1)
            {
                // The first table is the menu itself; only its first row is used.
                DataTable menu_dt = ds.Tables[0];

                // Although written as a loop, the break below ends it after one row, so extra rows
                // for the same id are ignored.
                foreach (DataRow row in menu_dt.Rows)
                {
                    // Unlike the list readers, MenuTranslation is not filled here; the per-culture
                    // translations are loaded into MenuTranslationList from the fourth table
                    // instead.
                    menu = new Menu
                    {
                        MenuID = row.Field<int>("menu_id"),
                        MenuLevel = _menuLevelCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("menu_level_id")),
                        MenuTitle = row.Field<string>("menu_title"),
                        MenuDescription = row.Field<string>("description"),
                     };
                     
                     // parent_menu_id is checked for DBNull first because Field<int> would throw
                     // on it; a top-level menu therefore ends up with ParentMenuID null.
                     if ( Convert.IsDBNull( row["parent_menu_id"]))
                     {
                         menu.ParentMenuID = null;
                     }
                     else
                     {
                         menu.ParentMenuID = row.Field<int>("parent_menu_id");
                     }

                    // display_order, created_date and modified_date are read as non-nullable
                    // types, so a DBNull in any of them throws InvalidCastException.
                    menu.DisplayOrder = row.Field<int>("display_order");
                    menu.IconPath = row.Field<string>("icon_path");
                    menu.CreatedDate = row.Field<DateTime>("created_date");
                    menu.ModifiedDate = row.Field<DateTime>("modified_date");
                    // Stops after the first row; see the loop above.
                    break;
                }
            }

            // 컬렉션을 Data Table로 변환
            if ( ds.Tables.Count >= 2)
            {
                // Data Table로 변환
                DataTable privilege_dt = ds.Tables[1];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in privilege_dt.Rows)
                {
                    // 메뉴에 권한 할당
                    menu.Privilege = new Privilege()
                    {
                        PrivilegeID = row.Field<int>("privilege_id"),
                        PrivilegeName = row.Field<string>("privilege_name"),
                        ViewName = row.Field<string>("view_name"),
                        PrivilegeDescription = row.Field<string>("description"),
                    };
                    // Only the first privilege row is applied, so a menu carries at most one
                    // Privilege.
                    break;
                }
            }

            // The third table holds the user who last changed the menu; when it has no rows,
            // ModifiedBy is left as it was on the new Menu.
            if ( ds.Tables.Count >= 3)
            {
                DataTable user_dt = ds.Tables[2];

                if (user_dt.Rows.Count >= 1)
                {
                     // The AppUser is attached to the menu before its fields are set; because it
                     // is the same object, the assignments below are visible through
                     // menu.ModifiedBy.
                     lastModifier = new AppUser();
                     menu.ModifiedBy = lastModifier;

                     // Only the first user row is read.
                     DataRow row = user_dt.Rows[0];
                    lastModifier.AppUserID = row.Field<int>("app_user_id");
                    lastModifier.UserAccount = row.Field<string>("user_account");
                    lastModifier.Name = row.Field<string>("name");
                    lastModifier.Email = row.Field<string>("email");
                    lastModifier.EmployeeNumber = row.Field<string>("employee_number");
                    // deleted_flag is read as a non-nullable bool, so the column must not be
                    // DBNull.
                    lastModifier.DeletedFlag = row.Field< bool>("deleted_flag");
                }
            }

            // All rows of the fourth table become MenuTranslation entries, each with its culture
            // resolved through the culture code list.
            if ( ds.Tables.Count >= 4)
            {
                // 컬렉션을 Data Table로 변환
                DataTable menu_translation_dt = ds.Tables[3];

                // Data Table에서 자료를 가져오기
                foreach (DataRow row in menu_translation_dt.Rows)
                {
                    // 메뉴 번역 리스트에 추가
                    menu.MenuTranslationList.Add(
                        new MenuTranslation()
                        {
                            MenuTranslationID = row.Field<int>("menu_translation_id"),
                            MenuID = row.Field<int>("menu_id"),
                            Culture = _cultureCodes.ListOfCodes.ToList().Find(c => c.CodeID == row.Field<int>("culture_id")),
                            Translation = row.Field<string>("menu_translation")
                        }
                    );
                }
            }

            // Returns the menu with privilege, last modifier and translation list filled from
            // whichever of the four tables the DAL supplied.
            return menu;
        }

        /// <summary>
        /// 메뉴를 추가하는 메서드
        /// </summary>
        /// <param name="menu">메뉴 정보</param>
        /// <param name="loginUser">생성자</param>
        /// <returns>메뉴 ID</returns>
        public int AddMenu(Menu menu, ILoginUser loginUser)
        {
            // Declared outside the scope so the new id can still be returned after the
            // TransactionScope is disposed.
            int menu_id;

            // Connections that enlist in this ambient transaction commit only if Complete below is
            // reached; an exception from any insert or delete leaves the scope uncompleted and
            // their work is rolled back together. menu.MenuLevel must be set, as its CodeID is
            // read unguarded, while a null Privilege passes a null PrivilegeID.
            using ( TransactionScope transaction = new TransactionScope() )
            {
                // 메뉴 테이블에 추가
                menu_id = _menuDAL.InsertMenu(menu.MenuLevel.CodeID,
                                              menu.MenuTitle,
                                              menu.MenuDescription,
                                              menu.Privilege?.PrivilegeID,
                                              menu.ParentMenuID,
                                              menu.DisplayOrder,
                                              menu.IconPath,
                                              loginUser.AppUserID);

                // 새로운 메뉴ID를 메뉴 정보에 저장
                menu.MenuID = menu_id;

                // 상위 메뉴의 하위 메뉴에 새로 추가된 메뉴 저장
                if ( menu.ParentMenu != null )
                {
                    // Appends the new menu to its parent's in-memory child list so a tree already
                    // held by the caller shows it without reloading. The id assigned just above is
                    // needed first, because the translation inserts below use menu.MenuID.
                    menu.ParentMenu.NextLevelMenus.Add(menu);
                }

                // 메뉴 번역 리스트에서 추가/수정/삭제에 따른 SQL 실행과 반영
                if ( menu.MenuTranslationList != null && menu.MenuTranslationList.Count > 0 )
                {
                    // Only Add and Delete entries cause a DAL call here; entries with any other
                    // Action are left untouched.
                    foreach(MenuTranslation menuTranslation in menu.MenuTranslationList)
                    {
                        // 추가
                        if (menuTranslation.Action == ListAction.Add)
                        {
                            // Each added translation is inserted under the id that InsertMenu just
                            // returned.
                            _menuDAL.AddMenuTranslation(menu.MenuID, menuTranslation.Culture.CodeID, menuTranslation.Translation, loginUser.AppUserID);
                        }
                        // 삭제
                        else if (menuTranslation.Action == ListAction.Delete)
                        {
                            // Deleted entries are removed by their own MenuTranslationID, not by
                            // menu and culture.
                            _menuDAL.DeleteMenuTranslation(menuTranslation.MenuTranslationID);
                        }
                    }

                    // 추가 상태 초기화, 삭제 대상 제거
                    foreach (MenuTranslation menuTranslation in menu.MenuTranslationList.ToList())
                    {
                        // The loop walks a ToList copy because removing items from the collection
                        // while enumerating it directly would throw InvalidOperationException.
                        // Saved additions become Normal; deleted entries leave the list, so it
                        // matches what was written.
                        if (menuTranslation.Action == ListAction.Add)
                            menuTranslation.Action = ListAction.Normal;
                        else if (menuTranslation.Action == ListAction.Delete)
                            menu.MenuTranslationList.Remove(menuTranslation);
                    }
                }

                // 번역 값이 없는 경우 메뉴명의 값을 사용
                MenuTranslation translate = null;
                // Picks the display text. For example, with entries for two cultures where one
                // CodeName equals Culture.culture, that entry's Translation is used; with no match
                // or an empty list, MenuTitle is used.
                if (menu.MenuTranslationList.Count > 0)
                {
                    // SingleOrDefault throws InvalidOperationException if two entries share the
                    // matching culture, which would also roll back the scope.
                    translate = menu.MenuTranslationList.Where(m => m.Culture.CodeName == Culture.culture)?.SingleOrDefault();
                }
                if (translate is null) 
                    menu.MenuTranslation = menu.MenuTitle;
                else
                    menu.MenuTranslation = translate.Translation;

                // 트랜잭션 제어
                transaction.Complete();
            }

            // The id generated by InsertMenu, also stored in menu.MenuID.
            return menu_id;
        }

        /// <summary>
        /// 메뉴를 수정하는 메서드
        /// </summary>
        /// <param name="menu">메뉴 정보</param>
        /// <param name="loginUser">생성자</param>
        public void UpdateMenu(Menu menu, ILoginUser loginUser)
        {
            // The menu update and every translation change commit together when Complete is
            // reached, or roll back together if any call throws. MenuLevel must be non-null here
            // as well.
            using (TransactionScope transaction = new TransactionScope())
            {
                // 메뉴 테이블 수정
                _menuDAL.UpdateMenu(menu.MenuID, 
                                    menu.MenuLevel.CodeID,
                                    menu.MenuTitle,
                                    menu.MenuDescription,
                                    menu.Privilege?.PrivilegeID,
                                    menu.ParentMenuID,
                                    menu.DisplayOrder,
                                    menu.IconPath,
                                    loginUser.AppUserID);

                // 메뉴 번역 리스트에서 추가/수정/삭제에 따른 SQL 실행과 반영
                if ( menu.MenuTranslationList != null && menu.MenuTranslationList.Count > 0 )
                {
                    // Unlike AddMenu, this loop also handles Update entries, so edits to existing
                    // translations are written.
                    foreach(MenuTranslation menuTranslation in menu.MenuTranslationList)
                    {
                        // 추가
                        if (menuTranslation.Action == ListAction.Add)
                        {
                            // New translations are inserted under the existing menu.MenuID.
                            _menuDAL.AddMenuTranslation(menu.MenuID, menuTranslation.Culture.CodeID, menuTranslation.Translation, loginUser.AppUserID);
                        }
                        // 삭제
                        else if (menuTranslation.Action == ListAction.Delete)
                        {
                            // Deleted translations are removed by MenuTranslationID.
                            _menuDAL.DeleteMenuTranslation(menuTranslation.MenuTranslationID);

                        }
                        // 수정
                        else if (menuTranslation.Action == ListAction.Update)
                        {
                            // Changed translations are rewritten in place, keeping their
                            // MenuTranslationID and sending the current culture and text.
                            _menuDAL.UpdateMenuTranslation(menuTranslation.MenuTranslationID, menu.MenuID, menuTranslation.Culture.CodeID, menuTranslation.Translation, loginUser.AppUserID);
                        }
                    }

                    // 추가 상태 초기화, 삭제 대상 제거
                    foreach (MenuTranslation menuTranslation in menu.MenuTranslationList.ToList())
                    {
                        // Walks a ToList copy so entries can be removed during the pass. Only Add
                        // entries are reset to Normal; Update entries keep their Action value, and
                        // Delete entries are dropped from the list.
                        if (menuTranslation.Action == ListAction.Add)
                            menuTranslation.Action = ListAction.Normal;
                        else if (menuTranslation.Action == ListAction.Delete)
                            menu.MenuTranslationList.Remove(menuTranslation);
                    }
                }

                // 번역 값이 없는 경우 메뉴명의 값을 사용
                MenuTranslation translate = null;
                // The display translation is chosen again after the edit, so a changed title or
                // translation for the current culture is reflected on the object.
                if (menu.MenuTranslationList.Count > 0)
                {
                    // Matches on Culture.culture; two entries with that CodeName make
                    // SingleOrDefault throw before Complete, so the whole update rolls back.
                    translate = menu.MenuTranslationList.Where(m => m.Culture.CodeName == Culture.culture)?.SingleOrDefault();
                }
                // Falls back to MenuTitle when no translation matches.
                if (translate is null) 
                    menu.MenuTranslation = menu.MenuTitle;
                else
                    menu.MenuTranslation = translate.Translation;

                // 트랜잭션 제어
                transaction.Complete();
            }
        }

        /// <summary>
        /// 메뉴를 삭제하는 메서드
        /// </summary>
        /// <param name="menuID">메뉴 ID</param>
        public void DeleteMenu(int menuID)
        {
            // Passes the id straight to the DAL without a TransactionScope or any translation
            // handling, so what happens to child menus and translations is decided by the DAL.
            _menuDAL.DeleteMenu(menuID);
        }

        #endregion
    }
}
