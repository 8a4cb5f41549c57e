namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// What a save must do with a record. The code names each meaning with several spellings;
    /// spellings of one meaning share one value, so a record marked with any of them is handled by
    /// a test written with another.
    /// </summary>
    public enum ListAction
    {
        /// <summary>Unchanged, as loaded (the default of a new object).</summary>
        Normal = 0, None = Normal, NONE = Normal, NORMAL = Normal, Unchanged = Normal, Initialized = Normal,
        Nothing = Normal, NoAction = Normal, NOACTION = Normal, Read = Normal, Select = Normal, S = Normal,

        /// <summary>New, to be inserted.</summary>
        Add = 1, Added = Add, ADD = Add, Insert = Add, INSERT = Add, I = Add, New = Add, Create = Add, Creating = Add,

        /// <summary>Changed, to be updated.</summary>
        Update = 2, UPDATE = Update, U = Update, Modify = Update, Modified = Update, Updating = Update,

        /// <summary>Stored, to be deleted.</summary>
        Delete = 3, DELETE = Delete, Remove = Delete, Destroy = Delete, Deleting = Delete, DELETENEW = Delete,

        /// <summary>Already chosen, so shown disabled in a pick list.</summary>
        InactiveFiltered = -1
    }
}
