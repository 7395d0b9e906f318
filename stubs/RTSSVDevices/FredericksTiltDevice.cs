// Stand-in for the Fredericks tilt sensor, on a pseudo-terminal: "x" or "y" is answered by the
// axis' raw count and a newline, where count = 32768 + 284 per degree.
using System;

namespace RTSSVDevices
{
    public class FredericksTiltDevice : PseudoTerminal
    {
        public double X, Y;

        protected override void Receive(byte b)
        {
            if (b == 'x' || b == 'y')
                Send((int)Math.Round(32768 + 284 * (b == 'x' ? X : Y)) + "\n");
        }
    }
}
