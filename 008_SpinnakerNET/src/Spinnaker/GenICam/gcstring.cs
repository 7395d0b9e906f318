/*
 * Declares opaque value types sized to native layouts so they can be embedded in native-facing
 * structs.
 */
using System;
using System.Runtime.InteropServices;

namespace Spinnaker.GenICam
{
    /// <summary>
    /// Size = 80 makes the struct occupy 80 bytes, although only one 8-byte long is declared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.CompilerServices.UnsafeValueType]
    internal struct gcstring
    {
        private long data;

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [System.Runtime.CompilerServices.NativeCppClass]
        [System.CLSCompliant(false)]
        public struct gcwchar
        {
            private long data;
        }
    }
}
