/*
 * Wraps a native chunk port that is handed in as a handle, reusing the pointer stored by the Port
 * base. Native cleanup runs on either dispose path, but only when the pointer is non-null and
 * managed is set. The constructor sets managed to false, so a port built through FromHandle is
 * left alone here. Base disposal always follows in a finally block.
 */
using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a chunk port.
    /// </summary>
    public partial class ChunkPort : Port
    {
        private unsafe Spinnaker.GenApi.CChunkPort* chunkPortHandle;
        private bool managed;
        private IPort attachedPort;

        protected unsafe ChunkPort(IntPtr handle) : base(handle)
        {
            // The pointer is taken from the base Handle property after Port's constructor has run.
            chunkPortHandle = (Spinnaker.GenApi.CChunkPort*)Handle.ToPointer();

            managed = false;
            attachedPort = null;
        }

        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseOnFinalize();
        }
        #endregion unsafe

        #region unsafe
        private unsafe void ReleaseOnFinalize()
        {
            Spinnaker.GenApi.CChunkPort* p;

            p = chunkPortHandle;

            if (p != null && managed)
            {
                // Module1.akr runs before Module1.delete receives the 96-byte size. Nulling the
                // field afterwards stops a second release.
                Module1.akr(p);
                Module1.delete(p, 96UL);

                chunkPortHandle = null;
            }
        }
        #endregion unsafe

        public static ChunkPort FromHandle(IntPtr handle)
        {
            return new ChunkPort(handle);
        }

        protected unsafe void CheckStatus()
        {
            if (chunkPortHandle == null)
            {
                throw new SpinnakerNET.Base.RuntimeException("Native event port not available");
            }

            IPort port = attachedPort;
            // The cast to Port throws InvalidCastException if the attached IPort is some other
            // implementation. A zero handle marks the port as disposed.
            if (port != null && ((Port)port).Handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("Attached node has been disposed");
            }
        }

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseOnDispose();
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
