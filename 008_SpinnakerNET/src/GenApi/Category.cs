namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker category nodes.
    /// </summary>
    public partial class Category : Node, ICategory
    {
        /// <summary> GenApi category object pointer.</summary>
        private unsafe Spinnaker.GenApi.ICategory* categoryHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            categoryHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        /// <summary>
        /// Explicitly releases unmanaged resources.
        /// </summary>
        private unsafe void ReleaseOnDispose()
        {
            categoryHandle = null;
            Disposed = true;
        }
        #endregion unsafe

        #region DisposableMembers
        /// <summary>
        /// Releases resources held by the node.
        /// </summary>
        /// <param name="disposing">True if called explicitly (e.g. via Dispose()).</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Does the same as ReleaseOnDispose inline; keep the two in step if either one
                // changes.
                try
                {
                    this.categoryHandle = null;
                    Disposed = true;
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
                    // Touches only this object's own fields, because other managed objects may
                    // already be finalized.
                    this.ReleaseOnFinalize();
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
