/*
 * Binds the IIDC chunk adapter to ChunkAdapter's native helpers. Construction creates an IIDC-kind
 * native adapter on the node map, AttachChunk forwards to AttachNative and CheckChunkLayout to
 * CheckNative.
 */
using System;
using Spinnaker;

namespace SpinnakerNET.GenApi
{
    public partial class IIDCChunkAdapter
    {
        /// <summary>
        /// Creates a native IIDC chunk adapter attached to the node map.
        /// </summary>
        public IIDCChunkAdapter(INodeMap nodeMap) : base(CameraKind.IIDC, nodeMap)
        {
        }

        public override void AttachChunk(IntPtr buffer, int length, out int numChunkPorts, out int numChunks, out int numAttachedChunks)
        {
            AttachNative(buffer, length, out numChunkPorts, out numChunks, out numAttachedChunks);
        }

        /// <summary>
        /// Runs the same attach and discards the port, chunk and attached-chunk counts; call the
        /// overload with out parameters to get them.
        /// </summary>
        public override void AttachChunk(IntPtr buffer, int length)
        {
            int numChunkPorts, numChunks, numAttachedChunks;
            AttachChunk(buffer, length, out numChunkPorts, out numChunks, out numAttachedChunks);
        }

        public override bool CheckChunkLayout(IntPtr buffer, int length)
        {
            return CheckNative(buffer, length);
        }

        /// <summary>
        /// Frees the native adapter only if this object owns it and has not already released it.
        /// </summary>
        private void ReleaseIidcChunkAdapter()
        {
            ReleaseNativeAdapter();
        }
    }
}
