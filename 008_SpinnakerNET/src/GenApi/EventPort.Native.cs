using System;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    public partial class EventPort
    {
        public override unsafe void Read(IntPtr buffer, long address, long length)
        {
            CheckStatus();
            NativeError.GenApi(() => eventPortHandle->Read(buffer, address, length));
        }

        public override unsafe void Write(IntPtr buffer, long address, long length)
        {
            CheckStatus();
            NativeError.GenApi(() => eventPortHandle->Write(buffer, address, length));
        }

        public override void Read(long address, byte[] buffer)
        {
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Read(pin.AddrOfPinnedObject(), address, buffer.Length);
            }
            finally
            {
                pin.Free();
            }
        }

        public override void Write(long address, byte[] buffer)
        {
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Write(pin.AddrOfPinnedObject(), address, buffer.Length);
            }
            finally
            {
                pin.Free();
            }
        }
    }
}
