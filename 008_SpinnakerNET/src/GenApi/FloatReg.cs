namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker FloatReg.
    /// </summary>
    public partial class FloatReg: Register, IFloat
    {
        /// <summary>
        /// Only cleared on release and never deleted here; this wrapper does not own the native
        /// node.
        /// </summary>
        private unsafe Spinnaker.GenApi.IFloat* floatHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            floatHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            floatHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        /// <summary>
        /// Retrieves the node value (of underlying floating point node).
        /// </summary>
        /// <param name="obj">FloatReg object to use.</param>
        /// <returns>FloatReg value</returns>
        public static implicit operator double(FloatReg obj)
        {
            // Reads the current register value on every conversion; a null obj throws.
            return obj.Value;
        }

        /// <summary>
        /// Sets the node value (of underlying floating point node).
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The set FloatReg node.</returns>
        public FloatReg op_Assign(double value)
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
            // The local handle is cleared before base.Dispose, and finally keeps the base release
            // unconditional.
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
