using SpinnakerNET.GenApi.Helper;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     A register type node in the GenICam XML.
    //
    //
    // Remarks:
    //     The Register interface allows for reading and writing memory directly on the device.
    //     This interface defines an untyped node type. Essentially, the user is providing
    //     an address and buffer to either perform a write or a read.
    public partial class Register : Node, IRegister
    {
        //
        // Summary:
        //     The pointer to the Register
        //
        //
        // Remarks:
        //     This is the underlying value that is being manipulated. This is a C++ pointer
        //     for a C++ object that is external to the C# project
        private unsafe Spinnaker.GenApi.IRegister* registerHandle;

        //
        // Summary:
        //     Sets the register handle to NULL and disposed to true
        private unsafe void SetNodeDisposed()
        {
            // Only the handle is cleared; the native register belongs to the native node map.
            registerHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Clean up managed objects, set the handle to the underlying pointer to null and
        //     mark the object as disposed
        private unsafe void CleanAndSetDisposed()
        {
            registerHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Basic conversion operator: Allows for conversion from Register to String
        public static implicit operator string(Register obj)
        {
            // A null Register throws NullReferenceException here.
            return obj.ToString();
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying IRegister. Dispose method is overrided
        //     in order to handle native and managed resources.
        //
        // Parameters:
        //   disposing:
        //     Whether class is being Dispose()'d
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // try/finally makes sure the base node cleanup still runs if clearing this handle
                // throws.
                try
                {
                    // release unmanaged resources here (unmanaged finalizer)

                    CleanAndSetDisposed();
                }
                finally
                {
                    base.Dispose(disposing: true);
                }
            }
            else
            {
                try
                {
                    // release unmanaged resources here (unmanaged finalizer)

                    SetNodeDisposed();
                }
                finally
                {
                    base.Dispose(disposing: false);
                }
            }
        }
    }
}
