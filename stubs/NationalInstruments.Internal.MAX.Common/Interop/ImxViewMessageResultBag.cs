// Stand-in for the configuration-explorer host: the result bag a host passes with ViewApply.
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Internal.MAX.Interop
{
    [ComImport, Guid("5C8E2B41-7D0A-4F7B-9E33-2A1C6B9D4E10"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ImxViewMessageResultBag
    {
        uint DeferResultReporting();

        void AddResult(uint cookie, IntPtr item, int hr, [MarshalAs(UnmanagedType.LPWStr)] string detail);
    }
}
