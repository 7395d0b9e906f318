namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker StringNode.
    /// </summary>
    public partial class StringNode: Node, IString
    {
        /// <summary>
        /// Only cleared on release, never freed here.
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
        /// \see IString.Value
        /// </summary>
        /// <param name="value">Value to set given by string.</param>
        public virtual void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Returns a string representation of the nodes current value.
        /// </summary>
        /// <returns>Returns a string representation of StringNode current value.</returns>
        public override string ToString()
        {
            // Returns the live device value, which needs a readable node; it does not describe the
            // node itself.
            return Value;
        }

        /// <summary>
        /// Retrieves the node string value.
        /// </summary>
        /// <param name="obj">StringNode object to use.</param>
        /// <returns>StringNode string value</returns>
        public static implicit operator string(StringNode obj)
        {
            // Reads the device value on each conversion; a null obj throws.
            return obj.Value;
        }

        /// <summary>
        /// Sets the nodes string value.
        /// </summary>
        /// <param name="value">New value.</param>
        /// <returns>The StringNode node object.</returns>
        public StringNode op_Assign(string value)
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
            // The handle is cleared first; finally keeps base.Dispose running even if that step
            // throws.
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
