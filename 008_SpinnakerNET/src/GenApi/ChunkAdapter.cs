using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a chunk adapter. Chunk adapters are used in converting chunk data into
    /// an Spinnaker Node map. Chunk data is the data added to a received image after its exposure. It includes frame
    /// counter, exposure counter, etc. This is a base class and its children are GEV and IIDC specific.
    /// </summary>
    public abstract partial class ChunkAdapter : IDisposable
    {
        protected unsafe Spinnaker.GenApi.CChunkAdapter* chunkAdapterHandle;
        private bool managed;
        /// <summary>
        /// Checked by CheckStatus so calls fail once the node map they depend on is disposed.
        /// </summary>
        private INodeMap attachedNodeMap;

        /// <summary>
        /// Attaches a chunk adapter to a given buffer and length. Chunk data can thereafter be retrieved from the
        /// node map after grabbing an image to the attached buffer.
        /// </summary>
        /// <param name="buffer">Memory buffer to store the chunk data.</param>
        /// <param name="length">Largest memory buffer length.</param>
        /// <param name="numChunkPorts">Number of chunk ports.</param>
        /// <param name="numChunks">Number of chunks.</param>
        /// <param name="numAttachedChunks">Number of successfully attached chunks.</param>
        public abstract void AttachChunk(IntPtr buffer, int length, out int numChunkPorts, out int numChunks, out int numAttachedChunks);

        /// <summary>
        /// Attaches a chunk adapter to a given buffer and length. Chunk data can thereafter be retrieved from the
        /// node map after grabbing an image to the attached buffer.
        /// </summary>
        /// <param name="buffer">Memory buffer to store the chunk data.</param>
        /// <param name="length">Largest memory buffer length.</param>
        public abstract void AttachChunk(IntPtr buffer, int length);

        /// <summary>
        /// Check if the images in memory buffer match the object layout of the chunk adapter.
        /// </summary>
        /// <param name="buffer">Memory buffer to check.</param>
        /// <param name="length">Memory buffer length.</param>
        /// <returns>True is successful, false otherwise.</returns>
        public abstract bool CheckChunkLayout(IntPtr buffer, int length);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">Object handle to construct the class with.</param>
        protected unsafe ChunkAdapter(IntPtr handle)
        {
            // Wraps an existing handle; managed is false, so this instance did not create it.
            chunkAdapterHandle = (Spinnaker.GenApi.CChunkAdapter*)handle.ToPointer();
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
                // Returns IntPtr.Zero once the handle has been cleared.
                return new IntPtr(chunkAdapterHandle);
            }
        }

        protected unsafe void CheckStatus()
        {
            // Callers must run this before touching the native adapter; the native pointer is
            // never dereferenced when it is null.
            if (chunkAdapterHandle == null)
            {
                throw new SpinnakerNET.Base.RuntimeException("Native chunk adapter not available");
            }

            INodeMap nodeMap = attachedNodeMap;
            // Assumes the attached map is a NodeMap; any other INodeMap makes the cast throw.
            if (nodeMap != null && ((NodeMap)nodeMap).Disposed)
            {
                throw new InvalidOperationException("Attached NodeMap has been disposed");
            }
        }

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches do the same cleanup, so it runs whether the call comes from Dispose or
            // a finalizer.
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
