using System;

namespace SpinnakerNET
{
    /// <summary>
    /// An interface (a bus or network adapter) of the system and its cameras.
    /// </summary>
    public interface IManagedInterface : IDisposable
    {
        bool UpdateCameras();
        ManagedCameraList GetCameras();
        GenApi.INodeMap GetTLNodeMap();
        ManagedTransportLayerInterface TLInterface { get; }
    }
}
