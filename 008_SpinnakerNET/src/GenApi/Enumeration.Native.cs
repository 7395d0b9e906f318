using System;

namespace SpinnakerNET.GenApi
{
    public partial class Enumeration
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe Enumeration(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Enumeration))
        {
            enumHandle = (Spinnaker.GenApi.IEnumeration*)handle.ToPointer();
        }

        /// <summary>
        /// The current entry's symbolic name and number; a set uses the number when the value
        /// holds one, else the name.
        /// </summary>
        public unsafe EnumValue Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => new EnumValue(enumHandle->GetCurrentSymbolic(), enumHandle->GetIntValue()));
            }
            set
            {
                CheckStatus();
                long number;
                try
                {
                    number = value.Int;
                }
                catch (InvalidOperationException)
                {
                    string symbolic = value.String;
                    NativeError.GenApi(() => enumHandle->SetSymbolic(symbolic));
                    return;
                }
                NativeError.GenApi(() => enumHandle->SetIntValue(number));
            }
        }
    }
}
