using ImagePayloadType = SpinnakerNET.PayloadTypeInfoIDs;

namespace SpinnakerNET
{
    public partial class ManagedImageList
    {
        /// <summary>
        /// The first image of the given pixel format, or null.
        /// </summary>
        public virtual IManagedImage GetByPixelFormat(PixelFormatEnums pixelFormat)
        {
            return Find(image => image.PixelFormat == pixelFormat);
        }

        /// <summary>
        /// The first image of the given payload type, or null.
        /// </summary>
        public virtual IManagedImage GetByPayloadType(ImagePayloadType imagePayloadType)
        {
            return Find(image => image.PayloadType == imagePayloadType);
        }

        /// <summary>
        /// The first image of the given stream, or null.
        /// </summary>
        public virtual IManagedImage GetByStreamIndex(uint streamIndex)
        {
            return Find(image => image.StreamIndex == streamIndex);
        }
    }
}
