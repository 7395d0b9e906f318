using System;

namespace SpinnakerNET.GenApi
{
    public partial class FloatReg
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe FloatReg(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.FloatReg))
        {
            floatHandle = (Spinnaker.GenApi.IFloat*)handle.ToPointer();
        }

        /// <summary>
        /// The node's value, read from and written to the native node.
        /// </summary>
        public unsafe double Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => floatHandle->GetValue());
            }
            set
            {
                CheckStatus();
                NativeError.GenApi(() => floatHandle->SetValue(value));
            }
        }
    }
}
