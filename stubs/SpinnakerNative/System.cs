// Stand-in for the native camera library under SpinnakerNET: the simulated system (interfaces and
// cameras with their node maps), its control (which stands for the hardware) and the native
// system, interface and camera pointers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Spinnaker.GenApi;

namespace Spinnaker
{
    internal enum CameraKind { GEV, IIDC }

    /// <summary>A simulated camera: serial, model, vendor and its node maps.</summary>
    internal sealed partial class SimCamera
    {
        public readonly string Serial;
        public readonly CameraKind Kind;
        public readonly SimNodeMap DeviceMap = new SimNodeMap();
        public readonly SimNodeMap TLDeviceMap = new SimNodeMap();
        public readonly List<SimNodeMap> StreamMaps = new List<SimNodeMap>();
        public bool Removed;

        public SimCamera(string serial, CameraKind kind)
        {
            Serial = serial;
            Kind = kind;
            string model = kind == CameraKind.GEV ? "Sim GEV 640" : "Sim IIDC 640";
            TLDeviceMap.Str("DeviceID", kind + "_" + serial, 64, AccessMode.RO);
            TLDeviceMap.Str("DeviceSerialNumber", serial, 64, AccessMode.RO);
            TLDeviceMap.Str("DeviceVendorName", "Simulated Vision", 64, AccessMode.RO);
            TLDeviceMap.Str("DeviceModelName", model, 64, AccessMode.RO);
            TLDeviceMap.Str("DeviceDisplayName", "Simulated Vision " + model, 64, AccessMode.RO);
            TLDeviceMap.Str("DeviceUserID", "", 16);
            TLDeviceMap.Enum("DeviceType", "GEV", "IIDC").Current = TLDeviceMap["EnumEntry_DeviceType_" + kind];
            TLDeviceMap.Int("DeviceLinkSpeed", kind == CameraKind.GEV ? 125000000 : 50000000, 0, long.MaxValue, 1, AccessMode.RO);
            var stream = new SimNodeMap();
            stream.Str("StreamID", "0", 16, AccessMode.RO);
            stream.Int("StreamBufferCountManual", 10, 1, 100);
            StreamMaps.Add(stream);
            BuildDeviceMap(model);
        }

        private void BuildDeviceMap(string model)
        {
            SimNodeMap m = DeviceMap;
            SimNode root = m.Add(new SimNode("Root", NodeKind.Category) { Access = AccessMode.RO });
            m.Str("DeviceModelName", model, 64, AccessMode.RO);
            m.Str("DeviceSerialNumber", Serial, 64, AccessMode.RO);
            SimNode sensorWidth = m.Int("SensorWidth", 640, 640, 640, 1, AccessMode.RO);
            SimNode sensorHeight = m.Int("SensorHeight", 480, 480, 480, 1, AccessMode.RO);
            SimNode width = m.Int("Width", 640, 16, 640, 4);
            SimNode height = m.Int("Height", 480, 8, 480, 2);
            SimNode offsetX = m.Int("OffsetX", 0, 0, 0, 4);
            SimNode offsetY = m.Int("OffsetY", 0, 0, 0, 2);
            SimNode widthMax = m.Int("WidthMax", 0, 0, 640, 1, AccessMode.RO);
            SimNode heightMax = m.Int("HeightMax", 0, 0, 480, 1, AccessMode.RO);
            widthMax.Computed = () => sensorWidth.IntValue - offsetX.IntValue;
            heightMax.Computed = () => sensorHeight.IntValue - offsetY.IntValue;
            width.MaxOf = widthMax.Computed;
            height.MaxOf = heightMax.Computed;
            offsetX.MaxOf = () => sensorWidth.IntValue - width.IntValue;
            offsetY.MaxOf = () => sensorHeight.IntValue - height.IntValue;
            m.Enum("PixelFormat", "Mono8", "Mono16", "RGB8", "BGR8");
            m.Int("PayloadSize", 0, 0, long.MaxValue, 1, AccessMode.RO).Computed = () => ImageBytes + ChunkBytes;
            m.Float("ExposureTime", 5000, 10, 1000000);
            m.Float("Gain", 0, 0, 24);
            m.Enum("TestPattern", "Off", "Increment");
            m.Bool("ReverseX", false);
            m.Str("DeviceUserID", "", 16);
            m.Add(new SimNode("AcquisitionStart", NodeKind.Command));
            SimNode port = m.Add(new SimNode("DeviceScratchPort", NodeKind.Port) { Port = new MemoryPort(64) });
            m.Reg("DeviceScratchInt", NodeKind.IntReg, port, 0, 4);
            m.Reg("DeviceScratchFloat", NodeKind.FloatReg, port, 8, 8);
            m.Reg("DeviceScratchString", NodeKind.StringReg, port, 16, 16);
            m.Reg("FileAccessBuffer", NodeKind.Register, port, 32, 16);
            BuildChunkAndEventNodes();
            root.Features.AddRange(m.Nodes.Where(n => n != root && n.Kind != NodeKind.EnumEntry));
        }

        partial void BuildChunkAndEventNodes();

        public int BytesPerPixel
        {
            get
            {
                switch (DeviceMap["PixelFormat"].Current.StringValue)
                {
                    case "Mono8": return 1;
                    case "Mono16": return 2;
                    default: return 3;
                }
            }
        }

        public long ImageBytes { get { return DeviceMap["Width"].IntValue * DeviceMap["Height"].IntValue * BytesPerPixel; } }

        public void CheckPresent()
        {
            if (Removed)
                throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_NOT_AVAILABLE, "Camera " + Serial + " has been removed.");
        }
    }

    /// <summary>A simulated interface: its cameras now, and as of its last scan.</summary>
    internal sealed class SimInterface
    {
        public readonly string Id;
        public readonly SimNodeMap TLMap = new SimNodeMap();
        public readonly List<SimCamera> Cameras = new List<SimCamera>();
        public List<SimCamera> Scanned = new List<SimCamera>();
        public bool Removed;

        public SimInterface(string id)
        {
            Id = id;
            TLMap.Str("InterfaceID", id, 64, AccessMode.RO);
            TLMap.Str("InterfaceDisplayName", "Simulated interface " + id, 64, AccessMode.RO);
            TLMap.Int("DeviceSelector", 0, 0, 64);
        }

        /// <summary>Rescans: true when the camera set differs from the last scan.</summary>
        public bool Rescan()
        {
            bool changed = !Scanned.SequenceEqual(Cameras);
            Scanned = new List<SimCamera>(Cameras);
            if (changed) Log.Write(LogLevel.LOG_LEVEL_INFO, "Interface " + Id + " has " + Cameras.Count + " cameras.");
            return changed;
        }
    }

    /// <summary>The simulated system: its interfaces and transport-layer map.</summary>
    internal sealed class SimSystem
    {
        public readonly List<SimInterface> Interfaces = new List<SimInterface>();
        public readonly SimNodeMap TLMap = new SimNodeMap();
        public bool Released;

        public SimSystem(IEnumerable<IEnumerable<KeyValuePair<string, CameraKind>>> layout)
        {
            TLMap.Str("TLID", "SimulatedTL", 64, AccessMode.RO);
            TLMap.Str("TLVendorName", "Simulated Vision", 64, AccessMode.RO);
            TLMap.Str("TLVersion", "1.0", 64, AccessMode.RO);
            TLMap.Int("InterfaceSelector", 0, 0, 64);
            foreach (var cameras in layout)
            {
                var itf = new SimInterface("Interface" + Interfaces.Count);
                foreach (var c in cameras) itf.Cameras.Add(new SimCamera(c.Key, c.Value));
                Interfaces.Add(itf);
            }
            Log.Write(LogLevel.LOG_LEVEL_INFO, "System created with " + Interfaces.Count + " interfaces.");
        }

        public void CheckLive()
        {
            if (Released)
                throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_INVALID_HANDLE, "The system has been released.");
        }
    }

    /// <summary>
    /// The stand-in's control, standing for the hardware: the layout new systems are built from,
    /// and plugging and unplugging cameras and interfaces of the live system.
    /// </summary>
    internal static partial class Control
    {
        /// <summary>Interfaces, each with its cameras (serial and kind); read when a system is created.</summary>
        public static List<List<KeyValuePair<string, CameraKind>>> Layout = DefaultLayout();

        /// <summary>The system created last, while it is not released.</summary>
        public static SimSystem System;

        public static List<List<KeyValuePair<string, CameraKind>>> DefaultLayout()
        {
            return new List<List<KeyValuePair<string, CameraKind>>>
            {
                new List<KeyValuePair<string, CameraKind>>
                {
                    new KeyValuePair<string, CameraKind>("1001", CameraKind.GEV),
                    new KeyValuePair<string, CameraKind>("1002", CameraKind.IIDC),
                },
            };
        }

        public static SimCamera Camera(string serial)
        {
            return System.Interfaces.SelectMany(i => i.Cameras).First(c => c.Serial == serial);
        }

        public static SimCamera Plug(int interfaceIndex, string serial, CameraKind kind = CameraKind.GEV)
        {
            var camera = new SimCamera(serial, kind);
            SimInterface itf = System.Interfaces[interfaceIndex];
            itf.Cameras.Add(camera);
            Log.Write(LogLevel.LOG_LEVEL_INFO, "Camera " + serial + " plugged on " + itf.Id + ".");
            Arrived(itf, camera);
            return camera;
        }

        public static void Unplug(string serial)
        {
            SimCamera camera = Camera(serial);
            SimInterface itf = System.Interfaces.First(i => i.Cameras.Contains(camera));
            itf.Cameras.Remove(camera);
            Log.Write(LogLevel.LOG_LEVEL_INFO, "Camera " + serial + " unplugged from " + itf.Id + ".");
            Removed(itf, camera);
            camera.Removed = true;
        }

        public static SimInterface PlugInterface()
        {
            var itf = new SimInterface("Interface" + System.Interfaces.Count);
            System.Interfaces.Add(itf);
            Log.Write(LogLevel.LOG_LEVEL_INFO, "Interface " + itf.Id + " plugged.");
            InterfaceArrived(itf);
            return itf;
        }

        public static void UnplugInterface(int index)
        {
            SimInterface itf = System.Interfaces[index];
            System.Interfaces.RemoveAt(index);
            Log.Write(LogLevel.LOG_LEVEL_INFO, "Interface " + itf.Id + " unplugged.");
            InterfaceRemoved(itf);
            itf.Removed = true;
        }

        static partial void Arrived(SimInterface itf, SimCamera camera);
        static partial void Removed(SimInterface itf, SimCamera camera);
        static partial void InterfaceArrived(SimInterface itf);
        static partial void InterfaceRemoved(SimInterface itf);
    }

    /// <summary>Native system pointer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe struct SystemPtr
    {
        private long id;

        internal SimSystem S
        {
            get
            {
                SimSystem s;
                fixed (SystemPtr* p = &this) s = Registry.Get<SimSystem>(p);
                s.CheckLive();
                return s;
            }
        }

        /// <summary>
        /// Each call builds a fresh system from Control.Layout and returns a new pointer.
        /// Spinnaker's GetInstance instead hands back one shared, reference-counted system.
        /// </summary>
        internal static SystemPtr* GetInstance()
        {
            var system = new SimSystem(Control.Layout);
            Control.System = system;
            return Registry.New<SystemPtr>(system, 8);
        }

        /// <summary>Releases the system; later calls through this pointer are refused.</summary>
        internal void ReleaseInstance()
        {
            // A single release marks this system released at once. Spinnaker keeps a reference
            // count, and releases the system only when that count drops to zero.
            SimSystem s = Registry.Find(id) as SimSystem;
            if (s == null) return;
            s.Released = true;
            if (Control.System == s) Control.System = null;
            Log.Write(LogLevel.LOG_LEVEL_INFO, "System released.");
        }

        internal int GetInterfaceCount() { return S.Interfaces.Count; }

        internal void GetInterface(int index, InterfacePtr* target)
        {
            *(long*)target = Registry.Add(S.Interfaces[index]);
        }

        internal GenApi.INodeMap* GetTLNodeMap() { return (GenApi.INodeMap*)S.TLMap.Native; }
    }

    /// <summary>The native side of the given InterfacePtr.</summary>
    internal static unsafe class InterfaceNative
    {
        private static SimInterface Of(ref InterfacePtr p)
        {
            fixed (InterfacePtr* q = &p)
            {
                SimInterface itf = Registry.Get<SimInterface>(q);
                if (itf.Removed)
                    throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_NOT_AVAILABLE, "Interface " + itf.Id + " has been removed.");
                return itf;
            }
        }

        public static GenApi.INodeMap* GetTLNodeMap(this ref InterfacePtr p) { return (GenApi.INodeMap*)Of(ref p).TLMap.Native; }

        public static bool UpdateCameras(this ref InterfacePtr p) { return Of(ref p).Rescan(); }

        /// <summary>The cameras as of the last scan, rescanning first when update is set.</summary>
        public static int GetCameraCount(this ref InterfacePtr p, bool update)
        {
            SimInterface itf = Of(ref p);
            if (update) itf.Rescan();
            return itf.Scanned.Count;
        }

        public static CameraPtr* GetCamera(this ref InterfacePtr p, int index)
        {
            return Registry.New<CameraPtr>(Of(ref p).Scanned[index], 8);
        }
    }

    /// <summary>Native camera pointer; the same memory serves as its CameraBase.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct CameraPtr
    {
        private long id;
    }

    /// <summary>Native camera base: the camera's maps.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct CameraBase
    {
        private long id;

        internal SimCamera C
        {
            get
            {
                SimCamera c;
                fixed (CameraBase* p = &this) c = Registry.Get<SimCamera>(p);
                c.CheckPresent();
                return c;
            }
        }

        /// <summary>
        /// The device map is handed out whether or not the camera has been initialised. Spinnaker's
        /// GetNodeMap requires Init to have been called first.
        /// </summary>
        public GenApi.INodeMap* GetNodeMap() { return (GenApi.INodeMap*)C.DeviceMap.Native; }
        public GenApi.INodeMap* GetTLDeviceNodeMap() { return (GenApi.INodeMap*)C.TLDeviceMap.Native; }
        public int GetNumStreams() { return C.StreamMaps.Count; }
        public GenApi.INodeMap* GetTLStreamNodeMap(int index) { return (GenApi.INodeMap*)C.StreamMaps[index].Native; }
    }
}
