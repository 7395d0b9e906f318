/*
 * Declares list operations that drop every image matching a pixel format, payload type or stream
 * index, and that append another list's images.
 */
using ImagePayloadType = SpinnakerNET.PayloadTypeInfoIDs;

namespace SpinnakerNET
{
    /// <summary>
    /// A list of images.
    /// </summary>
    public interface IManagedImageList
    {
        void RemoveByPixelFormat(PixelFormatEnums pixelFormat);
        void RemoveByPayloadType(ImagePayloadType imagePayloadType);
        void RemoveByStreamIndex(uint streamIndex);
        void Append(IManagedImageList otherList);
    }
}
