using System;

namespace SpinnakerNET.GenApi
{
    public abstract partial class EventAdapter
    {
        /// <summary>
        /// Takes over a native adapter the subclass created (owned), attached to nodeMap.
        /// </summary>
        protected EventAdapter(IntPtr handle, INodeMap nodeMap) : this(handle)
        {
            managed = true;
            attachedNodeMap = nodeMap;
        }

        /// <summary>
        /// Releases an owned native adapter, once.
        /// </summary>
        private protected unsafe void axm()
        {
            if (managed && eventAdapterHandle != null)
            {
                Module1.delete(eventAdapterHandle, 8uL);
                eventAdapterHandle = null;
            }
        }
    }
}
