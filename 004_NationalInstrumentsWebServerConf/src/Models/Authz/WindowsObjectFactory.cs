using System;
using System.Collections.Generic;
using NationalInstruments.Web.ServerConfiguration.Utilities;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// A Windows object factory that can be used to return the known Windows objects
    /// </summary>
    public class WindowsObjectFactory : IWindowsObjectFactory
    {
        /// <summary>
        /// Keyed by the SID string, so only lookups that reach LookupAccountSid successfully are
        /// cached; failures are rebuilt on each call.
        /// </summary>
        private readonly Dictionary<string, WindowsObject> _cache;

        /// <summary>
        /// Constructs a new object of WindowsObjectFactory
        /// </summary>
        public WindowsObjectFactory()
        {
            _cache = new Dictionary<string, WindowsObject>();
        }

        /// <summary>
        /// Returns a WindowsObject found by the input name.
        /// </summary>
        /// <param name="name">The name to find.</param>
        /// <returns></returns>
        public WindowsObject GetObjectFromName(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            // Both pointers start at zero so the finally block frees only what was actually
            // allocated.
            var pSid = IntPtr.Zero;
            var pStringSid = IntPtr.Zero;
            try
            {
                // The first call passes a null SID buffer with cbSid zero only to learn the
                // required sizes; any other outcome than ERROR_INSUFFICIENT_BUFFER means the name
                // is unknown.
                var sbDomainName = new System.Text.StringBuilder(128);
                var cbDomainname = (uint) sbDomainName.Capacity;
                var cbSid = 0U;
                NativeMethods.SID_NAME_USE pUse;

                // Invalid account name
                if (NativeMethods.LookupAccountName(null, name, pSid, ref cbSid, sbDomainName,
                        ref cbDomainname, out pUse) ||
                    System.Runtime.InteropServices.Marshal.GetLastWin32Error() !=
                    NativeMethods.ERROR_INSUFFICIENT_BUFFER)
                    return null;

                // Account name mapped with sid value
                pSid = System.Runtime.InteropServices.Marshal.AllocHGlobal(checked((int) cbSid));
                // The domain buffer is resized to the length reported by the first call before the
                // real lookup.
                sbDomainName.Capacity = checked((int) cbDomainname);

                if (!NativeMethods.LookupAccountName(null, name, pSid, ref cbSid, sbDomainName,
                        ref cbDomainname, out pUse))
                    return null;

                // Convert sid value to string format sid value
                if (!NativeMethods.ConvertSidToStringSid(pSid, out pStringSid))
                    return null;

                // The string SID is allocated by the API and is freed with LocalFree.
                return GetObjectFromSid(System.Runtime.InteropServices.Marshal.PtrToStringUni(pStringSid), pSid);
            }
            catch (OverflowException)
            {
                // A reported size too large for an int is treated like an unknown name.
                return null;
            }
            finally
            {
                if (pSid != IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pSid);
                // pSid came from AllocHGlobal and pStringSid from the system, so each uses its own
                // free function.
                if (pStringSid != IntPtr.Zero)
                    NativeMethods.LocalFree(pStringSid);
            }
        }

        /// <summary>
        /// Returns a WindowsObject found by the input sid.
        /// </summary>
        /// <param name="sid">The SID to find.</param>
        /// <returns></returns>
        public WindowsObject GetObjectFromSid(string sid)
        {
            WindowsObject value;
            // The cache is checked before the SID string is parsed, so a cached SID skips
            // validation, and a null sid makes TryGetValue throw ArgumentNullException.
            if (_cache.TryGetValue(sid, out value))
                return value;
            var pSid = IntPtr.Zero;
            try
            {
                // Convert SID (Security Identifier in string format) into Pointer (Binary format)
                if (!NativeMethods.ConvertStringSidToSid(sid, out pSid))
                    throw new ArgumentException("Invalid SID", "sid", new System.ComponentModel.Win32Exception());
                return GetObjectFromSid(sid, pSid);
            }
                // OverFlow Exception
            catch (OverflowException)
            {
                // An oversized name buffer yields an uncached NotSet object that still carries the
                // SID.
                return new WindowsObject(WindowsObjectType.NotSet, null, null, sid);
            }
            finally
            {
                // ConvertStringSidToSid allocates with LocalAlloc, hence LocalFree rather than
                // FreeHGlobal.
                if (pSid != IntPtr.Zero)
                    NativeMethods.LocalFree(pSid);
            }
        }

        /// <summary>
        /// The caller owns pSid and frees it; this method only reads it.
        /// </summary>
        private WindowsObject GetObjectFromSid(string sid, IntPtr pSid)
        {
            NativeMethods.SID_NAME_USE pUse;
            var sbUserName = new System.Text.StringBuilder(128);
            var sbDomainName = new System.Text.StringBuilder(128);
            var cbUsername = (uint) sbUserName.Capacity;
            var cbDomainname = (uint) sbDomainName.Capacity;
            if (!NativeMethods.LookupAccountSid(null, pSid, sbUserName, ref cbUsername, sbDomainName,
                ref cbDomainname, out pUse))
            {
                // Any failure other than a too-small buffer gives a NotSet object without caching.
                if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() !=
                    NativeMethods.ERROR_INSUFFICIENT_BUFFER)
                    return new WindowsObject(WindowsObjectType.NotSet, null, null, sid);
                // Buffers grow to the sizes the failed call reported, then the lookup is retried
                // once.
                sbUserName.Capacity = checked((int) cbUsername);
                sbDomainName.Capacity = checked((int) cbDomainname);
                if (!NativeMethods.LookupAccountSid(null, pSid, sbUserName, ref cbUsername, sbDomainName,
                    ref cbDomainname, out pUse))
                    return new WindowsObject(WindowsObjectType.NotSet, null, null, sid);
            }

            WindowsObjectType type;
            switch (pUse)
            {
                case NativeMethods.SID_NAME_USE.SidTypeUser:
                    type = WindowsObjectType.User;
                    break;
                case NativeMethods.SID_NAME_USE.SidTypeGroup:
                // Aliases and well-known groups are reported as groups along with domain groups.
                case NativeMethods.SID_NAME_USE.SidTypeAlias:
                case NativeMethods.SID_NAME_USE.SidTypeWellKnownGroup:
                    type = WindowsObjectType.Group;
                    break;
                default:
                    type = WindowsObjectType.Other;
                    break;
            }
            var returnObject = new WindowsObject(type, sbUserName.ToString(), sbDomainName.ToString(), sid);
            // Overwrites rather than adds, so repeated lookups by name for the same SID do not
            // throw.
            _cache[sid] = returnObject;
            return returnObject;
        }
    }
}
