using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Spinnaker
{
    /// <summary>
    /// Size fixes the struct at 32 bytes although its only field covers 8, so the remaining bytes
    /// are padding that managed code never reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct DeviceEvent
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass]
    internal struct Event
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct IArrivalEvent
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct IRemovalEvent
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct ImageEvent
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass]
    internal struct InterfaceEvent
    {
        private long _reserved;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass]
    internal struct LoggingEvent
    {
        private long _reserved;
    }
}
