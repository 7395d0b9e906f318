/*
 * Exercises the static Globals class over the shared COM1 terminal and the fixture's log folder.
 * It covers status lines written to the dated log and echoed to the terminal, serial commands
 * handled only while listening, and line and key input read from the terminal. It also covers OS
 * commands that run programs found on PATH, which record their arguments in files in the working
 * directory. Because COM1 is shared, tests first drop stale input and pump DataReceived
 * themselves.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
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
            // The log file is named after the local date. The last line ending in the message is
            // the one just written.
            string line = File.ReadAllLines(Path.Combine(devices.LogDirectory, "RTSSV_STATUS_LOG_" + before.ToString("yyyyMMdd") + ".txt"))
                .Last(l => l.EndsWith(": hello status"));
            // The first 19 characters are the stamp. Stamps carry no fractions of a second, so the
            // lower bound allows one second before the call.
            var stamp = DateTime.ParseExact(line.Substring(0, 19), "yyyy/MM/dd HH:mm:ss", null);
            Assert.InRange(stamp, before.AddSeconds(-1), DateTime.Now);
            // The terminal must receive the same stamped line followed by a newline.
            Assert.True(devices.Terminal.WaitFor(line + "\n"));
        }

        [Fact]
        public void SerialCommands_AreHandledWhileListening()
        {
            // Takes the first shutdown on PATH, splitting on ':', and requires it to be the test's
            // own script, so the reboot command cannot reach a real shutdown.
            string fake = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':')
                .Select(dir => Path.Combine(dir, "shutdown")).FirstOrDefault(File.Exists);
            Assert.True(fake != null && fake.Replace('\\', '/').EndsWith("007_RTSSVMainControl/fakebin/shutdown"), "the first shutdown on PATH is not the fake: " + fake);
            // Removes arguments left by an earlier run so WrittenFile waits for this run's write.
            File.Delete("shutdown.args");
            SerialDevicesFixture.DiscardTerminalInput();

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
                    // Each command's status line must reach the log before the next command is
                    // sent.
                    Assert.True(SerialDevicesFixture.PumpDataReceived(() => devices.Log.Contains(": " + status + "\n"), Globals.OutputPort), status);
                }
                // Of these commands, reboot is the one that runs shutdown, and these are the
                // arguments it passes.
                Assert.Equal("/r /f /t 2", WrittenFile("shutdown.args"));
            }
            finally { Globals.ListenForSerialPortCommands(false); }

            // Once listening stops, the line still arrives on COM1 but is not handled, so nothing
            // is logged. The bytes are then dropped for the next test.
            devices.Terminal.SendLine("unheard");
            Assert.True(SerialDevicesFixture.PumpDataReceived(() => Globals.OutputPort.BytesToRead > 0, Globals.OutputPort));
            Assert.DoesNotContain("unheard", devices.Log);
            Globals.OutputPort.DiscardInBuffer();
        }

        [Fact]
        public void OperatorConsole_ReadsLinesAndKeys_AndHandsCommandsToTheShell()
        {
            SerialDevicesFixture.DiscardTerminalInput();
            string line = null;
            // GetSerialStringInput blocks until a carriage return, so it runs on a background
            // thread that JoinOrAbort can stop.
            var input = new Thread(() => line = Globals.GetSerialStringInput()) { IsBackground = true };
            input.Start();
            devices.Terminal.Send("abc");
            // The pause splits the input across two reads, showing they are joined into one line
            // up to the carriage return.
            Thread.Sleep(200);
            devices.Terminal.Send("def\r");
            Assert.True(SerialDevicesFixture.JoinOrAbort(input));
            Assert.Equal("abcdef\r", line);
            // The typed characters are echoed back to the terminal as well.
            Assert.True(devices.Terminal.WaitFor("abcdef\r"));

            // A key is left waiting on COM1 first, so the result shows that WaitForChar skips it
            // and returns a key pressed later.
            devices.Terminal.Send("z");
            Assert.True(SerialDevicesFixture.WaitUntil(() => Globals.OutputPort.BytesToRead > 0));
            int key = -1;
            var waiting = new Thread(() => key = Globals.WaitForChar()) { IsBackground = true };
            waiting.Start();
            // WaitForChar drops what came before it: keep pressing until it has seen a key.
            bool pressed = SerialDevicesFixture.WaitUntil(() => { devices.Terminal.Send("q"); return waiting.Join(200); });
            // Aborting keeps a reader that never returned from outliving the test; the assertion
            // below then fails.
            if (!pressed) waiting.Abort();
            Assert.Equal('q', key);
            SerialDevicesFixture.DiscardTerminalInput();

            File.Delete("CMD.exe.args");
            // The command goes to CMD.exe with /C in front; the program found there records the
            // arguments.
            Globals.SendOSCommand("x", false);
            Assert.Equal("/C x", WrittenFile("CMD.exe.args"));
        }

        /// <summary>The text a fake program wrote, once it has written its whole line.</summary>
        private static string WrittenFile(string path)
        {
            // Bounded by the fixture's timeout, with the path used as the failure message.
            Assert.True(SerialDevicesFixture.WaitUntil(() => File.Exists(path) && File.ReadAllText(path).EndsWith("\n")), path);
            return File.ReadAllText(path).Trim();
        }
    }
}
