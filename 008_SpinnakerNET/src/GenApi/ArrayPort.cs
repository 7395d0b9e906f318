using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi.Helper;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     Allows users to implement a user implemented port and use an array as an underlying
    //     buffer.
    public abstract class ArrayPort : Port
    {
        //
        // Summary:
        //     Reads into a temporary array and copies it to the given buffer.
        public sealed override void Read(IntPtr buffer, long address, long length)
        {
            // The length is narrowed to int. Values above int.MaxValue wrap or overflow, so a
            // single transfer is limited to about 2 GB.
            int byteCount = (int)length;
            // A temporary buffer of exactly length bytes; the subclass Read must fill all of it,
            // otherwise zeros are copied out.
            byte[] array = new byte[byteCount];
            Read(address, array);
            Marshal.Copy(array, 0, buffer, byteCount);
        }

        //
        // Summary:
        //     Copies the given buffer to a temporary array and writes it.
        public sealed override void Write(IntPtr buffer, long address, long length)
        {
            int byteCount = (int)length;
            byte[] array = new byte[byteCount];
            // The native bytes are copied before the call, so the subclass sees a managed snapshot
            // and never the native memory.
            Marshal.Copy(buffer, array, 0, byteCount);
            Write(address, array);
        }

        //
        // Summary:
        //     The array port may be created and implemented by a callee.
        public ArrayPort()
        {
        }
    }
}
