// Stand-in for the native camera library under SpinnakerNET: images, event objects and their
// delivery, image statistics, the stereo domain transform, chunk and event adapters and ports, and
// the native option and chunk types.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Spinnaker.GenApi;

namespace Spinnaker
{
    /// <summary>Twin of SpinnakerNET.PixelFormatEnums.</summary>
    internal enum PixelFormatEnums { Mono8 = 0, Mono16 = 1, RGB8 = 2, BGR8 = 3 }

    /// <summary>Twin of SpinnakerNET.StatisticsChannel.</summary>
    internal enum StatisticsChannel { GREY = 0, RED = 1, GREEN = 2, BLUE = 3 }

    /// <summary>Twin of SpinnakerNET.TIFFCompressionMethod.</summary>
    internal enum TIFFCompressionMethod { Lzw = 0 }

    /// <summary>Twin of SpinnakerNET.ImageFileFormat.</summary>
    internal enum ImageFileFormat { }

    internal struct JPG2Option { public uint quality; }
    internal struct TIFFOption { public TIFFCompressionMethod compression; }
    internal struct PGMOption { public bool binaryFile; }
    internal struct PPMOption { public bool binaryFile; }
    internal struct BMPOption { public bool indexedColor_8bit; }

    /// <summary>An image: its buffer in unmanaged memory, freed with its last pointer.</summary>
    internal sealed class SimImage
    {
        public readonly int Width, Height, PixelFormat;
        public readonly long Size;
        public readonly IntPtr Buffer;
        public int PayloadType = 1;
        public uint StreamIndex;
        private int refs = 1;

        public SimImage(int width, int height, int pixelFormat, long size)
        {
            Width = width; Height = height; PixelFormat = pixelFormat; Size = size;
            Buffer = Marshal.AllocHGlobal((int)size);
        }

        public int BytesPerPixel { get { return PixelFormat == 0 ? 1 : PixelFormat == 1 ? 2 : 3; } }

        public SimImage Copy()
        {
            var copy = new SimImage(Width, Height, PixelFormat, Size) { PayloadType = PayloadType, StreamIndex = StreamIndex };
            var bytes = new byte[Size];
            Marshal.Copy(Buffer, bytes, 0, bytes.Length);
            Marshal.Copy(bytes, 0, copy.Buffer, bytes.Length);
            return copy;
        }

        public void AddRef() { refs++; }

        public void Release()
        {
            if (--refs == 0) Marshal.FreeHGlobal(Buffer);
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ImagePtr
    {
        private long id;

        internal static unsafe SimImage Of(ImagePtr* p) { return Registry.Get<SimImage>(p); }

        internal static unsafe ImagePtr* New(SimImage image) { image.AddRef(); return Registry.New<ImagePtr>(image, 8); }

        internal static unsafe ImagePtr* DeepCopy(ImagePtr* source) { return Registry.New<ImagePtr>(Of(source).Copy(), 8); }

        internal static unsafe ImagePtr* Share(ImagePtr* p) { return New(Of(p)); }
        internal static unsafe IntPtr GetData(ImagePtr* p) { return Of(p).Buffer; }
        internal static unsafe ulong GetImageSize(ImagePtr* p) { return (ulong)Of(p).Size; }
        internal static unsafe int GetWidth(ImagePtr* p) { return Of(p).Width; }
        internal static unsafe int GetHeight(ImagePtr* p) { return Of(p).Height; }
        internal static unsafe PixelFormatEnums GetPixelFormat(ImagePtr* p) { return (PixelFormatEnums)Of(p).PixelFormat; }
        internal static unsafe int GetPayloadType(ImagePtr* p) { return Of(p).PayloadType; }
        internal static unsafe uint GetStreamIndex(ImagePtr* p) { return Of(p).StreamIndex; }

        internal static unsafe void Release(ImagePtr* p)
        {
            Of(p).Release();
            Registry.Free(p);
        }
    }

    internal enum EventKind { Device, Image, Interface, System }

    internal unsafe delegate void ImageCallback(ImagePtr* image);
    internal unsafe delegate void CameraCallback(CameraPtr* camera, ulong serial, bool arrived);
    internal unsafe delegate void InterfaceCallback(InterfacePtr* itf, bool arrived);

    /// <summary>A native event object: while it lives, every event of its kind reaches its callback.</summary>
    internal sealed class EventTarget
    {
        public EventKind Kind;
        public Action<string> OnDevice;
        public ImageCallback OnImage;
        public CameraCallback OnCamera;
        public InterfaceCallback OnInterface;
        public IntPtr Message;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct EventHandler
    {
        private long id;

        public static unsafe EventHandler* New(EventTarget target) { return Registry.New<EventHandler>(target, 8); }
    }

    /// <summary>Creates and deletes native event objects and delivers events to them.</summary>
    internal static unsafe class Events
    {
        public static Event* NewEvent(EventTarget target) { return Registry.New<Event>(target, 16); }

        public static void Delete(void* p)
        {
            var target = p == null ? null : Registry.Find(*(long*)p) as EventTarget;
            if (target != null && target.Message != IntPtr.Zero) Marshal.FreeHGlobal(target.Message);
            Registry.Free(p);
        }

        public static sbyte* Message(Event* e) { return (sbyte*)Registry.Get<EventTarget>(e).Message; }

        private static EventTarget[] Of(EventKind kind)
        {
            return Registry.All<EventTarget>().Where(t => t.Kind == kind).ToArray();
        }

        public static void Device(string message)
        {
            Log.Write(LogLevel.LOG_LEVEL_INFO, message);
            foreach (EventTarget t in Of(EventKind.Device))
            {
                if (t.Message != IntPtr.Zero) Marshal.FreeHGlobal(t.Message);
                t.Message = Marshal.StringToHGlobalAnsi(message);
                t.OnDevice(message);
            }
        }

        public static void Image(SimImage image)
        {
            foreach (EventTarget t in Of(EventKind.Image))
            {
                ImagePtr* p = ImagePtr.New(image);
                try { t.OnImage(p); } finally { ImagePtr.Release(p); }
            }
        }

        public static void Camera(SimCamera camera, bool arrived)
        {
            foreach (EventTarget t in Of(EventKind.Interface))
            {
                CameraPtr* p = Registry.New<CameraPtr>(camera, 8);
                t.OnCamera(p, ulong.Parse(camera.Serial), arrived);
            }
        }

        public static void Interface(SimInterface itf, bool arrived)
        {
            foreach (EventTarget t in Of(EventKind.System))
            {
                InterfacePtr native;
                *(long*)&native = Registry.Add(itf);
                try { t.OnInterface(&native, arrived); } finally { InterfacePtr.Destroy(&native); }
            }
        }
    }

    /// <summary>Per-channel image statistics; nothing here computes them, so every value is zero.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct ImageStatistics
    {
        private long id;

        public static ImageStatistics* New() { return Registry.New<ImageStatistics>(new object(), 8); }

        public void GetRange(StatisticsChannel c, out uint min, out uint max) { min = max = 0; }
        public void GetPixelValueRange(StatisticsChannel c, out uint min, out uint max) { min = max = 0; }
        public uint GetNumPixelValues(StatisticsChannel c) { return 0; }
        public float GetMean(StatisticsChannel c) { return 0; }

        public void GetHistogram(StatisticsChannel c, int[] histogram)
        {
            Array.Clear(histogram, 0, Math.Min(histogram.Length, 256));
        }
    }

    /// <summary>The stereo domain transform: an edge-preserving recursive filter of a disparity image
    /// guided by a rectified image, pass by pass, rows then columns, keeping size and format.</summary>
    internal static unsafe class ImageUtilityStereo
    {
        public static void DomainTransform(ImagePtr* disparity, ImagePtr* rectified, float sigmaSpatial, float sigmaColor, int passes)
        {
            SimImage d = ImagePtr.Of(disparity), g = ImagePtr.Of(rectified);
            if (d.Width != g.Width || d.Height != g.Height)
                throw Refusal.Of(RefusalKind.Argument, Error.SPINNAKER_ERR_INVALID_PARAMETER, "The images differ in size.");
            int w = d.Width, h = d.Height, n = w * h;
            double[] values = Read(d), guide = Read(g);
            for (int pass = 0; pass < passes; pass++)
            {
                double sigmaH = sigmaSpatial * Math.Sqrt(3) * Math.Pow(2, passes - pass - 1) / Math.Sqrt(Math.Pow(4, passes) - 1);
                double a = Math.Exp(-Math.Sqrt(2) / sigmaH);
                for (int y = 0; y < h; y++) Filter(values, guide, y * w, 1, w, a, sigmaSpatial / sigmaColor);
                for (int x = 0; x < w; x++) Filter(values, guide, x, w, h, a, sigmaSpatial / sigmaColor);
            }
            Write(d, values);
        }

        private static void Filter(double[] v, double[] g, int start, int step, int count, double a, double ratio)
        {
            var weight = new double[count];
            for (int i = 1; i < count; i++)
                weight[i] = Math.Pow(a, 1 + ratio * Math.Abs(g[start + i * step] - g[start + (i - 1) * step]));
            for (int i = 1; i < count; i++)
                v[start + i * step] += weight[i] * (v[start + (i - 1) * step] - v[start + i * step]);
            for (int i = count - 2; i >= 0; i--)
                v[start + i * step] += weight[i + 1] * (v[start + (i + 1) * step] - v[start + i * step]);
        }

        private static double[] Read(SimImage image)
        {
            var result = new double[image.Width * image.Height];
            byte* p = (byte*)image.Buffer;
            for (int i = 0; i < result.Length; i++)
                result[i] = image.BytesPerPixel == 2 ? ((ushort*)p)[i] : p[i * image.BytesPerPixel];
            return result;
        }

        private static void Write(SimImage image, double[] values)
        {
            byte* p = (byte*)image.Buffer;
            for (int i = 0; i < values.Length; i++)
            {
                double v = Math.Round(values[i]);
                if (image.BytesPerPixel == 2) ((ushort*)p)[i] = (ushort)Math.Max(0, Math.Min(65535, v));
                else for (int c = 0; c < image.BytesPerPixel; c++) p[i * image.BytesPerPixel + c] = (byte)Math.Max(0, Math.Min(255, v));
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ChunkData
    {
        private long id;
    }

    [StructLayout(LayoutKind.Sequential, Size = 36)]
    internal struct InferenceBoundingBox
    {
        /// <summary>
        /// Only the box type is declared here, and the rest of the 36 bytes is unnamed padding,
        /// whereas Spinnaker's InferenceBoundingBox also carries the class id, the confidence and
        /// the box geometry.
        /// </summary>
        public short boxType;
    }

    /// <summary>A bounding-box result's header: version, box count and box size.</summary>
    internal sealed class SimBoxResult
    {
        public sbyte Version, BoxSize;
        public short BoxCount;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct InferenceBoundingBoxResult
    {
        private long id;
        private SimBoxResult R { get { fixed (InferenceBoundingBoxResult* p = &this) return Registry.Get<SimBoxResult>(p); } }
        public sbyte GetVersion() { return R.Version; }
        public short GetBoxCount() { return R.BoxCount; }
        public sbyte GetBoxSize() { return R.BoxSize; }
    }
}

namespace Spinnaker.GenApi
{
    /// <summary>Native chunk adapter of a kind, attached to a node map.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct CChunkAdapter
    {
        private long id;
        private SimChunkAdapter A { get { fixed (CChunkAdapter* p = &this) return Registry.Get<SimChunkAdapter>(p); } }

        internal static CChunkAdapter* New(CameraKind kind, IntPtr nodeMap)
        {
            return Registry.New<CChunkAdapter>(new SimChunkAdapter(kind, Registry.Get<SimNodeMap>((void*)nodeMap)), 8);
        }

        internal int[] AttachBuffer(IntPtr buffer, int length) { return A.Attach(Copy(buffer, length)); }

        internal bool CheckBufferLayout(IntPtr buffer, int length) { return A.Walk(Copy(buffer, length)) != null; }

        internal static byte[] Copy(IntPtr buffer, int length)
        {
            var bytes = new byte[length];
            Marshal.Copy(buffer, bytes, 0, length);
            return bytes;
        }
    }

    /// <summary>Native event adapter of a kind, attached to a node map.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct CEventAdapter
    {
        private long id;
        private SimEventAdapter A { get { fixed (CEventAdapter* p = &this) return Registry.Get<SimEventAdapter>(p); } }

        internal static CEventAdapter* New(CameraKind kind, IntPtr nodeMap)
        {
            return Registry.New<CEventAdapter>(new SimEventAdapter(kind, Registry.Get<SimNodeMap>((void*)nodeMap)), 8);
        }

        internal void DeliverMessage(IntPtr message, int length) { A.Deliver(CChunkAdapter.Copy(message, length)); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 96)]
    internal unsafe struct CChunkPort
    {
        private long id;
        public void Read(IntPtr buffer, long address, long length) { fixed (CChunkPort* p = &this) ((IPort*)p)->Read(buffer, address, length); }
        public void Write(IntPtr buffer, long address, long length) { fixed (CChunkPort* p = &this) ((IPort*)p)->Write(buffer, address, length); }
    }

    [StructLayout(LayoutKind.Sequential, Size = 96)]
    internal unsafe struct CEventPort
    {
        private long id;
        public void Read(IntPtr buffer, long address, long length) { fixed (CEventPort* p = &this) ((IPort*)p)->Read(buffer, address, length); }
        public void Write(IntPtr buffer, long address, long length) { fixed (CEventPort* p = &this) ((IPort*)p)->Write(buffer, address, length); }
    }
}

