/*
 * Wraps a native camera pointer together with managed node maps for the transport-layer device and
 * each stream, plus an unmanaged pointer array freed on disposal. The constructor leaves every
 * field null and both lists empty, so the node-map accessors, TLStream and GetNativeCameraPtrBase
 * throw until values are assigned. Disposal releases only that pointer array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SpinnakerNET
{
    public unsafe partial class ManagedCameraBase : IManagedCameraBase, IDisposable
    {
        protected SpinnakerNET.GenApi.NodeMap m_pNodeMap;
        protected SpinnakerNET.GenApi.NodeMap m_pGenTLNodeMap;
        protected readonly List<SpinnakerNET.GenApi.NodeMap> m_pStreamNodeMapList;
        public ManagedTransportLayerDevice m_genTLDeviceInfo;
        public readonly List<ManagedTransportLayerStream> m_genTLDataStreamInfoList;
        Spinnaker.CameraBase* m_pNativeCameraBase = null;
        /// <summary>
        /// Array of buffer pointers allocated from the HGlobal heap; null means nothing is held to
        /// free.
        /// </summary>
        byte** m_ppUserNonContiguousBuffer = null;

        unsafe void DisposeUserNonContiguousBuffer()
        {
            if (m_ppUserNonContiguousBuffer != null)
            {
                Marshal.FreeHGlobal(new IntPtr(m_ppUserNonContiguousBuffer));
                // Resetting to null makes repeated calls harmless, since the null check then skips
                // FreeHGlobal.
                m_ppUserNonContiguousBuffer = null;
            }
        }

        public virtual SpinnakerNET.GenApi.INodeMap GetTLDeviceNodeMap()
        {
            if (m_pGenTLNodeMap != null)
                return m_pGenTLNodeMap;
            else
                throw new SpinnakerException("Parameter m_pGenTLNodeMap is not initialized");
        }
        public virtual SpinnakerNET.GenApi.INodeMap GetTLStreamNodeMap(int streamIndex)
        {
            // An index outside the list throws ArgumentOutOfRangeException from List before this
            // null check runs.
            if (m_pStreamNodeMapList[streamIndex] != null)
                return m_pStreamNodeMapList[streamIndex];
            else
                throw new SpinnakerException("Parameter m_pStreamNodeMapList at stream index is not initialized");
        }
        public virtual SpinnakerNET.GenApi.INodeMap GetTLStreamNodeMap()
        {
            // Stream 0 is the default; on an empty list the indexer throws
            // ArgumentOutOfRangeException rather than SpinnakerException.
            if (m_pStreamNodeMapList[0] != null)
                return m_pStreamNodeMapList[0];
            else
                throw new SpinnakerException("Parameter m_pStreamNodeMapList at stream index 0 is not initialized");
        }
        internal unsafe ManagedCameraBase()
        {
            m_pStreamNodeMapList = new List<SpinnakerNET.GenApi.NodeMap>();
            m_genTLDataStreamInfoList = new List<ManagedTransportLayerStream>();
            m_pGenTLNodeMap = null;
            m_pStreamNodeMapList.Clear();
            m_genTLDeviceInfo = null;
            m_pNativeCameraBase = null;
            m_ppUserNonContiguousBuffer = null;
            m_pStreamNodeMapList.Clear();
            m_genTLDataStreamInfoList.Clear();
        }
        internal unsafe Spinnaker.CameraBase* GetNativeCameraPtrBase()
        {
            Spinnaker.CameraBase* pNativeCamera = m_pNativeCameraBase;
            // A null pointer is reported as disposed, which also covers a camera whose native
            // pointer was never set.
            if (pNativeCamera == null)
            {
                throw new ObjectDisposedException(ToString());
            }

            return pNativeCamera;
        }
        public virtual ManagedTransportLayerDevice TLDevice { get { return m_genTLDeviceInfo; } }
        /// <summary>
        /// Throws ArgumentOutOfRangeException while no stream info has been added.
        /// </summary>
        public virtual ManagedTransportLayerStream TLStream { get { return m_genTLDataStreamInfoList[0]; } }

        protected virtual void Dispose(bool disposing)
        {
            // The buffer is freed only on the explicit Dispose path, not when called with false.
            if (disposing)
            {
                DisposeUserNonContiguousBuffer();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization skips any finalizer once cleanup has run here.
            GC.SuppressFinalize(this);
        }

    }
}
