using System;
using Spinnaker;
using Spinnaker.GenApi;

namespace SpinnakerNET.GenApi
{
    public partial class IIDCChunkAdapter
    {
        /// <summary>
        /// Creates a native IIDC chunk adapter attached to the node map.
        /// </summary>
        public IIDCChunkAdapter(INodeMap nodeMap) : base(Create(nodeMap), nodeMap)
        {
        }

        private static unsafe IntPtr Create(INodeMap nodeMap)
        {
            return NativeError.GenApi(() => new IntPtr(CChunkAdapter.New(CameraKind.IIDC, ((NodeMap)nodeMap).Handle)));
        }

        /// <summary>
        /// Makes the attached map's chunk nodes read the chunk data of the buffer.
        /// </summary>
        public override unsafe void AttachChunk(IntPtr buffer, int length, out int numChunkPorts, out int numChunks, out int numAttachedChunks)
        {
            CheckStatus();
            int[] counts = NativeError.GenApi(() => chunkAdapterHandle->AttachBuffer(buffer, length));
            numChunkPorts = counts[0];
            numChunks = counts[1];
            numAttachedChunks = counts[2];
        }

        public override void AttachChunk(IntPtr buffer, int length)
        {
            int numChunkPorts, numChunks, numAttachedChunks;
            AttachChunk(buffer, length, out numChunkPorts, out numChunks, out numAttachedChunks);
        }

        /// <summary>
        /// True when the buffer holds a valid IIDC chunk layout.
        /// </summary>
        public override unsafe bool CheckChunkLayout(IntPtr buffer, int length)
        {
            CheckStatus();
            return NativeError.GenApi(() => chunkAdapterHandle->CheckBufferLayout(buffer, length));
        }

        private void ayk()
        {
            awr();
        }
    }
}
