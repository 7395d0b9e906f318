using System;

namespace SpinnakerNET.GenApi
{
    public partial class BoolNode
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe BoolNode(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Boolean))
        {
            booleanHandle = (Spinnaker.GenApi.IBoolean*)handle.ToPointer();
        }

        /// <summary>
        /// The node's value, read from and written to the native node.
        /// </summary>
        public unsafe bool Value
        {
            get
            {
                CheckStatus();
                return NativeError.GenApi(() => booleanHandle->GetValue());
            }
            set
            {
                CheckStatus();
                NativeError.GenApi(() => booleanHandle->SetValue(value));
            }
        }
    }
}
