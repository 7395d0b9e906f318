// Stand-in for the aux board's text console (RTSSV-Aux), on a pseudo-terminal. It echoes what it
// is sent and answers each command line from the board's own state, then shows its prompt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace RTSSVDevices
{
    public class AuxBoardConsole : PseudoTerminal
    {
        public const string Prompt = "RTSSV-Aux:>";

        private readonly StringBuilder line = new StringBuilder();
        private bool sleeping;

        /// <summary>Power switches by command name (led, fan, advpower, flushpump, doorpump): 0 or 1.</summary>
        public Dictionary<string, int> Power { get; } = new[] { "led", "fan", "advpower", "flushpump", "doorpump" }.ToDictionary(n => n, n => 0);
        public int SuperCapIn, SuperCapOut, DoorOpen, DoorClosed, SbcRunning, WakeIn;
        public double InputVoltage = 12.5, SuperCapVoltage = 4.75, Temperature = 21.5;
        public List<string> Commands { get; } = new List<string>();

        protected override void Receive(byte b)
        {
            // A sleeping board wakes on the first byte it receives and loses it.
            if (sleeping) { sleeping = false; return; }
            if (b == '\n') return;
            if (b != '\r')
            {
                line.Append((char)b);
                Send(new[] { b });
                return;
            }
            var reply = new StringBuilder("\r\n");
            string command = line.ToString().Trim();
            line.Clear();
            bool sleepAfter = false;
            if (command.Length > 0)
            {
                lock (Commands) Commands.Add(command);
                foreach (string replyLine in Execute(command.Split(' '), ref sleepAfter))
                    reply.Append(replyLine).Append("\r\n");
            }
            Send(reply.Append(Prompt).ToString());
            sleeping = sleepAfter;
        }

        private IEnumerable<string> Execute(string[] words, ref bool sleepAfter)
        {
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "led": case "fan": case "advpower": case "flushpump": case "doorpump":
                    if (arg != null) Power[words[0]] = arg == "1" ? 1 : 0;
                    return new[] { Power[words[0]].ToString() };
                case "supercap":
                    if (arg != null && arg.Length == 2) { SuperCapIn = arg[0] - '0'; SuperCapOut = arg[1] - '0'; }
                    return new[] { SuperCapIn.ToString(), SuperCapOut.ToString() };
                case "door":
                    return new[] { DoorOpen.ToString(), DoorClosed.ToString() };
                case "sleep":
                    if (!int.TryParse(arg, out WakeIn)) return new[] { "Usage: sleep SECONDS" };
                    sleepAfter = true;
                    return new[] { "Sleep timer set to " + WakeIn + " seconds" };
                case "ds":
                    return new[]
                    {
                        "SCIN " + SuperCapIn, "SCOUT " + SuperCapOut, "SBC " + Power["advpower"], "LED " + Power["led"],
                        "FLUSHPUMP " + Power["flushpump"], "DOORPUMP " + Power["doorpump"], "FAN " + Power["fan"],
                        "SBCRUN " + SbcRunning, "VIN " + Number(InputVoltage), "VCAP " + Number(SuperCapVoltage),
                        "CTEMP " + Number(Temperature), "WAKEIN " + WakeIn, "DOOROPEN " + DoorOpen, "DOORCLOSED " + DoorClosed,
                    };
                default:
                    return new[] { "Unknown command: " + words[0] };
            }
        }

        private static string Number(double value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
