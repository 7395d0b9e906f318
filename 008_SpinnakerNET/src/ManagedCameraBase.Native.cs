using Spinnaker;
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
    public unsafe partial class ManagedCameraBase
    {
        /// <summary>
        /// Sets up the camera's maps from the native camera.
        /// </summary>
        internal void SetFromNativeCameraBase(CameraBase* camera)
        {
            m_pNativeCameraBase = camera;
            m_pGenTLNodeMap = new NodeMap(camera->GetTLDeviceNodeMap());
            int streams = camera->GetNumStreams();
            for (int i = 0; i < streams; i++)
            {
                var map = new NodeMap(camera->GetTLStreamNodeMap(i));
                m_pStreamNodeMapList.Add(map);
                m_genTLDataStreamInfoList.Add(new ManagedTransportLayerStream(map));
            }
            m_genTLDeviceInfo = new ManagedTransportLayerDevice(m_pGenTLNodeMap);
            m_pNodeMap = new NodeMap(camera->GetNodeMap());
        }

        /// <summary>
        /// Releases the device node map: its feature nodes throw afterwards.
        /// </summary>
        protected void DeInitBase()
        {
            if (m_pNodeMap != null)
            {
                m_pNodeMap.Dispose();
            }
        }
    }
}
