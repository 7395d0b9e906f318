using System;
using Spinnaker;

namespace SpinnakerNET.GenApi
{
    public partial class GEVEventAdapter
    {
        /// <summary>
        /// Creates a native GEV event adapter attached to the node map.
        /// </summary>
        public GEVEventAdapter(INodeMap nodeMap) : base(CameraKind.GEV, nodeMap)
        {
        }

        /// <summary>
        /// Sets the event nodes named in a GEV event message; they fire Updated.
        /// </summary>
        public override unsafe void DeliverMessage(IntPtr message, int length)
        {
            CheckStatus();
            NativeError.GenApi(() => eventAdapterHandle->DeliverMessage(message, length));
        }

        private void ReleaseGevEventAdapter()
        {
            ReleaseNativeAdapter();
        }
    }
}
