using SpinnakerNET.GenApi.Helper;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SpinnakerNET.GenApi
{
    //
    // Summary:
    //     Integer type node in the GenICam XML
    //
    //
    // Remarks:
    //     An Integer node (GenApi Model DOM element type IInteger) provides access to 64
    //     bit signed integer values.
    public partial class Integer : Node, IInteger
    {
        //
        // Summary:
        //     Pointer to the underlying native integer node.
        private unsafe Spinnaker.GenApi.IInteger* integerNodeHandle;

        /// <summary>
        /// Stored here only; nothing in this part of the class reads it.
        /// </summary>
        private bool asBoolean;

        //
        // Summary:
        //     Sets the node handle to NULL and disposed to true
        private unsafe void SetNodeDisposed()
        {
            // Only the handle is cleared; the native node belongs to the native node map.
            integerNodeHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Clean up managed objects, set the handle to the underlying pointer to null and
        //     mark the object as disposed
        private unsafe void CleanAndSetDisposed()
        {
            integerNodeHandle = null;
            Disposed = true;
        }

        //
        // Summary:
        //     Static conversion operator: Allows for implicit conversions from Integer to long
        public static implicit operator long(Integer obj)
        {
            // Reads the live Value, so the conversion may reach the device. A null or disposed
            // node throws.
            return obj.Value;
        }

        //
        // Summary:
        //     Assignment operator for Integer
        //
        // Parameters:
        //   value:
        //     The value to set the node to
        //
        // Returns:
        //     Returns this node
        public Integer op_Assign(long value)
        {
            // The write goes through the Value property, which is where any verification happens.
            Value = value;
            return this;
        }

        //
        // Summary:
        //     Unmanaged code that releases the underlying GenApi IInteger. Dispose method is
        //     overrided in order to handle native and managed resources.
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
