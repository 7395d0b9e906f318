using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RTSSV_Main_Control;
using Xunit;

namespace Security.Tests.MainControl
{
    [Collection("RTSSV serial devices")]
    public class GlobalsTests
    {
        private readonly SerialDevicesFixture devices;

        public GlobalsTests(SerialDevicesFixture devices) => this.devices = devices;

        [Fact]
        public void WriteStatus_StampsTheLine_LogsIt_AndSendsItToTheTerminal()
        {
            var before = DateTime.Now;
            Globals.WriteStatus("hello status");
            string line = File.ReadAllLines(Path.Combine(devices.LogDirectory, "RTSSV_STATUS_LOG_" + before.ToString("yyyyMMdd") + ".txt"))
                .Last(l => l.EndsWith(": hello status"));
            var stamp = DateTime.ParseExact(line.Substring(0, 19), "yyyy/MM/dd HH:mm:ss", null);
            Assert.InRange(stamp, before.AddSeconds(-1), DateTime.Now);
            Assert.True(devices.Terminal.WaitFor(line + "\n"));
        }

        [Fact]
        public void SerialCommands_AreHandledWhileListening()
        {
            string fake = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':')
                .Select(dir => Path.Combine(dir, "shutdown")).FirstOrDefault(File.Exists);
            Assert.True(fake != null && fake.Replace('\\', '/').EndsWith("007_RTSSVMainControl/fakebin/shutdown"), "the first shutdown on PATH is not the fake: " + fake);
            File.Delete("shutdown.args");

            Globals.ListenForSerialPortCommands(true);
            try
            {
                foreach (var (command, status) in new[]
                {
                    ("start 5", "START 5 Command Recived From Serial Port"), ("START", "START Command Recived From Serial Port"),
                    ("stop", "STOP Command Recived From Serial Port"), ("reset", "RESET Command Recived From Serial Port"),
                    ("hello", "Unknown Command: hello"), ("reboot", "REBOOT Command Recived From Serial Port"),
                })
                {
                    devices.Terminal.SendLine(command);
                    SerialDevicesFixture.RaiseDataReceived(Globals.OutputPort);
                    Assert.True(devices.WaitForLog(": " + status + "\n"), status);
                }
                for (int i = 0; i < 100 && !File.Exists("shutdown.args"); i++) Thread.Sleep(50);
                Assert.Equal("/r /f /t 2", File.ReadAllText("shutdown.args").Trim());
            }
            finally { Globals.ListenForSerialPortCommands(false); }

            devices.Terminal.SendLine("unheard");
            SerialDevicesFixture.RaiseDataReceived(Globals.OutputPort);
            Assert.True(Globals.OutputPort.BytesToRead > 0);
            Assert.DoesNotContain("unheard", devices.Log);
            Globals.OutputPort.DiscardInBuffer();
        }

        [Fact]
        public void OperatorConsole_ReadsLinesAndKeys_AndHandsCommandsToTheShell()
        {
            Globals.OutputPort.DiscardInBuffer();
            var input = Task.Run(Globals.GetSerialStringInput);
            devices.Terminal.Send("abc");
            Thread.Sleep(200);
            devices.Terminal.Send("def\r");
            Assert.True(input.Wait(5000));
            Assert.Equal("abcdef\r", input.Result);
            Assert.True(devices.Terminal.WaitFor("abcdef\r"));

            devices.Terminal.Send("z");
            for (int i = 0; i < 100 && Globals.OutputPort.BytesToRead == 0; i++) Thread.Sleep(20);
            int key = -1;
            var waiting = new Thread(() => key = Globals.WaitForChar()) { IsBackground = true };
            waiting.Start();
            for (int i = 0; i < 25 && waiting.IsAlive; i++) { devices.Terminal.Send("q"); waiting.Join(200); }
            Assert.Equal('q', key);
            Globals.OutputPort.DiscardInBuffer();

            File.Delete("CMD.exe.args");
            Globals.SendOSCommand("x", false);
            for (int i = 0; i < 100 && !File.Exists("CMD.exe.args"); i++) Thread.Sleep(50);
            Assert.Equal("/C x", File.ReadAllText("CMD.exe.args").Trim());
        }
    }
}
