// Stand-in for the native camera library under SpinnakerNET: what a simulated camera makes when the
// control tells it to expose (the image, its chunk data, the ExposureEnd event), and the layouts of
// chunk data and event messages, which the chunk and event adapters of each kind read.
//
// Chunk data follows the image data in the buffer. Every block, the image data first, is followed by
// an 8-byte trailer naming its id and its data length; the adapter walks the trailers back from the
// end of the buffer, and a valid layout walks back exactly to the buffer's start.
//   GEV trailer:  id (u32, big-endian), length (u32, big-endian)
//   IIDC trailer: length (u32, little-endian), id (u32, little-endian)
// Ids: 1 image, 2 FrameID, 3 ExposureTime, 4 Timestamp; chunk values are 8 bytes, little-endian.
//
// Event messages: GEV: id (u16, big-endian), data length (u16, big-endian), data;
//                 IIDC: data length (u32, little-endian), id (u32, little-endian), data.
// ExposureEnd has id 0x9001 and data FrameID (i64, little-endian), Timestamp (i64, little-endian).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Spinnaker.GenApi;

namespace Spinnaker
{
    internal sealed partial class SimCamera
    {
        public const int ExposureEndId = 0x9001;
        private static readonly string[] chunkNames = { "FrameID", "ExposureTime", "Timestamp" };
        private readonly bool[] chunkEnabled = new bool[3];
        private long frameId, timestamp;

        partial void BuildChunkAndEventNodes()
        {
            SimNodeMap m = DeviceMap;
            m.Bool("ChunkModeActive", false);
            SimNode selector = m.Enum("ChunkSelector", chunkNames);
            SimNode enable = m.Bool("ChunkEnable", false);
            enable.Written = n => chunkEnabled[selector.Current.IntValue] = n.BoolValue;
            selector.Written = n => enable.BoolValue = chunkEnabled[n.Current.IntValue];
            for (int i = 0; i < chunkNames.Length; i++)
            {
                SimNode port = m.Add(new SimNode("ChunkPort" + chunkNames[i], NodeKind.Port) { IntValue = i + 2, Port = new MemoryPort(0) });
                m.Add(new SimNode("Chunk" + chunkNames[i], i == 1 ? NodeKind.Float : NodeKind.Integer)
                    { Access = AccessMode.RO, PortNode = port, Length = 8 });
            }
            m.Enum("EventSelector", "ExposureEnd");
            m.Enum("EventNotification", "Off", "On");
            SimNode eventPort = m.Add(new SimNode("EventPortExposureEnd", NodeKind.Port) { IntValue = ExposureEndId, Port = new MemoryPort(16) });
            m.Int("EventExposureEnd", ExposureEndId, 0, long.MaxValue, 1, AccessMode.RO);
            m.Add(new SimNode("EventExposureEndFrameID", NodeKind.Integer) { Access = AccessMode.RO, PortNode = eventPort, Length = 8 });
            m.Add(new SimNode("EventExposureEndTimestamp", NodeKind.Integer) { Access = AccessMode.RO, PortNode = eventPort, Address = 8, Length = 8 });
        }

        private bool ChunkMode { get { return DeviceMap["ChunkModeActive"].BoolValue; } }

        public long ChunkBytes
        {
            get { return ChunkMode ? 8 + 16 * chunkEnabled.Count(e => e) : 0; }
        }

        /// <summary>Makes one frame from the nodes as they are now, and sends its events.</summary>
        public SimImage Expose()
        {
            CheckPresent();
            frameId++;
            timestamp += 1000 * (long)DeviceMap["ExposureTime"].FloatValue + 1000000;
            var image = new SimImage((int)DeviceMap["Width"].IntValue, (int)DeviceMap["Height"].IntValue,
                (int)DeviceMap["PixelFormat"].Current.IntValue, ImageBytes + ChunkBytes);
            FillPixels(image);
            if (ChunkMode)
            {
                image.PayloadType = 4;
                WriteChunks(image.Buffer, ImageBytes);
            }
            Log.Write(LogLevel.LOG_LEVEL_DEBUG, "Camera " + Serial + " exposed frame " + frameId + ".");
            if (DeviceMap["EventNotification"].Current.StringValue == "On")
            {
                byte[] message = EventMessage(Kind, ExposureEndId, frameId, timestamp);
                new SimEventAdapter(Kind, DeviceMap).Deliver(message);
                Events.Device("ExposureEnd::Exposure ended on camera " + Serial + ", frame " + frameId + ".");
            }
            return image;
        }

        private void FillPixels(SimImage image)
        {
            int ox = (int)DeviceMap["OffsetX"].IntValue, oy = (int)DeviceMap["OffsetY"].IntValue, bpp = BytesPerPixel;
            bool ramp = DeviceMap["TestPattern"].Current.StringValue != "Off";
            double gain = DeviceMap["Gain"].FloatValue;
            var noise = new Random(Serial.GetHashCode() * 31 + (int)frameId);
            var data = new byte[image.Width * image.Height * bpp];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int sx = x + ox, sy = y + oy, i = (y * image.Width + x) * bpp;
                    if (ramp)
                    {
                        int v = sx + y;
                        if (bpp == 1) data[i] = (byte)v;
                        else if (bpp == 2) { data[i] = (byte)v; data[i + 1] = (byte)(v >> 8); }
                        else { data[i] = (byte)sx; data[i + 1] = (byte)y; data[i + 2] = (byte)v; }
                        continue;
                    }
                    double level = sx >= 160 && sx < 480 && sy >= 120 && sy < 360 ? 200 : 40;
                    level = Math.Max(0, Math.Min(255, level + (noise.NextDouble() * 2 - 1) * gain));
                    if (bpp == 2)
                    {
                        int v = (int)(level * 256);
                        data[i] = (byte)v; data[i + 1] = (byte)(v >> 8);
                    }
                    else for (int c = 0; c < bpp; c++) data[i + c] = (byte)level;
                }
            if (image.PixelFormat == 3)
                for (int i = 0; i < data.Length; i += 3) { byte r = data[i]; data[i] = data[i + 2]; data[i + 2] = r; }
            System.Runtime.InteropServices.Marshal.Copy(data, 0, image.Buffer, data.Length);
        }

        private void WriteChunks(IntPtr buffer, long imageBytes)
        {
            var s = new MemoryStream();
            Trailer(s, Kind, 1, imageBytes);
            long[] values = { frameId, BitConverter.DoubleToInt64Bits(DeviceMap["ExposureTime"].FloatValue), timestamp };
            for (int i = 0; i < 3; i++)
            {
                if (!chunkEnabled[i]) continue;
                s.Write(BitConverter.GetBytes(values[i]), 0, 8);
                Trailer(s, Kind, i + 2, 8);
            }
            byte[] bytes = s.ToArray();
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buffer + (int)imageBytes, bytes.Length);
        }

        private static void Trailer(Stream s, CameraKind kind, long id, long length)
        {
            byte[] a = BitConverter.GetBytes((uint)(kind == CameraKind.GEV ? id : length));
            byte[] b = BitConverter.GetBytes((uint)(kind == CameraKind.GEV ? length : id));
            if (kind == CameraKind.GEV) { Array.Reverse(a); Array.Reverse(b); }
            s.Write(a, 0, 4);
            s.Write(b, 0, 4);
        }

        /// <summary>An event message in the layout of the given kind.</summary>
        public static byte[] EventMessage(CameraKind kind, int id, long frame, long time)
        {
            var data = BitConverter.GetBytes(frame).Concat(BitConverter.GetBytes(time)).ToArray();
            var head = kind == CameraKind.GEV
                ? new byte[] { (byte)(id >> 8), (byte)id, 0, (byte)data.Length }
                : BitConverter.GetBytes(data.Length).Concat(BitConverter.GetBytes(id)).ToArray();
            return head.Concat(data).ToArray();
        }
    }

    internal static partial class Control
    {
        /// <summary>Tells a camera of the live system to expose: its frame goes to every image event object.</summary>
        public static void Expose(string serial)
        {
            SimImage image = Camera(serial).Expose();
            Events.Image(image);
            image.Release();
        }

        static partial void Arrived(SimInterface itf, SimCamera camera) { Events.Camera(camera, true); }
        static partial void Removed(SimInterface itf, SimCamera camera) { Events.Camera(camera, false); }
        static partial void InterfaceArrived(SimInterface itf) { Events.Interface(itf, true); }
        static partial void InterfaceRemoved(SimInterface itf) { Events.Interface(itf, false); }
    }

    /// <summary>Reads chunk data in a kind's layout and attaches it to a node map's chunk ports.</summary>
    internal sealed class SimChunkAdapter
    {
        public readonly CameraKind Kind;
        public readonly SimNodeMap Map;

        public SimChunkAdapter(CameraKind kind, SimNodeMap map) { Kind = kind; Map = map; }

        /// <summary>The blocks (id, offset, length) found walking the trailers back, or null when the walk fails.</summary>
        public List<long[]> Walk(byte[] buffer)
        {
            var blocks = new List<long[]>();
            long end = buffer.Length;
            while (end > 0)
            {
                if (end < 8) return null;
                uint a = Read32(buffer, end - 8), b = Read32(buffer, end - 4);
                long id = Kind == CameraKind.GEV ? a : b, length = Kind == CameraKind.GEV ? b : a;
                long start = end - 8 - length;
                if (start < 0) return null;
                blocks.Insert(0, new[] { id, start, length });
                end = start;
            }
            return blocks;
        }

        private uint Read32(byte[] buffer, long at)
        {
            var b = new byte[4];
            Array.Copy(buffer, at, b, 0, 4);
            if (Kind == CameraKind.GEV) Array.Reverse(b);
            return BitConverter.ToUInt32(b, 0);
        }

        /// <summary>Attaches the buffer's chunks: counts are chunk ports, chunks and attached chunks.</summary>
        public int[] Attach(byte[] buffer)
        {
            List<long[]> blocks = Walk(buffer);
            if (blocks == null)
                throw Refusal.Of(RefusalKind.Runtime, Error.SPINNAKER_ERR_INVALID_PARAMETER, "The buffer holds no valid " + Kind + " chunk layout.");
            List<SimNode> ports = Map.Nodes.Where(n => n.Kind == NodeKind.Port && n.Name.StartsWith("ChunkPort")).ToList();
            int attached = 0;
            foreach (long[] block in blocks)
            {
                SimNode port = ports.Find(p => p.IntValue == block[0]);
                if (port == null) continue;
                var memory = new MemoryPort((int)block[2]);
                Array.Copy(buffer, block[1], memory.Memory, 0, block[2]);
                port.Port = memory;
                attached++;
                foreach (SimNode node in Map.Nodes.Where(n => n.PortNode == port)) node.Notify();
            }
            return new[] { ports.Count, blocks.Count, attached };
        }
    }

    /// <summary>Reads event messages in a kind's layout into a node map's event nodes.</summary>
    internal sealed class SimEventAdapter
    {
        public readonly CameraKind Kind;
        public readonly SimNodeMap Map;

        public SimEventAdapter(CameraKind kind, SimNodeMap map) { Kind = kind; Map = map; }

        public void Deliver(byte[] message)
        {
            long id, length;
            int head = Kind == CameraKind.GEV ? 4 : 8;
            if (message.Length < head)
                throw Refusal.Of(RefusalKind.Argument, Error.SPINNAKER_ERR_INVALID_PARAMETER, "The event message is too short.");
            if (Kind == CameraKind.GEV) { id = message[0] << 8 | message[1]; length = message[2] << 8 | message[3]; }
            else { length = BitConverter.ToUInt32(message, 0); id = BitConverter.ToUInt32(message, 4); }
            if (head + length != message.Length)
                throw Refusal.Of(RefusalKind.Argument, Error.SPINNAKER_ERR_INVALID_PARAMETER, "The event message length does not match its " + Kind + " header.");
            SimNode port = Map.Nodes.Find(n => n.Kind == NodeKind.Port && n.Name.StartsWith("EventPort") && n.IntValue == id);
            if (port == null) return;
            var memory = (MemoryPort)port.Port;
            Array.Copy(message, head, memory.Memory, 0, Math.Min(length, memory.Memory.Length));
            Log.Write(LogLevel.LOG_LEVEL_DEBUG, "Event " + id + " delivered.");
            foreach (SimNode node in Map.Nodes.Where(n => n.PortNode == port || (n.Kind == NodeKind.Integer && n.IntValue == id && n.Name.StartsWith("Event"))))
                node.Notify();
        }
    }
}
