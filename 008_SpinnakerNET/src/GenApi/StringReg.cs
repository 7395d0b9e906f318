using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing StringReg nodes.
    /// </summary>
    public partial class StringReg: Register, IString
    {
        /// <summary>
        /// Separate from any handle the Register base holds; only cleared here, never freed.
        /// </summary>
        private unsafe Spinnaker.GenApi.IString* stringHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            stringHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            stringHandle = null;
            Disposed = true;
        }
        #endregion unsafe

        /// <summary>
        /// Sets the nodes current value using a string.
        /// </summary>
        /// <param name="value">Value to set given by string.</param>
        public override void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Returns a string representation of the nodes current value.
        /// </summary>
        /// <returns>Returns a string representation of StringReg current value.</returns>
        public override string ToString()
        {
            // Overrides the base output with the string content.
            return Value;
        }

        /// <summary>
        /// Retrieves the node string value.
        /// </summary>
        /// <param name="obj">StringReg object to use.</param>
        /// <returns>StringReg string value.</returns>
        public static implicit operator string(StringReg obj)
        {
            // Reads the register on each conversion; a null obj throws.
            return obj.Value;
        }

        /// <summary>
        /// Sets the nodes string value.
        /// </summary>
        /// <param name="value">String value to check.</param>
        /// <returns>The StringReg node object</returns>
        public StringReg op_Assign(string value)
        {
            Value = value;
            return this;
        }

        #region DisposableMembers
        /// <summary>
        /// Releases resources held by the node.
        /// </summary>
        /// <param name="disposing">True if called explicitly (e.g. via Dispose()).</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Derived state is cleared before the base class; finally keeps that order even on
            // failure.
            if (disposing)
            {
                try
                {
                    ReleaseOnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseOnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion DisposableMembers
    }
}
