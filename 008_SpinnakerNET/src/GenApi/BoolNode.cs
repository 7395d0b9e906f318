namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker boolean nodes.
    /// </summary>
    public partial class BoolNode: Node, IBool
    {
        /// <summary>
        /// Only cleared on release; the native boolean node is not freed here.
        /// </summary>
        private unsafe Spinnaker.GenApi.IBoolean* booleanHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            booleanHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            booleanHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        /// <summary>
        /// Retrieves the node value.
        /// </summary>
        /// <param name="obj">BoolNode object to use.</param>
        /// <returns>BoolNode value</returns>
        public static implicit operator bool(BoolNode obj)
        {
            // Reads the device value on each use; a null obj throws NullReferenceException.
            return obj.Value;
        }

        /// <summary>
        /// Sets the node value.
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The set BoolNode node.</returns>
        public BoolNode op_Assign(bool value)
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
            // The handle is cleared before base.Dispose, and finally keeps the base release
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
