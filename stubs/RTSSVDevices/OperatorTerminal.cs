// Stand-in for the operator's terminal on COM1, on a pseudo-terminal: it keeps every status line
// the program writes and sends command lines ending in a carriage return.
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace RTSSVDevices
{
    public class OperatorTerminal : PseudoTerminal
    {
        private readonly StringBuilder received = new StringBuilder();

        public string Received { get { lock (received) return received.ToString(); } }

        protected override void Receive(byte b)
        {
            lock (received) received.Append((char)b);
        }

        public void SendLine(string command) => Send(command + "\r");

        /// <summary>Waits up to timeoutMs for text to have been received.</summary>
        public bool WaitFor(string text, int timeoutMs = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!Received.Contains(text))
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
