using System;

namespace SpinnakerNET.GenApi
{
    public abstract partial class ChunkAdapter
    {
        /// <summary>
        /// Takes over a native adapter the subclass created (owned), attached to nodeMap.
        /// </summary>
        protected ChunkAdapter(IntPtr handle, INodeMap nodeMap) : this(handle)
        {
            managed = true;
            attachedNodeMap = nodeMap;
        }

        /// <summary>
        /// Releases an owned native adapter, once.
        /// </summary>
        private protected unsafe void awr()
        {
            if (managed && chunkAdapterHandle != null)
            {
                Module1.delete(chunkAdapterHandle, 8uL);
                chunkAdapterHandle = null;
            }
        }
    }
}
