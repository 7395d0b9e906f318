using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace SpinnakerNET
{
    // a C# class which enumerates a list of interface objects.
    public partial class ManagedSystem : IManagedSystem, IDisposable
    {
        //
        // Managed class destructor.
        //
        ~ManagedSystem()
        {
          Dispose(false);
        }

        //
        // Unmanaged System Ptr.
        //
        private unsafe Spinnaker.SystemPtr* m_pNativeSystemPtr;

        //
        // Logging callback list.
        //
        private System.Collections.Generic.List<ManagedLoggingEventHandler> m_callbackList;

        //
        // Interface list lock.
        //
        private Object m_interfaceListLock;

        //
        // Camera list lock.
        //
        private Object m_cameraListLock;

        //
        // Transport layer node map.
        //
        private GenApi.NodeMap m_pSysNodeMap;

        //
        // Defines the transport layer system.
        //
        private ManagedTransportLayerSystem m_genTLSystemInfo;

        //
        // Destroys the managed system resources and memory.
        //
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Managed fields are cleared only on explicit disposal. Both paths release the native
            // system, because the finalizer may not touch other managed objects.
            if (disposing)
            {
              m_genTLSystemInfo = null;
              m_pSysNodeMap = null;
              ReleaseNativeSystem();
            }
            else
            {
                ReleaseNativeSystem();
            }
        }

        //
        // Public Implementation
        //

        //
        // Gets the current list of managed interfaces.
        //
        public virtual ManagedInterfaceList GetInterfaces()
        {
            // The parameterless overload always passes true, so the interface list is refreshed.
            return GetInterfaces(true);
        }

        //
        // Gets the current list of managed cameras.
        //
        public virtual ManagedCameraList GetCameras()
        {
            bool updateCamList = true;
            bool updateInterfaceList = true;

            // Both the interface list and the camera list are requested refreshed before the
            // cameras are returned.
            return GetCameras(updateInterfaceList, updateCamList);
        }

        //
        // Gets the native pointer.
        //
        public virtual unsafe Spinnaker.SystemPtr* GetNativeSystemPtr() 
        { 
            return m_pNativeSystemPtr; 
        }
        //
        // Gets the interface node map (TLNodeMap - Transport Layer Node Map).
        //
        public virtual GenApi.INodeMap GetTLNodeMap()
        {
            GenApi.NodeMap nodeMap = m_pSysNodeMap;
            if (nodeMap == null)
            {
                // The map is null after Dispose(true) clears it, so an exception is thrown instead
                // of returning null.
                throw new NullReferenceException("ManagedTransportLayerSystem pointer is null.");
            }
            return nodeMap;
        }

        //
        // Gets the overall library version.
        //
        public virtual LibraryVersion GetLibraryVersion()
        {
            // These numbers are constants here, not read from the native library; this always
            // reports 4.3.0.190.
            LibraryVersion version = new LibraryVersion();
            version.major = 4;
            version.minor = 3;
            version.type = 0;
            version.build = 190;

            return version;
        }

        //
        // Updates the lists of cameras.
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool UpdateCameras([MarshalAs(UnmanagedType.U1)] bool updateInterfaces)
        {
            uint i;

            bool camsUpdated;

            ManagedInterfaceList interfaceList = GetInterfaces(updateInterfaces);

            uint count = (uint)interfaceList.Count;
            camsUpdated = false;

            for (i = 0; i < count; i++)
            {
                // The interface call stays on the left of || so every interface updates. With
                // camsUpdated first, short-circuiting would skip the remaining interfaces once one
                // returned true.
                camsUpdated = interfaceList[(int)i].UpdateCameras() || camsUpdated;
            }

            // Clean up Interface lists.
            DisposeInterfaces(interfaceList);

            // The interfaces fetched here were disposed just above. The result only says whether
            // any interface reported a change.
            return camsUpdated;
        }

        //
        // Updates the lists of cameras.
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool UpdateCameras()
        {
            return UpdateCameras(true);
        }

        //
        // Disposes the interface list.
        //
        public virtual void DisposeInterfaces(ManagedInterfaceList interfaceList)
        {
            foreach (var Item in interfaceList)
            {
                // Null entries are skipped. Each non-null interface is disposed, so the list's
                // items must not be used afterwards.
                if (Item != null)
                {
                    Item.Dispose();
                }
            }
        }

        //
        // Gets the current logging priority level enumeration.
        //
        public virtual ManagedLoggingLevel GetLoggingEventPriorityLevel()
        {
            return ManagedLogger.Instance.GetLoggingCallbackPriority();
        }

        //
        // Transport Layer System.
        //
        public virtual ManagedTransportLayerSystem TLSystem
        {
            get
            {
                return m_genTLSystemInfo;
            }
        }

        //
        // Uninitializes the system object and releases memory.
        //
        public void Dispose()
        {
          Dispose(true);
          // The native system is already released, and suppressing finalization keeps
          // Dispose(false) from releasing it again.
          GC.SuppressFinalize(this);
        }
    }
}
