/*
 * Declares the platform-invoke signatures, enums and status struct used to change a service's
 * start type and to read its extended status, including its process id, from the service control
 * manager.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    /// <summary>
    /// The service control manager (advapi32) calls that ServiceController does not offer.
    /// Windows only: elsewhere each call throws DllNotFoundException.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Start types passed to ChangeServiceConfig; only automatic start and disabled are
        /// declared.
        /// </summary>
        internal enum ServiceStartType : uint
        {
            AutomaticStart = 2,
            Disabled = 4
        }

        internal enum SC_STATUS_TYPE
        {
            PROCESS_INFO = 0
        }

        internal enum SERVICE_STATE : uint
        {
            STOPPED = 1,
            START_PENDING = 2,
            STOP_PENDING = 3,
            RUNNING = 4,
            CONTINUE_PENDING = 5,
            PAUSE_PENDING = 6,
            PAUSED = 7
        }

        /// <summary>
        /// Sequential layout keeps the fields in the order of the native SERVICE_STATUS_PROCESS
        /// that QueryServiceStatusEx fills. There are nine 4-byte fields, so the buffer size passed
        /// in cbBufSize is 36 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SERVICE_STATUS_PROCESS
        {
            public uint dwServiceType;
            public SERVICE_STATE dwCurrentState;
            public uint dwControlsAccepted;
            public uint dwWin32ExitCode;
            public uint dwServiceSpecificExitCode;
            public uint dwCheckPoint;
            public uint dwWaitHint;
            public uint dwProcessId;
            public uint dwServiceFlags;
        }

        /// <summary>
        /// The W entry point with CharSet.Unicode marshals the strings as UTF-16. SetLastError lets
        /// Marshal.GetLastWin32Error give the cause of a false return. In the Win32 API, null
        /// strings and SERVICE_NO_CHANGE values leave the matching settings as they are.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfigW", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType, ServiceStartType nStartType,
            uint nErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId,
            string lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

        /// <summary>
        /// The SafeHandle parameter keeps the handle alive for the length of the call. A false
        /// return with pcbBytesNeeded set means the buffer was too small.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool QueryServiceStatusEx(SafeHandle hService, SC_STATUS_TYPE InfoLevel,
            ref SERVICE_STATUS_PROCESS lpBuffer, uint cbBufSize, out uint pcbBytesNeeded);
    }
}
