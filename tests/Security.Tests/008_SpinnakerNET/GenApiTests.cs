using System;
using System.Collections.Generic;
using SpinnakerNET;
using SpinnakerNET.GenApi;
using Xunit;

namespace Security.Tests.Spinnaker
{
    [Collection("SpinnakerNET")]
    public class GenApiTests
    {
        private sealed class BytePort : ArrayPort
        {
            public readonly byte[] Bytes = new byte[16];
            public override void Read(long address, byte[] buffer) { Array.Copy(Bytes, address, buffer, 0, buffer.Length); }
            public override void Write(long address, byte[] buffer) { Array.Copy(buffer, 0, Bytes, address, buffer.Length); }
        }

        private sealed class Handler : ManagedLoggingEventHandler
        {
            public readonly List<ManagedLoggingEventData> Events = new List<ManagedLoggingEventData>();
            public override void OnLogEvent(ManagedLoggingEventData e) { Events.Add(e); }
        }

        [Fact]
        public void IntegerChecksRangeIncrementAndAccess()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                cam.Width.Value = 320;
                Assert.Equal(320, (long)cam.Width);
                Assert.Throws<SpinnakerNET.Base.OutOfRangeException>(() => cam.Width.Value = 322);
                Assert.Throws<SpinnakerNET.Base.OutOfRangeException>(() => cam.Width.Value = 644);
                cam.OffsetX.Value = 320;
                Assert.Equal(320, cam.WidthMax.Value);
                Assert.Throws<SpinnakerNET.Base.AccessException>(() => cam.SensorWidth.Value = 320);
            }
        }

        [Fact]
        public void ValueNodesRoundTrip()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                NodeMap map = cam.Width.NodeMap;
                cam.PixelFormat.Value = "Mono16";
                Assert.Equal(1, cam.PixelFormat.Value.Int);
                cam.PixelFormat.op_Assign(2);
                Assert.Equal("RGB8", cam.PixelFormat.ToString());
                Assert.Equal(2, map.GetNode<EnumEntry>("EnumEntry_PixelFormat_RGB8").Value);
                Assert.Throws<SpinnakerNET.Base.ArgumentException>(() => cam.PixelFormat.FromString("Bogus"));
                Assert.Throws<SpinnakerNET.Base.OutOfRangeException>(() => cam.PixelFormat.op_Assign(9));
                cam.ExposureTime.Value = 1234.5;
                Assert.Equal(1234.5, (double)cam.ExposureTime);
                cam.ReverseX.Value = true;
                Assert.True(cam.ReverseX);
                cam.Gain.FromString("3.5");
                Assert.Equal("3.5", cam.Gain.ToString());
                cam.DeviceUserID.Value = "left";
                Assert.Equal("left", cam.DeviceUserID.Value);
                var text = map.GetNode<StringReg>("DeviceScratchString");
                text.Value = "scratch";
                Assert.Equal("scratch", text.ToString());
                Assert.Throws<SpinnakerNET.Base.OutOfRangeException>(() => text.Value = new string('x', 17));
            }
        }

        [Fact]
        public void RegistersReadWhatThePortHolds()
        {
            using (var system = Sim.Open())
            {
                NodeMap map = Sim.Camera(system).Width.NodeMap;
                Port port = Port.FromHandle(map.GetNode<PortNode>("DeviceScratchPort").Handle);
                port.Write(0, BitConverter.GetBytes(1234));
                port.Write(8, BitConverter.GetBytes(2.5));
                Assert.Equal(1234, map.GetNode<IntReg>("DeviceScratchInt").Value);
                Assert.Equal(2.5, map.GetNode<FloatReg>("DeviceScratchFloat").Value);
                map.GetNode<IntReg>("DeviceScratchInt").Value = 7;
                var back = new byte[4];
                port.Read(0, back);
                Assert.Equal(7, BitConverter.ToInt32(back, 0));
            }
        }

        [Fact]
        public void NodeMapIsAReadOnlyDictionaryUntilDisposed()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                NodeMap map = cam.Width.NodeMap;
                Assert.Same(cam.Width, map.GetNode<Integer>("Width"));
                Assert.Null(map.GetNode<Integer>("NoSuchNode"));
                Assert.True(map.Contains(new KeyValuePair<string, INode>("Width", cam.Width)));
                var all = new KeyValuePair<string, INode>[map.Count];
                map.CopyTo(all, 0);
                Assert.Contains(all, kv => kv.Key == "Height");
                Assert.Throws<NotSupportedException>(() => map.Remove("Width"));
                map.Dispose();
                Assert.Throws<InvalidOperationException>(() => map.Count);
                Assert.Throws<InvalidOperationException>(() => cam.Height.Value);
            }
        }

        [Fact]
        public void UpdatedFiresForEveryWrapperUntilUnsubscribed()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                int count = 0;
                NodeEventHandler handler = node => count++;
                cam.Width.Updated += handler;
                cam.Width.Value = 320;
                new Integer(cam.Width.NodeMap, cam.Width.Handle).Value = 160;
                Assert.Equal(2, count);
                cam.Width.Updated -= handler;
                cam.Width.Value = 640;
                Assert.Equal(2, count);
            }
        }

        [Fact]
        public void UserPortIsReachedThroughItsHandle()
        {
            using (var port = new BytePort())
            {
                Port wrapper = Port.FromHandle(port.Handle);
                Assert.Equal(port.Handle, wrapper.Handle);
                wrapper.Write(2, new byte[] { 7, 8 });
                Assert.Equal(new byte[] { 0, 0, 7, 8 }, new ArraySegment<byte>(port.Bytes, 0, 4));
                var back = new byte[2];
                wrapper.Read(2, back);
                Assert.Equal(new byte[] { 7, 8 }, back);
            }
        }

        [Fact]
        public void LoggingHandlerGetsEventsAtOrAboveTheLevel()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                var handler = new Handler();
                cam.Width.Value = 320;
                var write = handler.Events.Find(e => e.Message.Contains("'Width' written: 320"));
                Assert.Equal(ManagedLoggingLevel.LOG_LEVEL_DEBUG, write.Level);
                Assert.Equal(ManagedLoggingLevel.LOG_LEVEL_DEBUG, system.GetLoggingEventPriorityLevel());
                ManagedLogger.Instance.SetLoggingCallbackPriority(ManagedLoggingLevel.LOG_LEVEL_INFO);
                try
                {
                    handler.Events.Clear();
                    cam.Width.Value = 160;
                    Assert.Empty(handler.Events);
                }
                finally
                {
                    ManagedLogger.Instance.SetLoggingCallbackPriority(ManagedLoggingLevel.LOG_LEVEL_DEBUG);
                }
                handler.Dispose();
                cam.Width.Value = 640;
                Assert.Empty(handler.Events);
            }
        }
    }
}
