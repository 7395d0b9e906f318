// Stand-in for the configuration-explorer host: one caption for one value of a property.
namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public class ChoiceOption
    {
        public ChoiceOption(string caption, object value)
        {
            Caption = caption;
            Value = value;
        }

        public string Caption { get; }

        public object Value { get; }
    }
}
