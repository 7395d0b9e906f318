using System;

namespace SpinnakerNET.GenApi
{
    public partial class IntReg
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe IntReg(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.IntReg))
        {
            integerNodeHandle = (Spinnaker.GenApi.IInteger*)handle.ToPointer();
        }

        /// <summary>
        /// The node's value, read from and written to the native node.
        /// </summary>
        public unsafe long Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => integerNodeHandle->GetValue());
            }
            set
            {
                CheckStatus();
                NativeError.GenApi(() => integerNodeHandle->SetValue(value));
            }
        }
    }
}
