/*
 * Wraps a native event port that is handed in as a handle, using the pointer stored by the Port
 * base. Native cleanup runs on both dispose paths, but only for a non-null pointer with managed
 * set. The constructor sets managed to false, so a port made through FromHandle is not released
 * here. CheckStatus rejects a missing pointer or an attached node that is already marked Disposed.
 */
using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a event port.
    /// </summary>
    public partial class EventPort : Port
    {
        private unsafe Spinnaker.GenApi.CEventPort* eventPortHandle;
        private bool managed;
        private INode attachedNode;

        protected unsafe EventPort(IntPtr handle) : base(handle)
        {
            eventPortHandle = (Spinnaker.GenApi.CEventPort*)Handle.ToPointer();

            managed = false;
            attachedNode = null;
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
            Spinnaker.GenApi.CEventPort* p;

            p = eventPortHandle;

            if (p != null && managed)
            {
                // Module1.alm runs first, then Module1.delete with the 96-byte size. The field is
                // then nulled, so repeated disposal does nothing more.
                Module1.alm(p);
                Module1.delete(p, 96UL);

                eventPortHandle = null;
            }
        }
        #endregion unsafe

        /// <summary>
        /// Each call builds a new wrapper around the same handle, and as constructed none of these
        /// wrappers releases the native port.
        /// </summary>
        public static EventPort FromHandle(IntPtr handle)
        {
            return new EventPort(handle);
        }

        protected unsafe void CheckStatus()
        {
            if (eventPortHandle == null)
            {
                throw new SpinnakerNET.Base.RuntimeException("Native event port not available");
            }

            INode node = attachedNode;
            // The cast throws InvalidCastException when the attached INode is not a Node.
            if (node != null && ((Node)node).Disposed)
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
