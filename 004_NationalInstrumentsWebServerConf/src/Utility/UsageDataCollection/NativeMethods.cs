/*
 * Declares the entry points of a native usage-data library named "udc": start a session, stop it,
 * and log one key/value entry with a frequency and size. The two enums are marshaled as plain
 * ints, so each member's value is its declaration order (0, 1, 2).
 */
using System.Runtime.InteropServices;

namespace NationalInstruments.Web.ServerConfiguration.Utility.UsageDataCollection
{
    /// <summary>
    /// The native usage data collection library. It is not installed here: each call throws
    /// DllNotFoundException, which the recorder ignores.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// All three imports bind to this one library name, so the runtime resolves them together.
        /// </summary>
        private const string LibraryName = "udc";

        internal enum LogMessageFrequency
        {
            LowFrequency,
            MediumFrequency,
            HighFrequency
        }

        internal enum LogMessageSize
        {
            Small,
            Medium,
            Large
        }

        /// <summary>
        /// CharSet.Unicode marshals the three session strings as UTF-16.
        /// </summary>
        [DllImport(LibraryName, CharSet = CharSet.Unicode)]
        internal static extern void UDCStart(string clientId, string locationId, string sessionId, int flags);

        /// <summary>
        /// There are no string parameters here, so no CharSet is needed.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern void UDCStop();

        /// <summary>
        /// Only the key and unique identifier are marshaled by CharSet; the value goes as a
        /// SafeUtf8StringHandle, not as a marshaled string.
        /// </summary>
        [DllImport(LibraryName, CharSet = CharSet.Unicode)]
        internal static extern void UDCLogUsageData(
            string key,
            SafeUtf8StringHandle value,
            string uniqueIdentifier,
            LogMessageFrequency frequency,
            LogMessageSize size);
    }
}
