/*
 * Connects each tilt sensor type to its matching device object on a pseudo-terminal and checks the
 * X and Y angles read back. It also checks the order the main window probes sensors in, and that a
 * port that never answers refuses a connection. Each test closes the sensor's port inside the
 * using block, before the device is disposed.
 */
using System.Linq;
using RTSSV_Main_Control;
using RTSSVDevices;
using Xunit;

namespace Security.Tests.MainControl
{
    [Collection("RTSSV serial devices")]
    public class TiltSensorTests
    {
        [Fact]
        public void FredericksSensor_ReadsTheDevicesAngles()
        {
            using (var device = new FredericksTiltDevice { X = 3.7, Y = -2.25 })
            {
                var sensor = new FredericksTiltSensor();
                Assert.True(sensor.Connect(device.SlavePath));
                TiltValues tilt = sensor.GetTilt();
                sensor.serialPort.Close();
                Assert.Equal(3.7, tilt.X, 1.0 / 284);
                Assert.Equal(-2.25, tilt.Y, 1.0 / 284);
            }
        }

        [Fact]
        public void TESensor_ReadsTheDevicesAngles()
        {
            using (var device = new TETiltDevice { X = 3.7, Y = -2.25 })
            {
                var sensor = new TETiltSensor();
                Assert.True(sensor.Connect(device.SlavePath));
                TiltValues tilt = sensor.GetTilt();
                sensor.serialPort.Close();
                Assert.Equal(3.7, tilt.X, 0.001);
                Assert.Equal(-2.25, tilt.Y, 0.001);
            }
        }

        [Fact]
        public void TESensor_IsFoundInMainWindowsProbeOrder()
        {
            using (var device = new TETiltDevice { X = 3.7, Y = -2.25 })
            {
                // On a TE device the Fredericks sensor is tried first and must fail to connect, so
                // the first sensor that connects is the TE one.
                var sensor = new ITiltSensor[] { new FredericksTiltSensor(), new TETiltSensor() }.FirstOrDefault(s => s.Connect(device.SlavePath));
                var te = Assert.IsType<TETiltSensor>(sensor);
                TiltValues tilt = te.GetTilt();
                te.serialPort.Close();
                Assert.Equal(3.7, tilt.X, 0.001);
                Assert.Equal(-2.25, tilt.Y, 0.001);
            }
        }

        [Fact]
        public void SilentPort_ConnectFails()
        {
            using (var silent = new PseudoTerminal())
            {
                Assert.False(new FredericksTiltSensor().Connect(silent.SlavePath));
                var te = new TETiltSensor();
                // Only the TE sensor's port is closed after its failed Connect.
                Assert.False(te.Connect(silent.SlavePath));
                te.serialPort.Close();
            }
        }
    }
}
