using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi.Helper;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     Base adapter that allows users to implement a user implemented port. Uses IntPtr
    //     as it's underlying buffer.
    //
    //
    // Remarks:
    //     A port provides access to registers of a register description. A read or write
    //     on a port is forwarded one-to-one to the underlying register description.
    public abstract partial class Port : IPort, IDisposable
    {
        //
        // Summary:
        //     The pointer to the underlying native port
        //
        //
        // Remarks:
        //     This is the underlying value that is being manipulated. This is a C++ pointer
        //     for a C++ object that is external to the C# project
        private unsafe Spinnaker.GenApi.IPort* portHandle;

        //
        // Summary:
        //     Controls managed memory
        //
        //
        // Remarks:
        //     When this option is true, the underlying C++ object being implemented is managed
        //     by C# and should free its memory. When this option is set to false, it was not
        //     allocated by C# and should not have free called by the managed language.
        private bool managed;

        //
        // Summary:
        //     Read the register content of the corresponding register of this port.
        //
        //
        // Parameters:
        //   address:
        //     Specifies the internal address where the data will be read.
        //   buffer:
        //     A buffer with enough space reserved to hold the data being read.
        //
        // Remarks:
        //     address is the internal byte offset of the node within the $GenICam file
        public abstract void Read(long address, byte[] buffer);

        //
        // Summary:
        //     Read the register content of the corresponding register of this port.
        //
        //
        // Parameters:
        //   address:
        //     Specifies the internal address where the data will be read.
        //   buffer:
        //     A buffer with enough space reserved to hold the data being read.
        //   length:
        //     The number of bytes to read
        //
        // Remarks:
        //     address is the internal byte offset of the node within the $GenICam file
        public abstract void Read(IntPtr buffer, long address, long length);

        //
        // Summary:
        //     Write the given content into the corresponding register of this port.
        //
        //
        // Parameters:
        //   address:
        //     Specifies the internal address where the data will be written.
        //   buffer:
        //     A buffer with enough space to hold the data being written
        //
        // Remarks:
        //     address is the internal byte offset of the node within the $GenICam file
        public abstract void Write(long address, byte[] buffer);

        //
        // Summary:
        //     Write the given content into the corresponding register of this port.
        //
        //
        // Parameters:
        //   address:
        //     Specifies the internal address where the data will be written.
        //   buffer:
        //     A buffer with enough space to hold the data being written
        //   length:
        //     The number of bytes in the buffer being written.
        //
        // Remarks:
        //     address is the internal byte offset of the node within the $GenICam file
        public abstract void Write(IntPtr buffer, long address, long length);

        //
        // Summary:
        //     Creates a managed wrapper object for an unmanaged object
        //
        // Parameters:
        //   handle:
        //     Handle returned from Spinnaker.GenApi IPort::GetHandle
        protected unsafe Port(IntPtr handle)
        {
            // The handle is taken as given. Only null is rejected; a non-null pointer to the wrong
            // type cannot be detected here.
            portHandle = (Spinnaker.GenApi.IPort*)handle.ToPointer();
            // The wrapper does not own a port created from an external handle, so __finalize will
            // not delete it.
            managed = false;
            // The field is assigned before the check, so a failed construction leaves a null
            // handle behind.
            if (portHandle == null)
            {
                throw new InvalidCastException("Given handle is not a valid IPort object.");
            }
        }

        //
        // Summary:
        //     Destructor: runs the cleanup of the unmanaged resources.
        private void __dtor()
        {
            __finalize();
        }

        //
        // Summary:
        //     Safely deletes the pointer
        //
        //
        // Remarks:
        //     Observes the class's state when deleting the pointer
        private unsafe void __finalize()
        {
            // Only owned ports are freed. Deleting a borrowed port would free memory that belongs
            // to native code.
            if (managed)
            {
                if (portHandle != null)
                {
                    // Releases a 24-byte native allocation; this size must match the size used
                    // when the port was created.
                    Helper.NativeMethods.delete(portHandle, 24uL);
                }
            }

            // set the handle to the underlying pointer to NULL
            portHandle = null;
        }

        //
        // Summary:
        //     Returns the pointer to the unmanaged counterpart
        public unsafe IntPtr Handle
        {
            get
            {
                // Returns null (IntPtr.Zero) after disposal, because __finalize clears the handle.
                return new IntPtr(portHandle);
            }
        }

        //
        // Summary:
        //     Returns a managed wrapper around an unmanaged object that implements the Port
        //     interface.
        //
        // Parameters:
        //   handle:
        //     Handle returned from Spinnaker.GenApi interface::GetHandle
        //
        // Returns:
        //     The managed wrapper for the unmanaged object being managed
        public static Port FromHandle(IntPtr handle)
        {
            // Always wraps a borrowed handle, so the returned Port never frees the native port.
            return new PortWrapper(handle);
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying native port. Dispose method is
        //     overrided in order to handle native and managed resources.
        //
        // Parameters:
        //   disposing:
        //     Whether class is being Dispose()'d
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // don't access other managed objects inside destructor,
                // they already might have been garbage collected
                // release managed resources here (managed finalizer, public Dispose())

                __dtor();
            }
            else
            {
                // release unmanaged resources here (unmanaged finalizer)

                __finalize();
            }
        }

        public void Dispose()
        {
            // Suppressing finalization after the explicit cleanup stops a second pass. __finalize
            // would be harmless a second time anyway, because the handle is already null.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
