using System.Collections.Generic;
using Spinnaker;

namespace SpinnakerNET
{
    public partial class ManagedSystem
    {
        /// <summary>
        /// Creates the native system, its transport-layer map and the list locks.
        /// </summary>
        public unsafe ManagedSystem()
        {
            m_interfaceListLock = new object();
            m_cameraListLock = new object();
            m_callbackList = new List<ManagedLoggingEventHandler>();
            try
            {
                m_pNativeSystemPtr = SystemPtr.GetInstance();
                m_pSysNodeMap = new GenApi.NodeMap(m_pNativeSystemPtr->GetTLNodeMap());
            }
            catch (Refusal r)
            {
                throw NativeError.ToLibrary(r);
            }
            m_genTLSystemInfo = new ManagedTransportLayerSystem(m_pSysNodeMap);
        }

        /// <summary>
        /// Gets fresh wrappers of the system's interfaces.
        /// </summary>
        public virtual unsafe ManagedInterfaceList GetInterfaces(bool updateInterface)
        {
            lock (m_interfaceListLock)
            {
                var list = new ManagedInterfaceList();
                try
                {
                    int count = m_pNativeSystemPtr->GetInterfaceCount();
                    for (int i = 0; i < count; i++)
                    {
                        InterfacePtr native;
                        m_pNativeSystemPtr->GetInterface(i, &native);
                        try
                        {
                            list.Add(new ManagedInterface(&native, m_pNativeSystemPtr));
                        }
                        finally
                        {
                            InterfacePtr.Destroy(&native);
                        }
                    }
                }
                catch (Refusal r)
                {
                    throw NativeError.ToLibrary(r);
                }
                return list;
            }
        }

        /// <summary>
        /// Gets the cameras of all interfaces in one list.
        /// </summary>
        public virtual ManagedCameraList GetCameras(bool updateInterfaces, bool updateCameras)
        {
            lock (m_cameraListLock)
            {
                var cameras = new ManagedCameraList();
                ManagedInterfaceList interfaces = GetInterfaces(updateInterfaces);
                foreach (ManagedInterface item in interfaces)
                {
                    cameras.AddRange(item.GetCameras(updateCameras));
                }
                DisposeInterfaces(interfaces);
                return cameras;
            }
        }

        /// <summary>
        /// Releases the native system, once.
        /// </summary>
        private unsafe void ReleaseNativeSystem()
        {
            if (m_pNativeSystemPtr != null)
            {
                m_pNativeSystemPtr->ReleaseInstance();
            }
        }
    }
}
