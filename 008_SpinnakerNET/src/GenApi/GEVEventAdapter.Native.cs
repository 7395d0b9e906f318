using System;
using Spinnaker;
using Spinnaker.GenApi;

namespace SpinnakerNET.GenApi
{
    public partial class GEVEventAdapter
    {
        /// <summary>
        /// Creates a native GEV event adapter attached to the node map.
        /// </summary>
        public GEVEventAdapter(INodeMap nodeMap) : base(Create(nodeMap), nodeMap)
        {
        }

        private static unsafe IntPtr Create(INodeMap nodeMap)
        {
            return NativeError.GenApi(() => new IntPtr(CEventAdapter.New(CameraKind.GEV, ((NodeMap)nodeMap).Handle)));
        }

        /// <summary>
        /// Sets the event nodes named in a GEV event message; they fire Updated.
        /// </summary>
        public override unsafe void DeliverMessage(IntPtr message, int length)
        {
            CheckStatus();
            NativeError.GenApi(() => eventAdapterHandle->DeliverMessage(message, length));
        }

        private void ayh()
        {
            axm();
        }
    }
}
