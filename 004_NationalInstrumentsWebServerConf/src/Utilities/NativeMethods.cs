/*
 * Declares the calls that map between account names, binary SIDs and SID strings, plus LocalFree
 * for the memory those calls return. Each call returns false on failure, and because SetLastError
 * is set, Marshal.GetLastWin32Error gives the reason.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Utilities
{
    /// <summary>
    /// The Windows account database (advapi32) and the local memory it hands out (kernel32).
    /// Windows only: elsewhere each call throws DllNotFoundException.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The Win32 error a lookup reports when a buffer is too small; the ref counts then hold
        /// the sizes needed, so a caller can allocate and call again.
        /// </summary>
        internal const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Kinds of account that a lookup reports through peUse, numbered from 1 as in the Win32
        /// SID_NAME_USE.
        /// </summary>
        internal enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer,
            SidTypeLabel
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool LookupAccountName(string lpSystemName, string lpAccountName, IntPtr Sid,
            ref uint cbSid, StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool LookupAccountSid(string lpSystemName, IntPtr Sid, StringBuilder lpName,
            ref uint cchName, StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        /// <summary>
        /// The string returned through StringSid is allocated by the system and must be freed with
        /// LocalFree.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ConvertSidToStringSid(IntPtr Sid, out IntPtr StringSid);

        /// <summary>
        /// The binary SID returned here is likewise freed with LocalFree.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ConvertStringSidToSid(string StringSid, out IntPtr Sid);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr LocalFree(IntPtr hMem);
    }
}
