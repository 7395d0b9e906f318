/*
 * Declares the system root: listing interfaces and cameras, rescanning them, its transport-layer
 * node map, library version and logging priority, and disposing an interface list.
 */
using System;

namespace SpinnakerNET
{
    /// <summary>
    /// The system: the root of interfaces and cameras.
    /// </summary>
    public interface IManagedSystem : IDisposable
    {
        ManagedInterfaceList GetInterfaces();
        ManagedCameraList GetCameras();
        GenApi.INodeMap GetTLNodeMap();
        LibraryVersion GetLibraryVersion();
        bool UpdateCameras(bool updateInterfaces);
        bool UpdateCameras();
        void DisposeInterfaces(ManagedInterfaceList interfaceList);
        ManagedLoggingLevel GetLoggingEventPriorityLevel();
        ManagedTransportLayerSystem TLSystem { get; }
    }
}
