// Stand-in for the configuration-explorer host: the captions of a property's values.
using System.Collections.Generic;

namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public class ChoiceOptionList : List<ChoiceOption>
    {
        public ChoiceOption FindOptionForValue(object value)
        {
            return Find(option => Equals(option.Value, value));
        }
    }
}
