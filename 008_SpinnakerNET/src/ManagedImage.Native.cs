using System;
using System.Drawing;
using System.Drawing.Imaging;
using Spinnaker;
using ImagePayloadType = SpinnakerNET.PayloadTypeInfoIDs;

namespace SpinnakerNET
{
    public partial class ManagedImage
    {
        /// <summary>
        /// Wraps a native image; the wrapper releases it.
        /// </summary>
        internal static unsafe ManagedImage FromNative(ImagePtr* image)
        {
            var managed = new ManagedImage();
            managed.m_pNativeImagePtr = image;
            return managed;
        }

        /// <summary>
        /// The address of the image buffer.
        /// </summary>
        public virtual unsafe IntPtr DataPtr
        {
            get { return NativeError.Library(() => ImagePtr.GetData(m_pNativeImagePtr)); }
        }

        /// <summary>
        /// The size of the buffer: the image data, then chunk data when chunk mode is on.
        /// </summary>
        public virtual unsafe ulong ImageSize
        {
            get { return NativeError.Library(() => ImagePtr.GetImageSize(m_pNativeImagePtr)); }
        }

        public virtual unsafe PixelFormatEnums PixelFormat
        {
            get { return NativeError.Library(() => (PixelFormatEnums)ImagePtr.GetPixelFormat(m_pNativeImagePtr)); }
        }

        public virtual unsafe ImagePayloadType PayloadType
        {
            get { return NativeError.Library(() => (ImagePayloadType)ImagePtr.GetPayloadType(m_pNativeImagePtr)); }
        }

        public virtual unsafe uint StreamIndex
        {
            get { return NativeError.Library(() => ImagePtr.GetStreamIndex(m_pNativeImagePtr)); }
        }

        /// <summary>
        /// Makes this image an own native copy of the source's buffer.
        /// </summary>
        internal unsafe void DeepCopy(ManagedImage source)
        {
            NativeError.Library(() => { m_pNativeImagePtr = ImagePtr.DeepCopy(source.m_pNativeImagePtr); });
        }

        /// <summary>
        /// Releases the native image, once, and drops the cached data and bitmap.
        /// </summary>
        private unsafe void Dispose_Unsafe()
        {
            if (m_pNativeImagePtr != null)
            {
                ImagePtr.Release(m_pNativeImagePtr);
                m_pNativeImagePtr = null;
            }
            m_data = null;
            m_bitmap = null;
        }

        private void Dispose_Safe()
        {
            if (m_bitmap != null)
            {
                m_bitmap.Dispose();
            }
            Dispose_Unsafe();
        }

        /// <summary>
        /// Builds the bitmap from the native image's size and pixels: 8-bit grey for mono
        /// formats (the high byte of Mono16), 24-bit colour otherwise.
        /// </summary>
        private unsafe void UpdateBitmap()
        {
            int width = NativeError.Library(() => ImagePtr.GetWidth(m_pNativeImagePtr));
            int height = ImagePtr.GetHeight(m_pNativeImagePtr);
            PixelFormatEnums format = PixelFormat;
            bool mono = format == PixelFormatEnums.Mono8 || format == PixelFormatEnums.Mono16;
            var bitmap = new Bitmap(width, height, mono ? System.Drawing.Imaging.PixelFormat.Format8bppIndexed
                : System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            if (mono)
            {
                ColorPalette palette = bitmap.Palette;
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                }
                bitmap.Palette = palette;
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            byte* source = (byte*)DataPtr;
            for (int y = 0; y < height; y++)
            {
                byte* row = (byte*)data.Scan0 + y * data.Stride;
                for (int x = 0; x < width; x++)
                {
                    int i = y * width + x;
                    switch (format)
                    {
                        case PixelFormatEnums.Mono8: row[x] = source[i]; break;
                        case PixelFormatEnums.Mono16: row[x] = source[2 * i + 1]; break;
                        case PixelFormatEnums.RGB8:
                            row[3 * x] = source[3 * i + 2]; row[3 * x + 1] = source[3 * i + 1]; row[3 * x + 2] = source[3 * i];
                            break;
                        default:
                            row[3 * x] = source[3 * i]; row[3 * x + 1] = source[3 * i + 1]; row[3 * x + 2] = source[3 * i + 2];
                            break;
                    }
                }
            }
            bitmap.UnlockBits(data);
            m_bitmap = bitmap;
        }
    }
}
