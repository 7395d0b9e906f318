using System;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    public abstract partial class Port
    {
        /// <summary>
        /// Creates an owned native port whose reads and writes call this object's Read and Write.
        /// </summary>
        protected unsafe Port()
        {
            portHandle = (Spinnaker.GenApi.IPort*)Helper.NativeMethods.@new(24uL);
            Spinnaker.GenApi.IPort.Construct(portHandle, this);
            managed = true;
        }

        /// <summary>
        /// Pins the managed buffer for the read or write of the pointer form.
        /// </summary>
        private protected static void Pinned(byte[] buffer, Action<IntPtr> access)
        {
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                access(pin.AddrOfPinnedObject());
            }
            finally
            {
                pin.Free();
            }
        }
    }
}
