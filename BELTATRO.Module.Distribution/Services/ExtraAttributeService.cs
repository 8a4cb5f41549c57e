/*
 * Maps extra attributes and their values between the data layer's DataSets and observable model
 * objects, and writes edits back through the same data layer. Read methods make one DAL query
 * each, walk the table rows, and turn foreign key ids into the shared code objects (groups, value
 * types, cultures) from the injected code lists. The by-ID reads take up to three result tables in
 * a fixed order: the record, the user who last changed it, then its translations. Add and update
 * methods save the parent row first and then apply each translation's pending ListAction inside
 * one TransactionScope. Afterwards they reset the in-memory translation list to match what was
 * written.
 */
using BELTATRO.Core.Classes;
using BELTATRO.Core.Codes;
using BELTATRO.Core.Distribution.Interfaces;
using BELTATRO.Core.Distribution.Models;
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Transactions;
using System.ComponentModel;

namespace BELTATRO.Module.Distribution.Services
{
    /// <summary>
    /// Converts data in both directions. The view layer works with ObservableCollection and model
    /// objects, and the DAL works with DataSet, so every method here either builds models from rows
    /// or passes model fields as plain arguments.
    /// </summary>
    public class ExtraAttributeService : IExtraAttributeService
    {
        /// <summary>
        /// Static, so every instance of the service uses whichever DAL the most recent constructor
        /// call stored.
        /// </summary>
        static IExtraAttributeDAL _extraAttributeDAL;
        /// <summary>
        /// Lookup table for culture codes, searched by CodeID when translation rows are mapped in
        /// the by-ID reads.
        /// </summary>
        private readonly CultureCodes _cultureCodes;
        /// <summary>
        /// Lookup table for group codes, searched by CodeID so each attribute refers to an existing
        /// code object rather than a new one.
        /// </summary>
        private readonly ExtraAttributeGroupCodes _extraAttributeGroupCodes;
        /// <summary>
        /// Lookup table for value type codes, searched by CodeID in the same way as the group
        /// codes.
        /// </summary>
        private readonly ExtraAttributeValueTypeCodes _extraAttributeValueTypeCodes;


        public event PropertyChangedEventHandler PropertyChanged;

        public ExtraAttributeService(IExtraAttributeDAL extraAttributeDAL, CultureCodes cultureCodes, ExtraAttributeGroupCodes extraAttributeGroupCodes, ExtraAttributeValueTypeCodes extraAttributeValueTypeCodes)
        {
            _extraAttributeDAL = extraAttributeDAL;
            _cultureCodes = cultureCodes;
            _extraAttributeGroupCodes = extraAttributeGroupCodes;
            _extraAttributeValueTypeCodes = extraAttributeValueTypeCodes;
        }

        /// <summary>
        /// Builds the attribute list for a grid. The deletedFlag is passed unchanged to the DAL,
        /// which decides the filtering. Deleted flag, created date and modifier are not read here;
        /// GetExtraAttributeByID fills those.
        /// </summary>
        public ObservableCollection<ExtraAttribute> GetExtraAttributes(bool? deletedFlag)
        {
            ObservableCollection<ExtraAttribute> extraAttributes = new ObservableCollection<ExtraAttribute>();
            DataSet dsExtraAttributes = _extraAttributeDAL.GetExtraAttributes(deletedFlag);
            // Only the first table is read, so the DataSet must contain at least one table.
            DataTable dtExtraAttributes = dsExtraAttributes.Tables[0];
            foreach (DataRow row in dtExtraAttributes.Rows)
            {
                // For each row, ToList copies the code list and Find scans it once for the group
                // and once for the value type. Find returns the default value, null for a class,
                // when no CodeID matches. Row.Field with a non-nullable type such as int or bool
                // throws on a database null, so those columns must always hold a value.
                extraAttributes.Add(new ExtraAttribute()
                {
                    ExtraAttributeID = row.Field<int>("extra_attribute_id"),
                    ExtraAttributeName = row.Field<string>("extra_attribute_name"),
                    Translation = row.Field<string>("translation"),
                    ExtraAttributeDescription = row.Field<string>("extra_attribute_description"),
                    ExtraAttributeGroup = _extraAttributeGroupCodes.ListOfCodes.ToList()
                    .Find((c) => c.CodeID == row.Field<int?>("extra_attribute_group_id")),
                    ExtraAttributeValueType = _extraAttributeValueTypeCodes.ListOfCodes.ToList()
                    .Find((c) => c.CodeID == row.Field<int>("extra_attribute_value_type_id")),
                    NumberOfLines = row.Field<int?>("number_of_lines"),
                    DecimalPosition = row.Field<int?>("decimal_position"),
                    UnitText = row.Field<string>("unit_text"),
                    CheckBoxDefaultValue = row.Field<bool>("checkbox_default_value"),
                    ModifiedDate = row.Field<DateTime>("modified_date")
                });
            }
            return extraAttributes;
        }

        /// <summary>
        /// Loads the values that belong to one attribute, optionally narrowed by searchText. The
        /// caller must pass a non-null attribute, because only its ExtraAttributeID goes to the
        /// query.
        /// </summary>
        public ObservableCollection<ExtraAttributeValue> GetExtraAttributeValues(ExtraAttribute extraAttribute, string searchText, bool? deletedFlag)
        {
            ObservableCollection<ExtraAttributeValue> extraAttributeValues = new ObservableCollection<ExtraAttributeValue>();
            DataSet dsExtraAttributeValues = _extraAttributeDAL.GetExtraAttributeValues(extraAttribute.ExtraAttributeID, searchText, deletedFlag);
            DataTable dtExtraAttributeValues = dsExtraAttributeValues.Tables[0];
            foreach (DataRow row in dtExtraAttributeValues.Rows)
            {
                // Every value created here points to the same ExtraAttribute instance the caller
                // passed in. An edit to that object is therefore seen through all of them.
                extraAttributeValues.Add(new ExtraAttributeValue
                {
                    ExtraAttributeValueID = row.Field<int>("extra_attribute_value_id"),
                    ExtraAttributeValueName = row.Field<string>("extra_attribute_value_name"),
                    ExtraAttribute = extraAttribute,
                    ExtraAttributeValueDescription = row.Field<string>("extra_attribute_value_description"),
                    ExtraAttributeValueTranslation = row.Field<string>("extra_attribute_value_translation"),
                    ModifiedDate = row.Field<DateTime>("modified_date")
                });
            }
            return extraAttributeValues;
        }

        /// <summary>
        /// Builds one attribute in full, including its last modifier and its per-culture
        /// translations. It returns null when the DataSet has no tables or the first table has no
        /// rows.
        /// </summary>
        public ExtraAttribute GetExtraAttributeByID(int selectedExtraAttributeID)
        {
            ExtraAttribute extraAttribute = null;
            AppUser modifiedAppUser = null;

            DataSet dsExtraAttribute = _extraAttributeDAL.GetExtraAttributeByID(selectedExtraAttributeID);
            // Each table is checked by count, so a DataSet with fewer tables simply leaves the
            // later parts unset.
            if (dsExtraAttribute.Tables.Count >= 1)
            {
                DataTable dtExtraAttribute = dsExtraAttribute.Tables[0];

                foreach (System.Data.DataRow row in dtExtraAttribute.Rows)
                {
                    extraAttribute = new ExtraAttribute();
                    extraAttribute.ExtraAttributeID = row.Field<int>("extra_attribute_id");
                    extraAttribute.ExtraAttributeName = row.Field<string>("extra_attribute_name");
                    extraAttribute.ExtraAttributeDescription = row.Field<string>("extra_attribute_description");
                    extraAttribute.ExtraAttributeGroup = _extraAttributeGroupCodes.ListOfCodes.ToList()
                    .Find((c) => c.CodeID == row.Field<int?>("extra_attribute_group_id"));
                    extraAttribute.ExtraAttributeValueType = _extraAttributeValueTypeCodes.ListOfCodes.ToList()
                    .Find((c) => c.CodeID == row.Field<int>("extra_attribute_value_type_id"));
                    extraAttribute.NumberOfLines = row.Field<int?>("number_of_lines");
                    extraAttribute.DecimalPosition = row.Field<int?>("decimal_position");
                    extraAttribute.UnitText = row.Field<string>("unit_text");
                    extraAttribute.CheckBoxDefaultValue = row.Field<bool>("checkbox_default_value");
                    extraAttribute.DeletedFlag = row.Field<bool>("deleted_flag");
                    extraAttribute.CreatedDate = row.Field<DateTime>("created_date");
                    extraAttribute.ModifiedDate = row.Field<DateTime>("modified_date");
                    // Only the first row is mapped; the break ignores any extra rows the query
                    // returns.
                    break;
                }
            }
            // The second table, if present, holds the user who last modified the record; only its
            // first row is used.
            if (dsExtraAttribute.Tables.Count >= 2)
            {
                DataTable dtAppUser = dsExtraAttribute.Tables[1];
                if (dtAppUser.Rows.Count >= 1)
                {
                    modifiedAppUser = new AppUser();
                    // The user is attached before its fields are filled, which is harmless because
                    // the same reference is then filled in place.
                    extraAttribute.ModifiedBy = modifiedAppUser;
                    DataRow drAppUser = dtAppUser.Rows[0];
                    modifiedAppUser.AppUserID = drAppUser.Field<int>("app_user_id");
                    modifiedAppUser.UserAccount = drAppUser.Field<string>("user_account");
                    modifiedAppUser.Name = drAppUser.Field<string>("name");
                    modifiedAppUser.Email = drAppUser.Field<string>("email");
                    modifiedAppUser.EmployeeNumber = drAppUser.Field<string>("employee_number");
                    modifiedAppUser.DeletedFlag = drAppUser.Field<bool>("deleted_flag");
                }
            }

            // The third table holds one row per culture, each appended to the attribute's
            // translation list. For example, rows for culture ids 1 and 3 add two entries whose
            // Culture refers to the matching objects in _cultureCodes.
            if (dsExtraAttribute.Tables.Count >= 3)
            {
                DataTable dtExtraAttributeTranslation = dsExtraAttribute.Tables[2];

                foreach (System.Data.DataRow row in dtExtraAttributeTranslation.Rows)
                {
                    extraAttribute.ExtraAttributeTranslationList.Add(new ExtraAttributeTranslation()
                    {
                        ExtraAttributeTranslationID= row.Field<int>("extra_attribute_translation_id"),
                        ExtraAttributeID = row.Field<int>("extra_attribute_id"),
                        Culture = _cultureCodes.ListOfCodes.ToList()
                   .Find((c) => c.CodeID == row.Field<int>("culture_id")),
                        Translation = row.Field<string>("translation")
                    });
                }
            }
            return extraAttribute;
        }

        /// <summary>
        /// Value counterpart of GetExtraAttributeByID, with the same table order and the same
        /// first-row-only rule. The parent ExtraAttribute reference is not filled in here.
        /// </summary>
        public ExtraAttributeValue GetExtraAttributeValueByID(int selectedExtraAttributeValueID)
        {
            ExtraAttributeValue extraAttributeValue = null;
            AppUser modifiedAppUser = null;

            DataSet dsExtraAttributeValue = _extraAttributeDAL.GetExtraAttributeValueByID(selectedExtraAttributeValueID);
            if (dsExtraAttributeValue.Tables.Count >= 1)
            {
                DataTable dtExtraAttributeValue = dsExtraAttributeValue.Tables[0];

                foreach (System.Data.DataRow row in dtExtraAttributeValue.Rows)
                {
                    extraAttributeValue = new ExtraAttributeValue();
                    extraAttributeValue.ExtraAttributeValueID = row.Field<int>("extra_attribute_value_id");
                    extraAttributeValue.ExtraAttributeValueName = row.Field<string>("extra_attribute_value_name");
                    extraAttributeValue.ExtraAttributeValueDescription = row.Field<string>("extra_attribute_value_description");
                    extraAttributeValue.DeletedFlag = row.Field<bool>("deleted_flag");
                    extraAttributeValue.CreatedDate = row.Field<DateTime>("created_date");
                    extraAttributeValue.ModifiedDate = row.Field<DateTime>("modified_date");
                    break;
                }
            }

            if (dsExtraAttributeValue.Tables.Count >= 2)
            {
                DataTable dtAppUser = dsExtraAttributeValue.Tables[1];
                if (dtAppUser.Rows.Count >= 1)
                {
                    modifiedAppUser = new AppUser();
                    extraAttributeValue.ModifiedBy = modifiedAppUser;
                    DataRow drAppUser = dtAppUser.Rows[0];
                    modifiedAppUser.AppUserID = drAppUser.Field<int>("app_user_id");
                    modifiedAppUser.UserAccount = drAppUser.Field<string>("user_account");
                    modifiedAppUser.Name = drAppUser.Field<string>("name");
                    modifiedAppUser.Email = drAppUser.Field<string>("email");
                    modifiedAppUser.EmployeeNumber = drAppUser.Field<string>("employee_number");
                    modifiedAppUser.DeletedFlag = drAppUser.Field<bool>("deleted_flag");
                }
            }

            // Translation rows are added to ExtraAttributeValueTranslationList, with the culture
            // resolved by culture_id just as for attributes.
            if (dsExtraAttributeValue.Tables.Count >= 3)
            {
                DataTable dtExtraAttributeValueTranslation = dsExtraAttributeValue.Tables[2];

                foreach (System.Data.DataRow row in dtExtraAttributeValueTranslation.Rows)
                {
                    extraAttributeValue.ExtraAttributeValueTranslationList.Add(new ExtraAttributeValueTranslation()
                    {
                        ExtraAttributeValueTranslationID= row.Field<int>("extra_attribute_value_translation_id"),
                        ExtraAttributeValueID = row.Field<int>("extra_attribute_value_id"),
                        Culture = _cultureCodes.ListOfCodes.ToList()
                   .Find((c) => c.CodeID == row.Field<int>("culture_id")),
                        Translation = row.Field<string>("translation")
                    });
                }
            }
            return extraAttributeValue;
        }

        /// <summary>
        /// Inserts a new value and its pending translations in one transaction, and returns the new
        /// ID.
        /// </summary>
        public int AddExtraAttributeValue(ExtraAttributeValue entity, ILoginUser loginUser)
        {
            int extraAttributeValueID;
            int returnedTranslationID;
            // DAL calls made inside the scope can join its ambient transaction. If an exception is
            // thrown before Complete runs, disposing the scope rolls that transaction back.
            using (TransactionScope ts = new TransactionScope())
            {
                // The parent row is inserted first, because each translation insert needs the ID
                // it returns. entity.ExtraAttribute must be set, since its ID is read here.
                extraAttributeValueID = _extraAttributeDAL.InsertExtraAttributeValue(entity.ExtraAttributeValueName, entity.ExtraAttributeValueDescription, entity.ExtraAttribute.ExtraAttributeID, entity.DeletedFlag, loginUser.AppUserID);

                // The new ID is written back to the entity so the caller's object matches the
                // stored row.
                entity.ExtraAttributeValueID = extraAttributeValueID;
                if (entity.ExtraAttributeValueTranslationList != null && entity.ExtraAttributeValueTranslationList.Count > 0)
                {

                    foreach (ExtraAttributeValueTranslation item in entity.ExtraAttributeValueTranslationList)
                    {
                        // On insert, only INSERT and DELETE actions are run; items marked NONE or
                        // UPDATE cause no DAL call.
                        if (item.Action == ListAction.INSERT)
                        {
                            // Reset for each item so a value from an earlier loop pass is never
                            // reused.
                            returnedTranslationID = 0;
                            returnedTranslationID = _extraAttributeDAL.InsertExtraAttributeValueTranslation(entity.ExtraAttributeValueID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            // A returned zero leaves the item's current ID as it was. For example,
                            // a return of 42 sets the ID to 42, while a return of 0 keeps the
                            // previous ID.
                            if (returnedTranslationID != 0)
                                item.ExtraAttributeValueTranslationID = returnedTranslationID;
                        }
                        else if (item.Action == ListAction.DELETE)
                        {
                            // Deletes by the ID the translation already has. A DELETE item on a
                            // new parent usually has no stored ID.
                            _extraAttributeDAL.DeleteExtraAttributeValueTranslation(item.ExtraAttributeValueTranslationID);
                        }
                    }
                    // Loops over a ToList copy, because removing from the collection it is
                    // enumerating would throw InvalidOperationException. INSERT items become NONE
                    // and DELETE items leave the list, so a second save does not repeat them.
                    foreach (ExtraAttributeValueTranslation item in entity.ExtraAttributeValueTranslationList.ToList())
                    {
                        if (item.Action == ListAction.INSERT)
                            item.Action = ListAction.NONE;
                        else if (item.Action == ListAction.DELETE)
                            entity.ExtraAttributeValueTranslationList.Remove(item);
                    }
                }
                // Commits the scope. The in-memory list was already changed above, even if the
                // commit does not succeed later.
                ts.Complete();
            }
            return extraAttributeValueID;
        }

        /// <summary>
        /// Saves changes to an existing value: the parent row first, then each pending translation
        /// action, all in one transaction.
        /// </summary>
        public void UpdateExtraAttributeValue(ExtraAttributeValue entity, ILoginUser loginUser)
        {
            using (TransactionScope ts = new TransactionScope())
            {
                _extraAttributeDAL.UpdateExtraAttributeValue(entity.ExtraAttributeValueID, entity.ExtraAttributeValueName, entity.ExtraAttributeValueDescription, entity.ExtraAttribute.ExtraAttributeID, entity.DeletedFlag, loginUser.AppUserID);

                if (entity.ExtraAttributeValueTranslationList != null && entity.ExtraAttributeValueTranslationList.Count > 0)
                {

                    foreach (ExtraAttributeValueTranslation item in entity.ExtraAttributeValueTranslationList)
                    {
                        // Unlike the add path, UPDATE actions run here as well. Example list:
                        // INSERT for culture 2 gets a new ID, UPDATE on ID 10 rewrites that row,
                        // and DELETE on ID 17 removes that row.
                        if (item.Action == ListAction.INSERT)
                        {
                            int newTranslationID = _extraAttributeDAL.InsertExtraAttributeValueTranslation(entity.ExtraAttributeValueID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            if (newTranslationID != 0)
                                item.ExtraAttributeValueTranslationID = newTranslationID;
                        }
                        else if (item.Action == ListAction.UPDATE)
                        {
                            _extraAttributeDAL.UpdateExtraAttributeValueTranslation(item.ExtraAttributeValueTranslationID, entity.ExtraAttributeValueID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                        }
                        else if (item.Action == ListAction.DELETE)
                        {
                            _extraAttributeDAL.DeleteExtraAttributeValueTranslation(item.ExtraAttributeValueTranslationID);
                        }
                    }

                    // Continuing the example: the inserted item becomes NONE, ID 17 is removed
                    // from the list, and ID 10 keeps its UPDATE action, because this loop only
                    // resets INSERT and removes DELETE.
                    foreach (ExtraAttributeValueTranslation item in entity.ExtraAttributeValueTranslationList.ToList())
                    {
                        if (item.Action == ListAction.INSERT)
                            item.Action = ListAction.NONE;
                        else if (item.Action == ListAction.DELETE)
                            entity.ExtraAttributeValueTranslationList.Remove(item);
                    }
                }
                // If an exception occurs before this point, the scope's work is rolled back when
                // it is disposed.
                ts.Complete();
            }
        }

        /// <summary>
        /// Single DAL call with no transaction scope. The user ID goes along so the data layer can
        /// record who made the change.
        /// </summary>
        public void DeleteExtraAttributeValue(ExtraAttributeValue selectedEntity, ILoginUser loginUser)
        {
            _extraAttributeDAL.DeleteExtraAttributeValue(selectedEntity.ExtraAttributeValueID, loginUser.AppUserID);
        }

        /// <summary>
        /// Inserts a new attribute and its pending translations in one transaction, and returns the
        /// new ID. ExtraAttributeGroup and ExtraAttributeValueType must be non-null, because their
        /// CodeID is read.
        /// </summary>
        public int AddExtraAttribute(ExtraAttribute extraAttribute, ILoginUser loginUser)
        {
            int extraAttributeID;
            int returnedTranslationID;
            using (TransactionScope ts = new TransactionScope())
            {
                // DeletedFlag is not part of this insert call, unlike the update call below, which
                // sends it.
                extraAttributeID = _extraAttributeDAL.InsertExtraAttribute(extraAttribute.ExtraAttributeName, extraAttribute.ExtraAttributeDescription, extraAttribute.ExtraAttributeGroup.CodeID, extraAttribute.ExtraAttributeValueType.CodeID, extraAttribute.NumberOfLines, extraAttribute.DecimalPosition, extraAttribute.UnitText, extraAttribute.CheckBoxDefaultValue, loginUser.AppUserID);

                // The generated ID is stored on the model before the translation inserts, which
                // read it as their parent key.
                extraAttribute.ExtraAttributeID = extraAttributeID;
                if (extraAttribute.ExtraAttributeTranslationList != null && extraAttribute.ExtraAttributeTranslationList.Count > 0)
                {

                    foreach (ExtraAttributeTranslation item in extraAttribute.ExtraAttributeTranslationList)
                    {
                        // As in AddExtraAttributeValue, only INSERT and DELETE actions run here;
                        // UPDATE items cause no DAL call.
                        if (item.Action == ListAction.INSERT)
                        {
                            returnedTranslationID = 0;
                            returnedTranslationID = _extraAttributeDAL.InsertExtraAttributeTranslation(extraAttribute.ExtraAttributeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            if (returnedTranslationID != 0)
                                item.ExtraAttributeTranslationID = returnedTranslationID;
                        }
                        else if (item.Action == ListAction.DELETE)
                        {
                            _extraAttributeDAL.DeleteExtraAttributeTranslation(item.ExtraAttributeTranslationID);
                        }
                    }
                    // A copy is iterated so DELETE items can be removed from the real list safely.
                    foreach (ExtraAttributeTranslation item in extraAttribute.ExtraAttributeTranslationList.ToList())
                    {
                        if (item.Action == ListAction.INSERT)
                            item.Action = ListAction.NONE;
                        else if (item.Action == ListAction.DELETE)
                            extraAttribute.ExtraAttributeTranslationList.Remove(item);
                    }
                }
                ts.Complete();
            }
            return extraAttributeID;
        }

        /// <summary>
        /// Saves an existing attribute, including its DeletedFlag, and then applies every INSERT,
        /// UPDATE and DELETE translation action inside one TransactionScope.
        /// </summary>
        public void UpdateExtraAttribute(ExtraAttribute extraAttribute, ILoginUser loginUser)
        {
            using (TransactionScope ts = new TransactionScope())
            {
                _extraAttributeDAL.UpdateExtraAttribute(extraAttribute.ExtraAttributeID, extraAttribute.ExtraAttributeName, extraAttribute.ExtraAttributeDescription, extraAttribute.ExtraAttributeGroup.CodeID, extraAttribute.ExtraAttributeValueType.CodeID, extraAttribute.NumberOfLines, extraAttribute.DecimalPosition, extraAttribute.UnitText, extraAttribute.CheckBoxDefaultValue, extraAttribute.DeletedFlag, loginUser.AppUserID);

                if (extraAttribute.ExtraAttributeTranslationList != null && extraAttribute.ExtraAttributeTranslationList.Count > 0)
                {

                    foreach (ExtraAttributeTranslation item in extraAttribute.ExtraAttributeTranslationList)
                    {
                        if (item.Action == ListAction.INSERT)
                        {
                            // A zero from the insert keeps the item's current ID, the same rule as
                            // in the other write methods.
                            int newTranslationID = _extraAttributeDAL.InsertExtraAttributeTranslation(extraAttribute.ExtraAttributeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                            if (newTranslationID != 0)
                                item.ExtraAttributeTranslationID = newTranslationID;
                        }
                        else if (item.Action == ListAction.UPDATE)
                        {
                            _extraAttributeDAL.UpdateExtraAttributeTranslation(item.ExtraAttributeTranslationID, extraAttribute.ExtraAttributeID, item.Culture.CodeID, item.Translation, loginUser.AppUserID);
                        }
                        else if (item.Action == ListAction.DELETE)
                        {
                            _extraAttributeDAL.DeleteExtraAttributeTranslation(item.ExtraAttributeTranslationID);
                        }
                    }

                    // After saving, inserted items become NONE and deleted items are removed from
                    // the list. UPDATE items keep their action.
                    foreach (ExtraAttributeTranslation item in extraAttribute.ExtraAttributeTranslationList.ToList())
                    {
                        if (item.Action == ListAction.INSERT)
                            item.Action = ListAction.NONE;
                        else if (item.Action == ListAction.DELETE)
                            extraAttribute.ExtraAttributeTranslationList.Remove(item);
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Passes only the attribute ID and the user ID to the DAL; no transaction scope is opened.
        /// </summary>
        public void DeleteExtraAttribute(ExtraAttribute extraAttribute, ILoginUser loginUser)
        {
            _extraAttributeDAL.DeleteExtraAttribute(extraAttribute.ExtraAttributeID, loginUser.AppUserID);
        }

        /// <summary>
        /// Loads the values of every attribute in one query and links each one to an attribute from
        /// the given collection. The false argument is passed to the DAL as the deleted filter.
        /// </summary>
        public ObservableCollection<ExtraAttributeValue> GetAllExtraAttributeValues(ObservableCollection<ExtraAttribute> extraAttributes)
        {
            ObservableCollection<ExtraAttributeValue> extraAttributeValues = new ObservableCollection<ExtraAttributeValue>();
            DataSet dsExtraAttributeValues = _extraAttributeDAL.GetAllExtraAttributeValues(false);
            DataTable dtExtraAttributeValues = dsExtraAttributeValues.Tables[0];
            foreach (DataRow row in dtExtraAttributeValues.Rows)
            {
                // The parent attribute is found by extra_attribute_id in a ToList copy of
                // extraAttributes, made again for each row. A value whose attribute is not in that
                // collection gets a null ExtraAttribute.
                extraAttributeValues.Add(new ExtraAttributeValue
                {
                    ExtraAttributeValueID = row.Field<int>("extra_attribute_value_id"),
                    ExtraAttributeValueName = row.Field<string>("extra_attribute_value_name"),
                    ExtraAttribute = extraAttributes.ToList().Find((ea) => ea.ExtraAttributeID == row.Field<int>("extra_attribute_id")),
                    ExtraAttributeValueDescription = row.Field<string>("extra_attribute_value_description"),
                    ExtraAttributeValueTranslation = row.Field<string>("extra_attribute_value_translation"),
                    ModifiedDate = row.Field<DateTime>("modified_date")
                });
            }
            return extraAttributeValues;
        }
    }
}
