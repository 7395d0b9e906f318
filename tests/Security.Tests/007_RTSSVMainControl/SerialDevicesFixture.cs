using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using RTSSV_Main_Control;
using RTSSVDevices;
using Xunit;

namespace Security.Tests.MainControl
{
    /// <summary>
    /// The operator terminal on COM1 (a link in the working directory, which Globals opens once)
    /// and a temporary log folder, made before Globals is first touched.
    /// </summary>
    public sealed class SerialDevicesFixture : IDisposable
    {
        public OperatorTerminal Terminal { get; } = new OperatorTerminal();
        public string LogDirectory { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rtssv-" + Guid.NewGuid().ToString("N"))).FullName;

        public SerialDevicesFixture()
        {
            File.Delete("COM1");
            Process.Start("ln", "-s " + Terminal.SlavePath + " COM1").WaitForExit();
            RTSSV_Main_Control.Properties.Settings.Default["LogFileDirectory"] = LogDirectory;
            Assert.True(Globals.OutputPort.IsOpen);
        }

        public string Log => string.Concat(Directory.GetFiles(LogDirectory).Select(File.ReadAllText));

        public bool WaitForLog(string text, int timeoutMs = 5000)
        {
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < timeoutMs; Thread.Sleep(20))
                if (Log.Contains(text)) return true;
            return false;
        }

        /// <summary>Mono never raises DataReceived: raise it once bytes are waiting.</summary>
        public static void RaiseDataReceived(SerialPort port)
        {
            for (var watch = Stopwatch.StartNew(); port.BytesToRead == 0 && watch.ElapsedMilliseconds < 5000;) Thread.Sleep(20);
            Thread.Sleep(100);
            var args = typeof(SerialDataReceivedEventArgs).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialData) }, null)
                .Invoke(new object[] { SerialData.Chars });
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null)
                .Invoke(port, new[] { args });
        }

        public void Dispose()
        {
            Globals.OutputPort.Close();
            File.Delete("COM1");
            Terminal.Dispose();
        }
    }

    [CollectionDefinition("RTSSV serial devices")]
    public class SerialDevicesCollection : ICollectionFixture<SerialDevicesFixture> { }
}
