/*
 * Lets the port wrapper read and write through the native port that Handle points to, wrapping
 * each native call in NativeError.GenApi.
 */
using System;

namespace SpinnakerNET.GenApi.Helper
{
    internal partial class PortWrapper
    {
        /// <summary>
        /// Reinterprets Handle on every access, so it always follows the current Handle value.
        /// </summary>
        private unsafe Spinnaker.GenApi.IPort* Native
        {
            get { return (Spinnaker.GenApi.IPort*)Handle.ToPointer(); }
        }

        public override unsafe void Read(IntPtr buffer, long address, long length)
        {
            NativeError.GenApi(() => Native->Read(buffer, address, length));
        }

        public override unsafe void Write(IntPtr buffer, long address, long length)
        {
            NativeError.GenApi(() => Native->Write(buffer, address, length));
        }

        /// <summary>
        /// Pinned yields the pointer, and the array length sets the byte count, so the whole array
        /// is filled starting at address.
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
