// Stand-in for the configuration-explorer host: reports a model's new dirty state.
using System;

namespace NationalInstruments.Internal.MAX.ObjectModel
{
    public class IsDirtyChangedEventArgs : EventArgs
    {
        public IsDirtyChangedEventArgs(bool isDirty)
        {
            IsDirty = isDirty;
        }

        public bool IsDirty { get; }
    }
}
