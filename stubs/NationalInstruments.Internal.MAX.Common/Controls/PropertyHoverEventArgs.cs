// Stand-in for the configuration-explorer host: names the row the mouse entered.
using System;

namespace NationalInstruments.Internal.MAX.Controls
{
    public class PropertyHoverEventArgs : EventArgs
    {
        public PropertyHoverEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
