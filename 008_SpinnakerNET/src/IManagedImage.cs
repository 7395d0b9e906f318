using System;
using System.Drawing;
using ImagePayloadType = SpinnakerNET.PayloadTypeInfoIDs;

namespace SpinnakerNET
{
    /// <summary>
    /// An image: its pixel data and how it was delivered.
    /// </summary>
    public interface IManagedImage : IDisposable
    {
        PixelFormatEnums PixelFormat { get; }
        ImagePayloadType PayloadType { get; }
        uint StreamIndex { get; }
        byte[] ManagedData { get; }
        Bitmap bitmap { get; }
        IntPtr DataPtr { get; }
        ulong ImageSize { get; }
    }
}
