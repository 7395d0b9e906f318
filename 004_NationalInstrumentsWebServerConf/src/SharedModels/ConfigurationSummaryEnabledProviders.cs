/*
 * Flags for the summary's authentication providers: File and Ldap together give 1 + 4 = 5.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    [Flags]
    public enum ConfigurationSummaryEnabledProviders
    {
        None = 0,
        File = 1,
        Windows = 2,
        Ldap = 4,
        Oidc = 8
    }
}
