// Stand-in for the configuration-explorer host: the result that OperationCompleted points at.
using System.Runtime.InteropServices;

namespace NationalInstruments.Internal.MAX.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ViewOperationResult
    {
        public ItemOperation Command;
        public int ErrorCode;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string DetailedResult;
    }
}
