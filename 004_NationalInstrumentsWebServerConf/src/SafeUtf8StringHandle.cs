using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// Owns an unmanaged, null-terminated UTF-8 copy of a string for native calls. The memory is
    /// freed through SafeHandle release.
    /// </summary>
    internal sealed class SafeUtf8StringHandle : SafeHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeUtf8StringHandle" /> class.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        private SafeUtf8StringHandle() : base(IntPtr.Zero, true)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the handle is closed or invalid.
        /// </summary>
        /// <value><see langword="true" /> if the handle is closed or invalid; otherwise, <see langword="false" />.</value>
        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        /// <summary>
        /// Creates a new handle for the specified string.
        /// </summary>
        /// <param name="s">The string.</param>
        /// <returns>A new handle to a UTF8-encoded, null-terminated string.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static SafeUtf8StringHandle AllocateHandle(string s)
        {
            var handle = new SafeUtf8StringHandle();
            // A null string yields an invalid handle whose pointer is zero, so native code
            // receives a null pointer.
            if (s == null)
            {
                return handle;
            }

            var byteCount = Encoding.UTF8.GetByteCount(s);
            // One extra byte holds the terminator. For example, "é" encodes to 2 bytes, giving a
            // 3-byte buffer.
            byte[] bytes = new byte[byteCount + 1];
            Encoding.UTF8.GetBytes(s, 0, s.Length, bytes, 0);
            bytes[byteCount] = 0;

            IntPtr unsafeHandle;
            RuntimeHelpers.PrepareConstrainedRegions();
            // The allocation runs in the finally block of a constrained region, so a thread abort
            // cannot land between AllocHGlobal and SetHandle and leak the memory.
            try
            {
            }
            finally
            {
                unsafeHandle = Marshal.AllocHGlobal(byteCount + 1);
                Marshal.Copy(bytes, 0, unsafeHandle, byteCount + 1);
                handle.SetHandle(unsafeHandle);
            }

            return handle;
        }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the handle is released successfully; otherwise, in the event of a catastrophic failure, <see langword="false" />. In
        /// this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.
        /// </returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            // SafeHandle calls this only for a valid handle, so handle is never zero here.
            Marshal.FreeHGlobal(handle);
            return true;
        }
    }
}
