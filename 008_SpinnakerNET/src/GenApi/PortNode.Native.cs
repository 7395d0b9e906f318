using System;

namespace SpinnakerNET.GenApi
{
    public partial class PortNode
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe PortNode(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Port))
        {
            portHandle = (Spinnaker.GenApi.IPort*)handle.ToPointer();
        }
    }
}
