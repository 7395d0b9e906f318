// Stand-in for the TE tilt sensor, on a pseudo-terminal. It reads 10-byte frames
// 01 40 <reg hi> <reg lo> 00 00 00 00 00 <chk> and answers 01 43 <reg> 00 <int32 LE millidegrees> <chk>;
// the check byte makes a frame's bytes sum to 0 mod 256. Registers: 0x0010 test, 0x1060 X, 0x2060 Y.
// Like the device, it drops a partial frame after a gap of 200 ms in its input.
using System;

namespace RTSSVDevices
{
    public class TETiltDevice : PseudoTerminal
    {
        public double X, Y;

        private readonly byte[] frame = new byte[10];
        private int received, lastTick;

        protected override void Receive(byte b)
        {
            if (Environment.TickCount - lastTick > 200) received = 0;
            lastTick = Environment.TickCount;
            frame[received++] = b;
            if (received < 10) return;
            received = 0;
            if (frame[0] != 0x01 || frame[1] != 0x40 || Sum(frame, 10) != 0) return;
            int register = frame[2] << 8 | frame[3];
            double degrees = register == 0x1060 ? X : register == 0x2060 ? Y : 0;
            var reply = new byte[10];
            reply[0] = 0x01;
            reply[1] = 0x43;
            reply[2] = frame[2];
            reply[3] = frame[3];
            BitConverter.GetBytes((int)Math.Round(degrees * 1000)).CopyTo(reply, 5);
            reply[9] = (byte)(0x100 - Sum(reply, 9));
            Send(reply);
        }

        private static int Sum(byte[] bytes, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += bytes[i];
            return sum & 0xFF;
        }
    }
}
