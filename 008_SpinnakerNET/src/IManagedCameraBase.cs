/*
 * Declares a camera's transport-layer access: the device node map, stream node maps chosen by
 * index or not, and device and stream views.
 */
namespace SpinnakerNET
{
    /// <summary>
    /// A camera's transport-layer maps.
    /// </summary>
    public interface IManagedCameraBase
    {
        GenApi.INodeMap GetTLDeviceNodeMap();
        GenApi.INodeMap GetTLStreamNodeMap(int streamIndex);
        GenApi.INodeMap GetTLStreamNodeMap();
        ManagedTransportLayerDevice TLDevice { get; }
        ManagedTransportLayerStream TLStream { get; }
    }
}
