using SpinnakerNET.GenApi.Helper;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     A Port node is found only in the IDeviceInfo nodemap and contains no controls.
    //     It is the root of the Genicam xml file which is a XML File defining the camera's
    //     controllable parameters.
    //
    // Remarks:
    //     It is the root of the Genicam xml file which is a XML File defining the camera's
    //     controllable parameters.
    public partial class PortNode : Node, IPort
    {
        //
        // Summary:
        //     Pointer to the underlying native port.
        private unsafe Spinnaker.GenApi.IPort* portHandle;

        //
        // Summary:
        //     Sets the port handle to NULL and disposed to true
        private unsafe void SetNodeDisposed()
        {
            // Only the handle is cleared; the port is not freed here, because this node does not
            // own it.
            portHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Clean up managed objects, set the handle to the underlying pointer to null and
        //     mark the object as disposed
        private unsafe void CleanAndSetDisposed()
        {
            // Does the same as SetNodeDisposed. Both exist so the disposing and finalizer paths
            // can change separately.
            portHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Throws NotImplemented exception (Not implemented on IPort.)
        //
        // Remarks:
        //     FromString does not apply for a port type.
        public virtual void FromString(string value)
        {
            // The status check comes first, so a disposed port throws InvalidOperationException
            // instead of NotImplementedException.
            CheckStatus();
            throw new NotImplementedException("Not implemented on IPort.");
        }

        //
        // Summary:
        //     Returns a System.String that represents this IPort object
        public override string ToString()
        {
            // sanity check
            CheckStatus();
            // ToString gives the display name, not a value, because a port has no value to show.
            return DisplayName;
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying GenApi IPort. Dispose method is overrided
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
                    // The base class runs last, after the handle of this subclass is cleared.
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
