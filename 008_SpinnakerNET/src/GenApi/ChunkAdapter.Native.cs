using System;
using Spinnaker;
using Spinnaker.GenApi;

namespace SpinnakerNET.GenApi
{
    public abstract partial class ChunkAdapter
    {
        /// <summary>
        /// Creates a native adapter for the camera kind (owned), attached to nodeMap.
        /// </summary>
        private protected unsafe ChunkAdapter(CameraKind kind, INodeMap nodeMap)
            : this(NativeError.GenApi(() => new IntPtr(CChunkAdapter.New(kind, ((NodeMap)nodeMap).Handle))))
        {
            managed = true;
            attachedNodeMap = nodeMap;
        }

        /// <summary>
        /// Makes the attached map's chunk nodes read the chunk data of the buffer.
        /// </summary>
        private protected unsafe void AttachNative(IntPtr buffer, int length, out int numChunkPorts, out int numChunks, out int numAttachedChunks)
        {
            CheckStatus();
            int[] counts = NativeError.GenApi(() => chunkAdapterHandle->AttachBuffer(buffer, length));
            numChunkPorts = counts[0];
            numChunks = counts[1];
            numAttachedChunks = counts[2];
        }

        /// <summary>
        /// True when the buffer holds a valid chunk layout of the adapter's kind.
        /// </summary>
        private protected unsafe bool CheckNative(IntPtr buffer, int length)
        {
            CheckStatus();
            return NativeError.GenApi(() => chunkAdapterHandle->CheckBufferLayout(buffer, length));
        }

        /// <summary>
        /// Releases an owned native adapter, once.
        /// </summary>
        private protected unsafe void ReleaseNativeAdapter()
        {
            if (managed && chunkAdapterHandle != null)
            {
                Module1.delete(chunkAdapterHandle, 8uL);
                chunkAdapterHandle = null;
            }
        }
    }
}
