using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing an event adapter. Event adapters are used in delivering event messages into
    /// an Spinnaker Node map. This is a base class and its children are GEV and IIDC specific.
    /// </summary>
    public abstract partial class EventAdapter : IDisposable
    {
        protected unsafe Spinnaker.GenApi.CEventAdapter* eventAdapterHandle;
        private bool managed;
        /// <summary>
        /// Checked by CheckStatus so calls fail once the attached node map is disposed.
        /// </summary>
        private INodeMap attachedNodeMap;

        /// <summary>
        /// Delivers a message to the event node map. Used to parse an event message and store it in the node map.
        /// </summary>
        /// <param name="message">Event message to parse and deliver.</param>
        /// <param name="length">Number of bytes to parse.</param>
        public abstract void DeliverMessage(IntPtr message, int length);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Object handle to construct the class with.</param>
        protected unsafe EventAdapter(IntPtr handle)
        {
            // Wraps an existing handle; managed is false, so this instance did not create it.
            eventAdapterHandle = (Spinnaker.GenApi.CEventAdapter*)handle.ToPointer();
            managed = false;
            attachedNodeMap = null;
        }

        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseNativeAdapter();
        }
        #endregion unsafe

        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(eventAdapterHandle);
            }
        }

        protected unsafe void CheckStatus()
        {
            // Callers must run this before touching the native adapter.
            if (eventAdapterHandle == null)
            {
                throw new SpinnakerNET.Base.RuntimeException("Native event adapter not available");
            }

            INodeMap nodeMap = attachedNodeMap;
            if (nodeMap != null && ((NodeMap)nodeMap).Disposed)
            {
                throw new InvalidOperationException("Attached node has been disposed");
            }
        }

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, whether the call is explicit or from a
            // finalizer.
            if (disposing)
            {
                ReleaseNativeAdapter();
            }
            else
            {
                ReleaseNativeAdapter();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion DisposableMembers
    }
}
