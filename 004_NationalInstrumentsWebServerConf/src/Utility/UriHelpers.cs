using System;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    internal static class UriHelpers
    {
        /// <summary>
        /// Returns an error message if the provided server name isn't a valid host name.
        /// </summary>
        /// <param name="serverName">The server name to verify.</param>
        /// <returns>An error message if the host name is invalid, or null otherwise.</returns>
        public static string ValidatePreferredHostName(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                // An empty name is allowed, so null means no error and not a valid host.
                return null; // Empty case is permitted.
            }

            switch (Uri.CheckHostName(serverName))
            {
                case UriHostNameType.Basic:
                case UriHostNameType.Dns:
                case UriHostNameType.IPv4:
                    // Uri.CheckHostName accepts underscores, but they are rejected here for
                    // preferred host names.
                    if (serverName.Contains("_"))
                    {
                        return Properties.Resources.PreferredHostNameUnderscoresError;
                    }
                    return null;
                case UriHostNameType.IPv6:
                    // IPv6 addresses are reported with their own message and are not accepted.
                    return Properties.Resources.PreferredHostNameIpv6Error;
            }

            // If CheckHostName returns Unknown, then return:
            return Properties.Resources.PreferredHostNameInvalidError;
        }
    }
}
