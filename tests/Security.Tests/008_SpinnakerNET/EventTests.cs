/*
 * Tests SpinnakerNET's event classes against a system opened through Sim, whose Control helpers
 * expose frames and plug or unplug cameras and interfaces. Small subclasses record what each
 * callback receives. The tests then check device events, arrival and removal notices, chunk data
 * taken from a grabbed image, messages delivered by event adapters, and logging of node writes.
 * Listeners here receive notices from construction, with no separate registration, and the tests
 * show arrival and logging listeners stop once disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SpinnakerNET;
using SpinnakerNET.GenApi;
using Xunit;
using CameraKind = Spinnaker.CameraKind;
using Control = Spinnaker.Control;
using SimCamera = Spinnaker.SimCamera;

namespace Security.Tests.Spinnaker
{
    [Collection("SpinnakerNET")]
    public class EventTests
    {
        private sealed class DeviceEvents : ManagedDeviceEvent
        {
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Also checks that GetDeviceEventMessage, called inside the callback, returns the
            /// message passed in.
            /// </summary>
            protected override void OnDeviceEvent(string message) { Messages.Add(message); Assert.Equal(message, GetDeviceEventMessage()); }
        }

#pragma warning disable 618
        /// <summary>
        /// Warning 618, the obsolete-member warning, is turned off only around this base class.
        /// </summary>
        private sealed class DeviceHandler : ManagedDeviceEventHandler
#pragma warning restore 618
        {
            public int Count;
            protected override void OnDeviceEvent(string message) { Count++; }
        }

        private sealed class Arrivals : ManagedInterfaceEvent
        {
            public readonly List<string> Seen = new List<string>();
            protected override void OnDeviceArrival(ulong serial) { Seen.Add("+" + serial); }
            protected override void OnDeviceRemoval(ulong serial) { Seen.Add("-" + serial); }
        }

        private sealed class CameraArrivals : ManagedInterfaceEventHandler
        {
            public readonly List<string> Seen = new List<string>();
            protected override void OnDeviceArrival(IManagedCamera camera) { Seen.Add("+" + camera.TLDevice.DeviceSerialNumber.Value); }
            protected override void OnDeviceRemoval(IManagedCamera camera) { Seen.Add("-" + camera.TLDevice.DeviceSerialNumber.Value); }
        }

        private sealed class InterfaceArrivals : ManagedSystemEventHandler
        {
            public readonly List<string> Seen = new List<string>();
            /// <summary>
            /// Records the count of the interface's transport-layer node map, 3 in the plug test.
            /// </summary>
            protected override void OnInterfaceArrival(IManagedInterface itf) { Seen.Add("+" + itf.GetTLNodeMap().Count); }
            protected override void OnInterfaceRemoval(IManagedInterface itf) { Seen.Add("-"); }
        }

        private sealed class Logs : ManagedLoggingEvent
        {
            public readonly List<ManagedLoggingEventData> Events = new List<ManagedLoggingEventData>();
            public override void OnLogEvent(ManagedLoggingEventData e) { Events.Add(e); }
        }

        private sealed class Grabber : ManagedImageEventHandler
        {
            public byte[] Data;
            public ulong Size;
            /// <summary>
            /// Keeps only the last image's managed buffer and size; each later exposure overwrites
            /// both.
            /// </summary>
            protected override void OnImageEvent(ManagedImage image) { Data = image.ManagedData; Size = image.ImageSize; }
        }

        [Fact]
        public void ExposureEndSendsDeviceEventsWhenNotificationIsOn()
        {
            using (var system = Sim.Open())
            using (var events = new DeviceEvents())
            using (var handler = new DeviceHandler())
            {
                ManagedCamera cam = Sim.Camera(system);
                // Before EventNotification is turned on, an exposure sends no device event.
                Control.Expose("1001");
                Assert.Empty(events.Messages);
                cam.EventNotification.Value = "On";
                int updates = 0;
                cam.EventExposureEndFrameID.Updated += n => updates++;
                Control.Expose("1001");
                Control.Expose("1001");
                Assert.Equal(2, events.Messages.Count);
                Assert.All(events.Messages, m => Assert.StartsWith("ExposureEnd::", m));
                Assert.Equal(2, handler.Count);
                // Three exposures ran but only two sent events, and the frame id node still reads
                // 3.
                Assert.Equal(3, cam.EventExposureEndFrameID.Value);
                // Updated fires once per delivered event, not for the exposure made before
                // notification was on.
                Assert.Equal(2, updates);
            }
        }

        [Fact]
        public void PluggingRaisesArrivalAndRemovalUntilDisposed()
        {
            using (var system = Sim.Open())
            {
                // Creating the three listeners is enough for them to receive the notices below.
                var arrivals = new Arrivals();
                var cameras = new CameraArrivals();
                var interfaces = new InterfaceArrivals();
                Control.Plug(0, "1003");
                Control.Unplug("1003");
                Control.PlugInterface();
                Assert.Equal(new[] { "+1003", "-1003" }, arrivals.Seen);
                Assert.Equal(new[] { "+1003", "-1003" }, cameras.Seen);
                // A single interface arrival is seen, and its node map count is 3.
                Assert.Equal(new[] { "+3" }, interfaces.Seen);
                arrivals.Dispose();
                cameras.Dispose();
                interfaces.Dispose();
                // After dispose, these plug and unplug calls must add nothing to any list.
                Control.Plug(0, "1004");
                Control.UnplugInterface(1);
                Assert.Equal(2, arrivals.Seen.Count);
                Assert.Equal(2, cameras.Seen.Count);
                Assert.Single(interfaces.Seen);
            }
        }

        [Fact]
        public void ChunkAdaptersReadTheTrailerOfTheirKind()
        {
            using (var system = Sim.Open())
            using (var grabber = new Grabber())
            {
                // Every camera gets chunk mode with FrameID and ExposureTime enabled and an
                // exposure time of 2000.
                foreach (ManagedCamera cam in system.GetCameras())
                {
                    cam.ChunkModeActive.Value = true;
                    foreach (string chunk in new[] { "FrameID", "ExposureTime" })
                    {
                        cam.ChunkSelector.Value = chunk;
                        cam.ChunkEnable.Value = true;
                    }
                    cam.ExposureTime.Value = 2000;
                }
                var gev = Sim.Camera(system, 0);
                var iidc = Sim.Camera(system, 1);
                // Two exposures of 1001 are expected to fill the grabber with the GEV camera's
                // frame, which has frame id 2; the later exposure of 1002 is read as the IIDC
                // camera's frame.
                Control.Expose("1001");
                Control.Expose("1001");
                Assert.Equal((ulong)gev.PayloadSize.Value, grabber.Size);
                // The array is pinned so the address given to the adapters stays fixed while they
                // read it.
                GCHandle pin = GCHandle.Alloc(grabber.Data, GCHandleType.Pinned);
                try
                {
                    IntPtr buffer = pin.AddrOfPinnedObject();
                    int length = grabber.Data.Length;
                    var adapter = new GEVChunkAdapter(gev.Width.NodeMap);
                    Assert.True(adapter.CheckChunkLayout(buffer, length));
                    // The IIDC adapter rejects the same buffer, so CheckChunkLayout tells the two
                    // trailer kinds apart.
                    Assert.False(new IIDCChunkAdapter(gev.Width.NodeMap).CheckChunkLayout(buffer, length));
                    int ports, chunks, attached;
                    adapter.AttachChunk(buffer, length, out ports, out chunks, out attached);
                    // Two chunks are attached, matching the two enabled above.
                    Assert.Equal(new[] { 3, 3, 2 }, new[] { ports, chunks, attached });
                    Assert.Equal(2, gev.ChunkFrameID.Value);
                    Assert.Equal(2000, gev.ChunkExposureTime.Value);
                    var bytes = new byte[8];
                    // Reading the FrameID chunk port directly gives the same 2 in its first 8
                    // bytes.
                    ChunkPort.FromHandle(gev.Width.NodeMap.GetNode<PortNode>("ChunkPortFrameID").Handle).Read(0, bytes);
                    Assert.Equal(2, BitConverter.ToInt64(bytes, 0));
                    // Changing one byte near the end of the buffer makes the layout check fail.
                    grabber.Data[length - 4]++;
                    Assert.False(adapter.CheckChunkLayout(buffer, length));
                }
                finally
                {
                    pin.Free();
                }
                // This exposure replaces the grabber's array, so the new array has to be pinned
                // again before the IIDC adapter reads it.
                Control.Expose("1002");
                pin = GCHandle.Alloc(grabber.Data, GCHandleType.Pinned);
                try
                {
                    new IIDCChunkAdapter(iidc.Width.NodeMap).AttachChunk(pin.AddrOfPinnedObject(), grabber.Data.Length);
                    Assert.Equal(1, iidc.ChunkFrameID.Value);
                }
                finally
                {
                    pin.Free();
                }
            }
        }

        [Fact]
        public void EventAdapterSetsTheEventNodes()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                int updates = 0;
                cam.EventExposureEndFrameID.Updated += n => updates++;
                // Builds a GEV exposure-end message carrying 42 and 7, which the checks below
                // expect in the frame id and timestamp nodes.
                byte[] message = SimCamera.EventMessage(CameraKind.GEV, SimCamera.ExposureEndId, 42, 7);
                GCHandle pin = GCHandle.Alloc(message, GCHandleType.Pinned);
                try
                {
                    new GEVEventAdapter(cam.Width.NodeMap).DeliverMessage(pin.AddrOfPinnedObject(), message.Length);
                    // The IIDC adapter throws on a GEV message instead of setting nodes, so
                    // updates stays at 1.
                    Assert.Throws<SpinnakerNET.Base.ArgumentException>(
                        () => new IIDCEventAdapter(cam.Width.NodeMap).DeliverMessage(pin.AddrOfPinnedObject(), message.Length));
                }
                finally
                {
                    pin.Free();
                }
                Assert.Equal(42, cam.EventExposureEndFrameID.Value);
                Assert.Equal(7, cam.EventExposureEndTimestamp.Value);
                Assert.Equal(1, updates);
                var bytes = new byte[8];
                // The event port holds the frame id in its first 8 bytes.
                EventPort.FromHandle(cam.Width.NodeMap.GetNode<PortNode>("EventPortExposureEnd").Handle).Read(0, bytes);
                Assert.Equal(42, BitConverter.ToInt64(bytes, 0));
            }
        }

        [Fact]
        public void OlderLoggingEventGetsNodeWrites()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                // Logs listens from construction, and writing Width yields a debug-level entry
                // naming the node and the value.
                var logs = new Logs();
                cam.Width.Value = 320;
                Assert.Contains(logs.Events, e => e.Message.Contains("'Width' written: 320") && e.Level == ManagedLoggingLevel.LOG_LEVEL_DEBUG);
                logs.Dispose();
                // Clearing the list after dispose means any entry from the next write would show
                // up.
                logs.Events.Clear();
                cam.Width.Value = 640;
                Assert.Empty(logs.Events);
            }
        }
    }
}
