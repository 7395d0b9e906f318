using Spinnaker;

namespace SpinnakerNET
{
    public partial class ManagedInterface
    {
        /// <summary>
        /// Wraps a copy of the native interface pointer of the given system.
        /// </summary>
        internal unsafe ManagedInterface(InterfacePtr* source, SystemPtr* system) : this()
        {
            m_pNativeInterface = (InterfacePtr*)Module1.@new(16);
            InterfacePtr.CopyFrom(m_pNativeInterface, source);
            m_pNativeSystemPtr = system;
            try
            {
                m_pNodeMap = new GenApi.NodeMap(m_pNativeInterface->GetTLNodeMap());
            }
            catch (Refusal r)
            {
                throw NativeError.ToLibrary(r);
            }
            m_genTLInterfaceInfo = new ManagedTransportLayerInterface(m_pNodeMap);
        }

        /// <summary>
        /// Gets the interface's cameras, rescanning first when updateCameras is set.
        /// </summary>
        public virtual unsafe ManagedCameraList GetCameras(bool updateCameras)
        {
            var cameras = new ManagedCameraList();
            try
            {
                int count = m_pNativeInterface->GetCameraCount(updateCameras);
                for (int i = 0; i < count; i++)
                {
                    var camera = new ManagedCamera();
                    camera.SetFromNativePointer(m_pNativeInterface->GetCamera(i), m_pNativeSystemPtr);
                    cameras.Add(camera);
                }
            }
            catch (Refusal r)
            {
                throw NativeError.ToLibrary(r);
            }
            return cameras;
        }

        /// <summary>
        /// Rescans; true when the camera set changed since the native interface's last scan.
        /// </summary>
        public virtual unsafe bool UpdateCameras()
        {
            try
            {
                return m_pNativeInterface->UpdateCameras();
            }
            catch (Refusal r)
            {
                throw NativeError.ToLibrary(r);
            }
        }

        /// <summary>
        /// Destroys the native interface pointer and frees its copy, once.
        /// </summary>
        private unsafe void ReleaseNativeInterface()
        {
            if (m_pNativeInterface != null)
            {
                InterfacePtr.Destroy(m_pNativeInterface);
                Module1.delete(m_pNativeInterface, 16);
                m_pNativeInterface = null;
            }
        }
    }
}
