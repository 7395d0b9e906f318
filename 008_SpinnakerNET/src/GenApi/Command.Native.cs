using System;

namespace SpinnakerNET.GenApi
{
    public partial class Command
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe Command(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Command))
        {
            commandHandle = (Spinnaker.GenApi.ICommand*)handle.ToPointer();
        }
    }
}
