/*
 * Gives an event port read and write access to its native port. Each pointer overload calls
 * CheckStatus before forwarding the call through NativeError.GenApi.
 */
using System;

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

        /// <summary>
        /// Pinned supplies a pointer to the array, and buffer.Length is the byte count, so exactly
        /// as many bytes as the array holds are read from address.
        /// </summary>
        public override void Read(long address, byte[] buffer)
        {
            Pinned(buffer, p => Read(p, address, buffer.Length));
        }

        public override void Write(long address, byte[] buffer)
        {
            Pinned(buffer, p => Write(p, address, buffer.Length));
        }
    }
}
