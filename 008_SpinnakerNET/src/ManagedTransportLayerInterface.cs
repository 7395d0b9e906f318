using System;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
    /// <summary>
    /// Gives access to the interface's Transport Layer node map.
    /// </summary>
    public class ManagedTransportLayerInterface : IDisposable
    {
        public ManagedTransportLayerInterface(NodeMap pNodeMapTLInterface)
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
