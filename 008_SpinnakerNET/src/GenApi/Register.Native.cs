using System;

namespace SpinnakerNET.GenApi
{
    public partial class Register
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe Register(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Register, Spinnaker.GenApi.NodeKind.IntReg, Spinnaker.GenApi.NodeKind.FloatReg, Spinnaker.GenApi.NodeKind.StringReg))
        {
            registerHandle = (Spinnaker.GenApi.IRegister*)handle.ToPointer();
        }
    }
}
