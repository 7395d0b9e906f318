using System;
using Spinnaker;

namespace SpinnakerNET.GenApi
{
    public partial class IIDCEventAdapter
    {
        /// <summary>
        /// Creates a native IIDC event adapter attached to the node map.
        /// </summary>
        public IIDCEventAdapter(INodeMap nodeMap) : base(CameraKind.IIDC, nodeMap)
        {
        }

        /// <summary>
        /// Sets the event nodes named in a IIDC event message; they fire Updated.
        /// </summary>
        public override unsafe void DeliverMessage(IntPtr message, int length)
        {
            CheckStatus();
            NativeError.GenApi(() => eventAdapterHandle->DeliverMessage(message, length));
        }

        private void ReleaseIidcEventAdapter()
        {
            ReleaseNativeAdapter();
        }
    }
}
