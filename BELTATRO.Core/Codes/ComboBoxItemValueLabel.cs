namespace BELTATRO.Core.Codes
{
    /// <summary>
    /// A combo box entry: the value handed on and the label shown.
    /// </summary>
    public class ComboBoxItemValueLabel
    {
        public ComboBoxItemValueLabel(string value, string label)
        {
            Value = value;
            Label = label;
        }

        public string Value { get; }
        public string Label { get; }
    }
}
