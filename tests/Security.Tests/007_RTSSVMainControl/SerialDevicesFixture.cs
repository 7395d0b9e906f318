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
            Assert.True(Process.Start("ln", "-s " + Terminal.SlavePath + " COM1").WaitForExit(Timeout));
            RTSSV_Main_Control.Properties.Settings.Default["LogFileDirectory"] = LogDirectory;
            Assert.True(Globals.OutputPort.IsOpen);
            // COM1's timeouts are infinite: a read with nothing waiting (ReadExisting included) would hang the run.
            Globals.OutputPort.ReadTimeout = Globals.OutputPort.WriteTimeout = Timeout;
        }

        /// <summary>Generous, for a loaded machine; every wait in the 007 tests is bounded by it.</summary>
        public const int Timeout = 30000;

        public string Log => string.Concat(Directory.GetFiles(LogDirectory).Select(File.ReadAllText));

        public bool WaitForLog(string text) => WaitUntil(() => Log.Contains(text));

        public static bool WaitUntil(Func<bool> done)
        {
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < Timeout; Thread.Sleep(20))
                if (done()) return true;
            return done();
        }

        /// <summary>Drops what earlier tests left on COM1, late bytes included.</summary>
        public static void DiscardTerminalInput()
        {
            Thread.Sleep(200);
            Globals.OutputPort.DiscardInBuffer();
        }

        /// <summary>Mono never raises DataReceived: raise it on each port whenever bytes are waiting there, until done.</summary>
        public static bool PumpDataReceived(Func<bool> done, params SerialPort[] ports) => WaitUntil(() =>
        {
            foreach (var port in ports)
                if (port.BytesToRead > 0) RaiseDataReceived(port);
            return done();
        });

        /// <summary>The product's input loops spin until input comes: stop one that waits in vain, so a failure fails instead of hanging.</summary>
        public static bool JoinOrAbort(Thread thread)
        {
            if (thread.Join(Timeout)) return true;
            thread.Abort();
            return false;
        }

        private static void RaiseDataReceived(SerialPort port)
        {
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

    [CollectionDefinition("RTSSV serial devices", DisableParallelization = true)]
    public class SerialDevicesCollection : ICollectionFixture<SerialDevicesFixture> { }
}
