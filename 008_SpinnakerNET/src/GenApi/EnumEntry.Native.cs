using System;

namespace SpinnakerNET.GenApi
{
    public partial class EnumEntry
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe EnumEntry(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.EnumEntry))
        {
            enumEntryHandle = (Spinnaker.GenApi.IEnumEntry*)handle.ToPointer();
        }

        /// <summary>
        /// The entry's symbolic name.
        /// </summary>
        public unsafe string Symbolic
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => enumEntryHandle->GetSymbolic());
            }
        }

        /// <summary>
        /// The entry's number.
        /// </summary>
        public unsafe long Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => enumEntryHandle->GetValue());
            }
        }
    }
}
