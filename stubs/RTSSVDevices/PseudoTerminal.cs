// Stand-in for a serial line: the master side of a pseudo-terminal. The program opens the slave
// side (SlavePath, /dev/pts/N) as its serial port; the device stand-ins read and answer here.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace RTSSVDevices
{
    public class PseudoTerminal : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] private static extern int poll(ref PollFd fds, uint count, int timeout);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);

        private readonly int master;
        private readonly Thread reader;
        private volatile bool stopped;

        public string SlavePath { get; }

        public PseudoTerminal()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("no pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
            var termios = new byte[256];
            tcgetattr(master, termios);
            cfmakeraw(termios);
            tcsetattr(master, 0, termios);
            reader = new Thread(ReadLoop) { IsBackground = true };
            reader.Start();
        }

        /// <summary>Handles one byte the program wrote to the port; this one drops it.</summary>
        protected virtual void Receive(byte b) { }

        public void Send(string text) => Send(Encoding.ASCII.GetBytes(text));

        public void Send(byte[] data)
        {
            lock (reader)
                write(master, data, (IntPtr)data.Length);
        }

        private void ReadLoop()
        {
            var buffer = new byte[256];
            while (!stopped)
            {
                var fds = new PollFd { fd = master, events = POLLIN };
                // Without the slave open the master reports a hang-up: wait for the program.
                if (poll(ref fds, 1, 100) <= 0 || (fds.revents & POLLIN) == 0)
                {
                    if (fds.revents != 0) Thread.Sleep(20);
                    continue;
                }
                int count = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (count <= 0) { Thread.Sleep(20); continue; }
                for (int i = 0; i < count; i++) Receive(buffer[i]);
            }
        }

        public void Dispose()
        {
            stopped = true;
            reader.Join(5000);
            close(master);
        }
    }
}
