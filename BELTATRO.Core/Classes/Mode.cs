namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// How a detail dialog opens. Spellings of one meaning share one value: the list view models
    /// send one spelling and the dialogs test another.
    /// </summary>
    public enum Mode
    {
        /// <summary>A new record.</summary>
        New = 0, Insert = New, INSERT = New,

        /// <summary>An existing record, loaded by its ID.</summary>
        Edit = 1, Update = Edit, UPDATE = Edit, Modification = Edit, View = Edit, Read = Edit, Show = Edit,

        /// <summary>A new record filled from an existing one.</summary>
        Copy = 2,

        /// <summary>A finished record (NoticeDialog handles it beside Update).</summary>
        Complete = 3,

        /// <summary>Opened from a product's details.</summary>
        Detail = 4,

        /// <summary>An inventory pick-up window.</summary>
        POP_UP_WINDOW_INVENTORY = 5
    }
}
