/*
 * Holds a typed native command pointer for a command node and drops it on disposal without freeing
 * it. Both dispose paths clear the pointer and set Disposed, then call base.Dispose with the same
 * flag inside finally. That way the Node cleanup runs even if the first step throws.
 */
namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing Spinnaker command nodes.
    /// </summary>
    public partial class Command: Node, ICommand
    {
        private unsafe Spinnaker.GenApi.ICommand* commandHandle;

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            commandHandle = null;
            Disposed = true;
        }
        #endregion unsafe


        #region unsafe
        private unsafe void ReleaseOnDispose()
        {
            commandHandle = null;
            Disposed = true;
        }
        #endregion unsafe



        #region DisposableMembers
        /// <summary>
        /// Releases resources held by the node.
        /// </summary>
        /// <param name="disposing">True if called explicitly (e.g. via Dispose()).</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // ReleaseOnDispose and ReleaseOnFinalize do the same work; the branch only decides
            // which flag reaches base.Dispose.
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
