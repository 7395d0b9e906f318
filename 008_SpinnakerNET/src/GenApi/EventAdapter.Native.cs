using System;
using Spinnaker;
using Spinnaker.GenApi;

namespace SpinnakerNET.GenApi
{
    public abstract partial class EventAdapter
    {
        /// <summary>
        /// Creates a native adapter for the camera kind (owned), attached to nodeMap.
        /// </summary>
        private protected unsafe EventAdapter(CameraKind kind, INodeMap nodeMap)
            : this(NativeError.GenApi(() => new IntPtr(CEventAdapter.New(kind, ((NodeMap)nodeMap).Handle))))
        {
            managed = true;
            attachedNodeMap = nodeMap;
        }

        /// <summary>
        /// Releases an owned native adapter, once.
        /// </summary>
        private protected unsafe void ReleaseNativeAdapter()
        {
            if (managed && eventAdapterHandle != null)
            {
                Module1.delete(eventAdapterHandle, 8uL);
                eventAdapterHandle = null;
            }
        }
    }
}
