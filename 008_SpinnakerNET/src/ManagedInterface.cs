using System;
using System.Reflection;

namespace SpinnakerNET
{
    // a C# wrapper class for managed interface.
    public partial class ManagedInterface : IManagedInterface
    {
        //
        // Destructs managed interface object.
        //
        ~ManagedInterface()
        {
            Dispose(false);
        }

        // Constructor
        public unsafe ManagedInterface()
        {
            // Every pointer and reference starts null, so GetTLNodeMap throws until m_pNodeMap is
            // assigned.
            m_pNativeSystemPtr = null;
            m_bFirstIteration = true;
            m_pNativeInterface = null;
            m_genTLInterfaceInfo = null;
            m_pNodeMap = null;

        }

        //
        // Gets the cameras object of the current interface object.
        //
        public virtual ManagedCameraList GetCameras()
        {
            // The parameterless overload always asks for the camera list to be refreshed.
            bool updateCams = true;

            return GetCameras(updateCams);
        }

        //
        // Get the interface node map (TLNodeMap - Transport Layer node map).
        //
        public virtual GenApi.INodeMap GetTLNodeMap() 
        { 
            GenApi.NodeMap nodeMap = m_pNodeMap;
            // The map is null before it is assigned and after Dispose(true) clears it, so callers
            // get an exception rather than a null map.
            if (nodeMap == null)
            {
                throw new NullReferenceException("ManagedTransportLayerInterface pointer is null.");
            }
            return nodeMap;
        }

        //
        // Returns the native Interface Pointer.
        //
        public virtual unsafe Spinnaker.InterfacePtr* GetNativeInterfacePtr() 
        { 
            return m_pNativeInterface; 
        } 

        public virtual ManagedTransportLayerInterface TLInterface
        {
            get
            {
                return m_genTLInterfaceInfo;
            }
        }

        //
        // clean up unmanaged & managed resources.
        //
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            // Managed references are dropped only on explicit disposal. The finalizer path touches
            // just the native interface, because other managed objects may already be finalized.
            if (disposing)
            {
                m_genTLInterfaceInfo = null;
                m_pNodeMap = null;                      
                ReleaseNativeInterface();
            }
            else
            {
                ReleaseNativeInterface();
            }
        }

        //
        // Un-initializes the ManagedInterface.
        //
        public void Dispose()
        {
            Dispose(true);
            // The native interface is already released, so the finalizer must not run
            // Dispose(false) again.
            GC.SuppressFinalize(this);
        }

        //
        // Private Implemention
        //
        
        private unsafe Spinnaker.InterfacePtr* m_pNativeInterface; // Interface object
        private unsafe Spinnaker.SystemPtr* m_pNativeSystemPtr; // Parent System object
        private bool m_bFirstIteration; // First iteration marker        
        private ManagedTransportLayerInterface m_genTLInterfaceInfo; // Interface Info.
        private GenApi.NodeMap m_pNodeMap; // Node map objects        
    }
}
