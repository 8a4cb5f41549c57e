/*
 * Maps query results from the code data layer into Code and CodeType models for the UI, and writes
 * codes and their translations back. Each reader takes a DataSet from _codeDAL, reads named
 * columns from its tables, and builds either an ObservableCollection or a single model.
 * GetCodeByID combines up to three result tables into one Code with its modifier and translations,
 * and resolves cultures through the injected CultureCodes list. AddCode and UpdateCode send the
 * code row and each pending translation change inside one TransactionScope, then reset the
 * in-memory translation list so its Action flags match what was stored. DeleteCode and addCodeType
 * are single pass-through calls with no transaction.
 */
using BELTATRO.Core.Codes;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;

namespace BELTATRO.Infra.Services {
    public class CodeService : ICodeService {
        ICodeDAL _codeDAL;
        /// <summary>
        /// Culture lookup list that GetCodeByID uses to turn a stored culture_id into the matching
        /// Code object from its ListOfCodes.
        /// </summary>
        CultureCodes _cultureCodes;
        public event PropertyChangedEventHandler PropertyChanged;

        public CodeService(ICodeDAL codeDAL, CultureCodes cultureCodes) {
            _codeDAL = codeDAL;
            _cultureCodes = cultureCodes;
        }


        /// <summary>
        /// Reads every row of the first returned table, so an empty table gives an empty
        /// collection; a DBNull in a non-nullable column such as is_editable or modified_date makes
        /// Field&lt;T&gt; throw.
        /// </summary>
        public ObservableCollection<CodeType> GetCodeTypes() {
            ObservableCollection<CodeType> codeTypeList = new ObservableCollection<CodeType> { };
            DataSet dataSet = _codeDAL.GetCodeTypes();
            DataTable dataTable = dataSet.Tables[0];

            foreach (DataRow dataRow in dataTable.Rows) {
                codeTypeList.Add(new CodeType() {
                    CodeTypeID = dataRow.Field<int>("code_type_id"),
                    CodeTypeName = dataRow.Field<string>("code_type_name"),
                    CodeTypeDescription = dataRow.Field<string>("code_type_description"),
                    IsEditable = dataRow.Field<bool>("is_editable"),
                    ModifiedDate = dataRow.Field<DateTime>("modified_date")
                });
            }


            return codeTypeList;
        }

        /// <summary>
        /// codeType must not be null because its ID is read directly, while a null subCodeType is
        /// passed on as a null filter. Each result row becomes one Code whose sub type name and
        /// translation are flat strings, not objects.
        /// </summary>
        public ObservableCollection<Code> GetCodes(CodeType codeType, CodeType subCodeType, string searchText, bool chkDelete) {
            ObservableCollection<Code> codes = new ObservableCollection<Code> { };
            DataSet dataSet = _codeDAL.GetCodes(codeType.CodeTypeID, subCodeType?.CodeTypeID, searchText, chkDelete);
            DataTable dataTable = dataSet.Tables[0];

            foreach (DataRow dataRow in dataTable.Rows) {
                codes.Add(new Code() {
                    CodeID = dataRow.Field<int>("code_id"),
                    CodeName = dataRow.Field<string>("code_name"),
                    CodeDescription = dataRow.Field<string>("code_description"),
                    SubCodeTypeName = dataRow.Field<string>("code_sub_type_name"),
                    CodeTranslation = dataRow.Field<string>("code_translation"),
                    ModifiedDate = dataRow.Field<DateTime>("modified_date")
                });
            }

            return codes;
        }

        /// <summary>
        /// Reads up to three tables in order: the code row, its last modifier and its translations.
        /// Each later table is read only if the DataSet has that many tables, and code stays null
        /// when the first table is missing or has no rows.
        /// </summary>
        public Code GetCodeByID(int codeID) {
            Code code = null;
            AppUser appUser = null;
            DataSet dataSet = _codeDAL.GetCodeByID(codeID);
            if (dataSet.Tables.Count >= 1) {   // code가 있으면
                DataTable dataTable = dataSet.Tables[0];
                // Only the first row is used; the break makes any further rows be ignored.
                foreach (DataRow dataRow in dataTable.Rows) {
                    code = new Code();
                    code.CodeID = dataRow.Field<int>("code_id");
                    code.CodeName = dataRow.Field<string>("code_name");
                    code.CodeDescription = dataRow.Field<string>("code_description");
                    // code_sub_type_id is read as int? so a code without a sub type maps to null,
                    // while the other columns are read as non-nullable.
                    code.SubCodeTypeID = dataRow.Field<int?>("code_sub_type_id");
                    code.DeletedFlag = dataRow.Field<bool>("deleted_flag");
                    code.CreatedDate = dataRow.Field<DateTime>("created_date");
                    code.ModifiedDate = dataRow.Field<DateTime>("modified_date");
                    break;
                }
            }

            if (dataSet.Tables.Count >= 2) {   // 변경자가 있으면
                DataTable dataTable = dataSet.Tables[1];
                if (dataTable.Rows.Count >= 1) {
                    appUser = new AppUser();
                    // The AppUser is attached before its fields are filled; because it is the same
                    // object, the assignments below still show up on code.ModifiedBy.
                    code.ModifiedBy = appUser;
                    // Only the first modifier row is read, even if the table has more.
                    DataRow dataRow = dataTable.Rows[0];
                    appUser.AppUserID = dataRow.Field<int>("app_user_id");
                    appUser.UserAccount = dataRow.Field<string>("user_account");
                    appUser.Name = dataRow.Field<string>("name");
                    appUser.Email = dataRow.Field<string>("email");
                    appUser.EmployeeNumber = dataRow.Field<string>("employee_number");
                    appUser.DeletedFlag = dataRow.Field<bool>("deleted_flag");
                }
            }

            if (dataSet.Tables.Count >= 3) {    // codeTranslation이 있으면
                DataTable dataTable = dataSet.Tables[2];
                if (dataTable.Rows.Count >= 1) {
                    foreach (DataRow dataRow in dataTable.Rows) {
                        code.CodeTranslationList.Add(new CodeTranslation() {
                            CodeTranslationID = dataRow.Field<int>("code_translation_id"),
                            CodeID = dataRow.Field<int>("code_id"),
                            Culture = _cultureCodes.ListOfCodes.ToList<Code>().Find(c => c.CodeID == dataRow.Field<int>("culture_id")),
                            Translation = dataRow.Field<string>("code_translation")
                        });
                    }
                }
            }
            return code;
        }

        /// <summary>
        /// Uses the same column mapping as GetCodeTypes, applied to the rows
        /// _codeDAL.GetSubCodeTypes returns for codeTypeId.
        /// </summary>
        public ObservableCollection<CodeType> GetSubCodeTypes(int codeTypeId) {
            ObservableCollection<CodeType> codeTypeList = new ObservableCollection<CodeType> { };
            DataSet dataSet = _codeDAL.GetSubCodeTypes(codeTypeId);
            DataTable dataTable = dataSet.Tables[0];

            foreach (DataRow dataRow in dataTable.Rows) {
                codeTypeList.Add(new CodeType() {
                    CodeTypeID = dataRow.Field<int>("code_type_id"),
                    CodeTypeName = dataRow.Field<string>("code_type_name"),
                    CodeTypeDescription = dataRow.Field<string>("code_type_description"),
                    IsEditable = dataRow.Field<bool>("is_editable"),
                    ModifiedDate = dataRow.Field<DateTime>("modified_date")
                });
            }


            return codeTypeList;
        }

        /// <summary>
        /// Inserts the code, then applies each translation's pending Action inside one
        /// TransactionScope. If any DAL call throws, Complete is never reached and disposing the
        /// scope rolls back, as far as the DAL connections enlist in the ambient transaction.
        /// entity.CodeType must be set; SubCodeType may be null.
        /// </summary>
        public int AddCode(Code entity, ILoginUser loginUser) {
            using (TransactionScope scope = new TransactionScope()) {
                int code = _codeDAL.InsertCode(entity.CodeName, entity.CodeDescription, entity.CodeType.CodeTypeID, entity.SubCodeType?.CodeTypeID, entity.DeletedFlag, loginUser.AppUserID);
                // Must come before the translation loop, because InsertCodeTranslation takes
                // entity.CodeID.
                entity.CodeID = code;


                if (entity.CodeTranslationList != null && entity.CodeTranslationList.Count > 0) {

                    foreach (var item in entity.CodeTranslationList) {
                        // Items marked Update or None are not sent to the data layer here; only
                        // Add and Remove are handled.
                        if (item.Action == BELTATRO.Core.Classes.ListAction.Add) {
                            int codeTranslation = 0;
                            codeTranslation = _codeDAL.InsertCodeTranslation(entity.CodeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            // A returned ID of 0 is treated as no ID, so the item keeps its
                            // previous CodeTranslationID.
                            if (codeTranslation != 0)
                                item.CodeTranslationID = codeTranslation;
                        }
                        else if (item.Action == BELTATRO.Core.Classes.ListAction.Remove) {
                            _codeDAL.DeleteCodeTranslation(item.CodeTranslationID);
                        }
                    }

                    // This second pass runs only after every DAL call succeeded. It iterates a
                    // ToList snapshot because removing from the ObservableCollection during its
                    // own foreach would throw. Example: [A:Add, B:Remove, C:None] ends as [A:None,
                    // C:None].
                    foreach (var item in entity.CodeTranslationList.ToList()) {
                        if (item.Action == BELTATRO.Core.Classes.ListAction.Add) {
                            item.Action = BELTATRO.Core.Classes.ListAction.None;

                        }
                        else if (item.Action == BELTATRO.Core.Classes.ListAction.Remove) {
                            entity.CodeTranslationList.Remove(item);
                        }
                    }
                }


                // Commits the transaction; the returned value is the ID that InsertCode gave back.
                scope.Complete();
                return code;
            }
        }

        /// <summary>
        /// Follows the same two-pass flow as AddCode, but also sends Update items to
        /// UpdateCodeTranslation with the entity's CodeID. The second pass resets only Add and
        /// drops only Remove, so Update items keep their Update flag afterwards.
        /// </summary>
        public void UpdateCode(Code entity, ILoginUser loginUser) {
            using (TransactionScope scope = new TransactionScope()) {
                _codeDAL.UpdateCode(entity.CodeID, entity.CodeName, entity.CodeDescription, entity.CodeType.CodeTypeID, entity.SubCodeType?.CodeTypeID, entity.DeletedFlag, loginUser.AppUserID);

                if (entity.CodeTranslationList != null && entity.CodeTranslationList.Count > 0) {

                    foreach (var item in entity.CodeTranslationList) {
                        if (item.Action == BELTATRO.Core.Classes.ListAction.Add) {
                            int codeTranslation = _codeDAL.InsertCodeTranslation(entity.CodeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            if (codeTranslation != 0)
                                item.CodeTranslationID = codeTranslation;

                        }
                        else if (item.Action == BELTATRO.Core.Classes.ListAction.Update) {
                            _codeDAL.UpdateCodeTranslation(item.CodeTranslationID, entity.CodeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                        }
                        else if (item.Action == BELTATRO.Core.Classes.ListAction.Remove) {
                            _codeDAL.DeleteCodeTranslation(item.CodeTranslationID);

                        }
                    }

                    foreach (var item in entity.CodeTranslationList.ToList()) {
                        if (item.Action == BELTATRO.Core.Classes.ListAction.Add) {
                            item.Action = BELTATRO.Core.Classes.ListAction.None;

                        }
                        else if (item.Action == BELTATRO.Core.Classes.ListAction.Remove) {
                            entity.CodeTranslationList.Remove(item);
                        }
                    }



                }


                scope.Complete();
            }
        }

        /// <summary>
        /// Not wrapped in a TransactionScope; only the code ID and the acting user's ID are passed
        /// on.
        /// </summary>
        public void DeleteCode(Code entity, ILoginUser loginUser) {
            _codeDAL.DeleteCode(entity.CodeID, loginUser.AppUserID);
        }

        /// <summary>
        /// Takes only the first matching row and returns null when no row matches the name.
        /// </summary>
        public CodeType GetCodeTypeByName(string codeTypeName) {

            CodeType codeType = null;
            DataSet dataSet = _codeDAL.GetCodeTypeByName(codeTypeName);
            DataTable dataTable = dataSet.Tables[0];


            foreach (DataRow dataRow in dataTable.Rows) {
                codeType = new CodeType() {
                    CodeTypeID = dataRow.Field<int>("code_type_id"),
                    CodeTypeName = dataRow.Field<string>("code_type_name"),
                    CodeTypeDescription = dataRow.Field<string>("code_type_description"),
                    IsEditable = dataRow.Field<bool>("is_editable"),
                    ModifiedDate = dataRow.Field<DateTime>("modified_date")
                };

                break;
            }

            return codeType;
        }

        /// <summary>
        /// Passes a null parent ID when ParentCodeType is unset, and returns the ID that
        /// InsertCodeType reports, unchanged.
        /// </summary>
        public int addCodeType(CodeType codeType, ILoginUser loginUser) {
            int codeTypeId = _codeDAL.InsertCodeType(codeType.CodeTypeName, codeType.CodeTypeDescription, codeType.IsPrimary, codeType.IsEditable, codeType.ParentCodeType?.CodeTypeID, loginUser.AppUserID);

            return codeTypeId;
        }
    }
}
