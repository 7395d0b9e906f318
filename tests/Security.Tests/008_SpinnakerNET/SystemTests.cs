using System;
using System.Linq;
using Spinnaker;
using SpinnakerNET;
using SpinnakerNET.GenApi;
using Xunit;

namespace Security.Tests.Spinnaker
{
    [Collection("SpinnakerNET")]
    public class SystemTests
    {
        private static string Serial(IManagedCamera cam) { return cam.TLDevice.DeviceSerialNumber.Value; }

        [Fact]
        public void DiscoveryFollowsTheLayout()
        {
            using (var system = Sim.Open())
            {
                Assert.Equal(1u, system.GetInterfaces().GetSize());
                Assert.Equal(new[] { "1001", "1002" }, system.GetCameras().Select(Serial));
                Assert.Equal(new[] { 4, 3, 0, 190 }, new[] { system.GetLibraryVersion().major, system.GetLibraryVersion().minor,
                    system.GetLibraryVersion().type, system.GetLibraryVersion().build });
            }
            using (var system = Sim.Open(new[] { "1001" }, new[] { "2001", "2002" }))
            {
                ManagedInterfaceList interfaces = system.GetInterfaces();
                Assert.Equal(new[] { "2001", "2002" }, interfaces.GetByIndex(1).GetCameras().Select(Serial));
                var e = Assert.Throws<SpinnakerException>(() => interfaces.GetByIndex(99));
                Assert.StartsWith("Error Trace:", e.NativeErrorTrace);
                system.DisposeInterfaces(interfaces);
            }
        }

        [Fact]
        public void UpdateCamerasAsksEveryInterface()
        {
            using (var system = Sim.Open(new[] { "1001" }, new[] { "2001" }))
            {
                system.UpdateCameras();
                Control.Plug(1, "2002");
                Assert.True(system.UpdateCameras());
                Assert.False(system.UpdateCameras());
                Assert.Equal(3, system.GetCameras().Count);
            }
        }

        [Fact]
        public void TransportLayerMapsHoldNodes()
        {
            using (var system = Sim.Open())
            {
                ManagedInterface itf = (ManagedInterface)system.GetInterfaces()[0];
                ManagedCamera cam = Sim.Camera(system);
                Assert.NotEmpty(system.GetTLNodeMap());
                Assert.NotEmpty(itf.GetTLNodeMap());
                Assert.NotEmpty(cam.GetTLStreamNodeMap());
                Assert.NotNull(system.TLSystem);
                Assert.NotNull(itf.TLInterface);
                Assert.NotNull(cam.TLStream);
                cam.TLDevice.DeviceUserID.Value = "left";
                Assert.Equal("left", ((StringNode)cam.GetTLDeviceNodeMap()["DeviceUserID"]).Value);
            }
        }

        [Fact]
        public void FeaturesComeFromTheDeviceMapUntilDeInit()
        {
            using (var system = Sim.Open())
            {
                ManagedCamera cam = Sim.Camera(system);
                cam.Width.Value = 320;
                cam.PixelFormat.Value = "Mono16";
                Assert.Equal(320 * 480 * 2, cam.PayloadSize.Value);
                Assert.Null(cam.AcquisitionLineRate);
                cam.DeInit();
                var e = Assert.Throws<InvalidOperationException>(() => cam.Width.Value);
                Assert.Equal("Node has been disposed", e.Message);
                Assert.Equal("1001", Serial(cam));
            }
        }

        [Fact]
        public void DisposedSystemRefusesCalls()
        {
            var system = Sim.Open();
            system.Dispose();
            system.Dispose();
            Assert.Throws<NullReferenceException>(() => system.GetTLNodeMap());
            var e = Assert.Throws<SpinnakerException>(() => system.GetCameras());
            Assert.Equal(SpinnakerNET.Error.SPINNAKER_ERR_INVALID_HANDLE, e.ErrorCode);
        }
    }
}
