/*
 * Keeps a list of managed images and adds removal by pixel format, payload type or stream index,
 * plus appending another image list. Each removal first looks the image up and throws a
 * SpinnakerException when the lookup returns null, so a missing match is never ignored silently.
 */
using System.Collections.Generic;
using System.Reflection;
using ImagePayloadType = SpinnakerNET.PayloadTypeInfoIDs;

namespace SpinnakerNET
{
    [DefaultMemberAttribute("Item")]
    public partial class ManagedImageList : List<IManagedImage>, IManagedImageList
    {
        public ManagedImageList()
        {
        }

        public virtual void RemoveByPixelFormat(PixelFormatEnums pixelFormat)
        {
            IManagedImage image = GetByPixelFormat(pixelFormat);

            if (image == null)
            {
                throw new SpinnakerException("Error removing image by pixel format; image not found");
            }

            // List.Remove drops only the first element equal to the found image, so any duplicates
            // stay in the list.
            this.Remove(image);
        }

        public virtual void RemoveByPayloadType(ImagePayloadType imagePayloadType)
        {
            IManagedImage image = GetByPayloadType(imagePayloadType);

            if (image == null)
            {
                throw new SpinnakerException("Error removing image by image payload type; image not found");
            }

            this.Remove(image);
        }

        public virtual void RemoveByStreamIndex(uint streamIndex)
        {
            IManagedImage image = GetByStreamIndex(streamIndex);

            if (image == null)
            {
                throw new SpinnakerException("Error removing image by stream index; image not found");
            }

            this.Remove(image);
        }

        public virtual void Append(IManagedImageList otherList)
        {
            // The cast needs otherList to be enumerable as IManagedImage; its items are added in
            // order after the existing ones.
            this.AddRange((IEnumerable<IManagedImage>)otherList);
        }
    }
}
