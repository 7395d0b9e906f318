/*
 * Declares a 16-byte opaque value type whose single long fills only half of it.
 */
using System.Runtime.InteropServices;

namespace Spinnaker
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct LoggingEventDataPtr
    {
        private long data;
    }
}
