namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker generic floating point nodes.
    /// </summary>
    public partial class Float: Node, IFloat
    {
        /// <summary>
        /// Only cleared on release and never freed, so the native float node stays owned elsewhere.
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
        /// <param name="obj">Float object to use.</param>
        /// <returns>Float value</returns>
        public static implicit operator double(Float obj)
        {
            // Each conversion reads the device value again and does not cache it; a null obj
            // throws.
            return obj.Value;
        }

        /// <summary>
        /// Sets the node value (of underly
        /// ing floating point node).
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The set Float node.</returns>
        public Float op_Assign(double value)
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
            // Derived state is cleared first, then the base class is released in finally so it
            // runs even when the release step fails.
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
