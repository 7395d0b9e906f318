using System;
using System.Runtime.CompilerServices;
using SpinnakerNET.GenApi.Helper;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     Allows users to implement a user implemented port and use IntPtr as the underlying
    //     buffer.
    public abstract class IntPtrPort : Port
    {
        //
        // Summary:
        //     The Intptr port may be created and implemented by a callee.
        public IntPtrPort()
        {
        }
    }
}
