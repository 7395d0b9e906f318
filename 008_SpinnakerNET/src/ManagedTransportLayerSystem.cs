using System;
using System.Runtime.InteropServices;
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
    /// <summary>
    /// Gives access to the system's Transport Layer node map.
    /// </summary>
    public class ManagedTransportLayerSystem : IDisposable
    {
        public ManagedTransportLayerSystem(NodeMap pNodeMapTLSystem)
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
