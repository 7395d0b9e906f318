/*
 * Drives AuxBoard against an AuxBoardConsole on a pseudo-terminal, which answers as the board and
 * records the commands, power states and switch values involved. The tests check what is sent,
 * what is read back and what the shared fixture's log shows. Each test gets a fresh console and a
 * board at 9600 baud. Dispose resets the door-logic setting, ends any relay that is still running
 * by sending Esc over COM1, and closes the board's port before the console goes away.
 */
using System;
using System.Globalization;
using System.Linq;
using RTSSV_Main_Control;
using RTSSVDevices;
using Xunit;
using Settings = RTSSV_Main_Control.Properties.Settings;

namespace Security.Tests.MainControl
{
    [Collection("RTSSV serial devices")]
    public sealed class AuxBoardTests : IDisposable
    {
        private readonly SerialDevicesFixture devices;
        private readonly AuxBoardConsole console = new AuxBoardConsole();
        private readonly AuxBoard board;

        public AuxBoardTests(SerialDevicesFixture devices)
        {
            this.devices = devices;
            board = new AuxBoard(console.SlavePath, 9600);
        }

        public void Dispose()
        {
            // Settings.Default is shared by the whole process, so without this reset the inverted
            // door logic would carry into later tests.
            Settings.Default["DoorLogicInverted"] = false;
            if (board.serialPortRedirected) // a failed relay test must not leave its handlers on COM1
            {
                devices.Terminal.Send("\u001b");
                // COM1's DataReceived has to be pumped so the Esc is handled and the redirect flag
                // clears before the port is closed.
                SerialDevicesFixture.PumpDataReceived(() => !board.serialPortRedirected, Globals.OutputPort);
            }
            board.serialPort?.Close();
            console.Dispose();
        }

        [Fact]
        public void PowerCommands_SetAndReportTheBoardsState()
        {
            // Each entry pairs a console power key with the board's setter and getter for it; the
            // setters return true when the board accepted the command.
            var pairs = new (string name, Func<bool, bool> set, Func<bool> get)[]
            {
                ("advpower", board.SetSBCPower, board.GetSBCPower), ("led", board.SetLEDPower, board.GetLEDPower),
                ("flushpump", board.SetFlushPumpPower, board.GetFlushPumpPower), ("doorpump", board.SetDoorPumpPower, board.GetDoorPumpPower),
                ("fan", board.SetFanPower, board.GetFanPower),
            };
            foreach (var (name, set, get) in pairs)
            {
                Assert.True(set(true), name);
                Assert.Equal(1, console.Power[name]);
                Assert.True(get(), name);
                Assert.True(set(false), name);
                Assert.False(get(), name);
            }
            // Of the five switches, only the LED one is looked for in the log, through the
            // fixture's bounded wait.
            Assert.True(devices.WaitForLog("Setting led power ON"));

            // The arguments (true, false) are expected to send "supercap 10", leaving the console
            // with in set to 1 and out set to 0.
            Assert.True(board.SetSuperCapState(true, false));
            Assert.Contains("supercap 10", console.Commands);
            Assert.Equal((1, 0), (console.SuperCapIn, console.SuperCapOut));
        }

        /// <summary>
        /// Open alone reads as OPEN, closed alone as CLOSED, and both set as UNDEFINED. With the
        /// setting inverted, the open-only row reads as CLOSED and neither switch set is still
        /// UNDEFINED.
        /// </summary>
        [Theory]
        [InlineData(1, 0, false, DoorState.DOOR_OPEN)]
        [InlineData(0, 1, false, DoorState.DOOR_CLOSED)]
        [InlineData(1, 1, false, DoorState.UNDEFINED)]
        [InlineData(1, 0, true, DoorState.DOOR_CLOSED)]
        [InlineData(0, 0, true, DoorState.UNDEFINED)]
        public void GetDoorState_ReadsBothSwitches(int open, int closed, bool inverted, DoorState expected)
        {
            console.DoorOpen = open;
            console.DoorClosed = closed;
            Settings.Default["DoorLogicInverted"] = inverted;
            Assert.Equal(expected, board.GetDoorState());
        }

        [Fact]
        public void ReadStatus_GivesTheBoardsValues()
        {
            console.Power["led"] = 1;
            console.SbcRunning = 1;
            console.DoorOpen = 1;
            Settings.Default["DoorLogicInverted"] = true;
            var culture = CultureInfo.CurrentCulture;
            // Under a comma-decimal culture the reply has to be parsed independently of the
            // current culture. The finally block restores the culture for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // the board still sends "12.5"
            AuxStatus status;
            try
            {
                status = board.ReadStatus();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(1, status.LEDPowerEnabled);
            Assert.Equal(0, status.FanPowerEnabled);
            Assert.Equal(1, status.IsSCBRunning);
            Assert.Equal(12.5f, status.EndcapVoltage);
            Assert.Equal(21.5f, status.Temperature);
            // With inverted logic on, a raw open switch of 1 is reported as DoorOpenSwitch 0 and
            // DoorClosedSwitch 1.
            Assert.Equal(0, status.DoorOpenSwitch);
            Assert.Equal(1, status.DoorClosedSwitch);
        }

        [Fact]
        public void WakeIn_PutsTheBoardToSleep_AndTheNextCommandStillGetsThrough()
        {
            // 90.7 goes out as "sleep 90", whole seconds only. The fan command that follows shows
            // the board still answers afterwards.
            Assert.True(board.WakeIn(90.7));
            Assert.Equal("sleep 90", console.Commands.Last());
            Assert.True(board.SetFanPower(true));
            Assert.Equal(1, console.Power["fan"]);
        }

        [Fact]
        public void SilentBoard_FailsWithoutPrompt()
        {
            using (var silent = new PseudoTerminal())
            {
                // A port that never answers makes setters return false and ReadStatus give -1 for
                // the voltage, with a missing-prompt log line. The port is closed in the finally
                // block, before the silent terminal is disposed.
                var missing = new AuxBoard(silent.SlavePath, 9600);
                try
                {
                    Assert.False(missing.SetLEDPower(true));
                    Assert.Equal(-1, missing.ReadStatus().EndcapVoltage);
                    Assert.True(devices.WaitForLog("Aux board command Prompt was not found."));
                }
                finally { missing.serialPort.Close(); }
            }
            // A path that does not exist is expected to be logged without the constructor
            // throwing.
            new AuxBoard("/nonexistent/port", 9600);
            Assert.True(devices.WaitForLog("Aux board serial com port not found"));
        }

        [Fact]
        public void RedirectSerialPort_RelaysTerminalAndBoard_UntilEsc()
        {
            // Bytes left on COM1 by earlier tests would otherwise be relayed to the board as
            // input.
            SerialDevicesFixture.DiscardTerminalInput();
            board.RedirectSerialPort();
            devices.Terminal.SendLine("led 1");
            // Both ports are pumped: the line travels from the terminal to the board, and the
            // echo, the reply "1" and the prompt travel back to the terminal.
            Assert.True(SerialDevicesFixture.PumpDataReceived(() => devices.Terminal.Received.Contains("led 1\r\n1\r\n" + AuxBoardConsole.Prompt),
                Globals.OutputPort, board.serialPort));
            Assert.Equal(1, console.Power["led"]);

            // Esc ends the relay, and pumping COM1 alone is enough for the flag to clear.
            devices.Terminal.Send("\u001b");
            Assert.True(SerialDevicesFixture.PumpDataReceived(() => !board.serialPortRedirected, Globals.OutputPort));
        }
    }
}
