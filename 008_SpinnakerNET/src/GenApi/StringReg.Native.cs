using System;

namespace SpinnakerNET.GenApi
{
    public partial class StringReg
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe StringReg(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.StringReg))
        {
            stringHandle = (Spinnaker.GenApi.IString*)handle.ToPointer();
        }

        /// <summary>
        /// The node's value, read from and written to the native node.
        /// </summary>
        public unsafe string Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => stringHandle->GetValue());
            }
            set
            {
                CheckStatus();
                NativeError.GenApi(() => stringHandle->SetValue(value));
            }
        }
    }
}
