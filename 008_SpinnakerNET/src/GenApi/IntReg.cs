using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker IntReg_t nodes.
    /// </summary>
    public partial class IntReg : Register, IInteger
    {
        /// <summary>
        /// Held as a raw pointer; the release methods only set it to null and never free it, so the
        /// native node is not owned by this wrapper.
        /// </summary>
        private unsafe Spinnaker.GenApi.IInteger* integerNodeHandle;

        private bool asBoolean = false;
        #region unsafe
        /// <summary>
        /// Finalizer path. It touches only this object's own fields, because other managed objects
        /// may already be finalized.
        /// </summary>
        private unsafe void ReleaseOnFinalize()
        {
            integerNodeHandle = null;
            Disposed = true;
        }
        #endregion unsafe



        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            integerNodeHandle = null;
            Disposed = true;
        }
        #endregion unsafe

        
        /// <summary>
        /// Retrieves the node value (of underlying integer node).
        /// </summary>
        /// <param name="obj"> IntReg object to use.</param>
        /// <returns>IntReg value</returns>
        public static implicit operator Int64(IntReg obj)
        {
            // Reads the live node value on each conversion, so it can throw if the node is not
            // readable; a null obj throws NullReferenceException.
            return obj.Value;
        }

        /// <summary>
        /// Sets the node value (of underlying integer node).
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The set IntReg node.</returns>
        public IntReg op_Assign(Int64 value)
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
            // Both branches clear the handle before the base class runs, and the finally makes
            // sure base.Dispose still runs if the release step throws.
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
