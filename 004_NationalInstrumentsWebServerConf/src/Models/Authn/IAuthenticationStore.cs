/*
 * Settings of the file, LDAP, Windows and OIDC sign-in providers. The enable flags, the LDAP bind
 * values and the Windows options can be set, while IsReadOnly and the LDAP attribute names are
 * get-only.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    /// <summary>
    /// The authentication providers' settings.
    /// </summary>
    public interface IAuthenticationStore
    {
        bool FileProviderEnabled { get; set; }

        bool IsReadOnly { get; }

        bool LdapProviderEnabled { get; set; }

        string LdapBindUrl { get; set; }

        string LdapBindUser { get; set; }

        string LdapBindPassword { get; set; }

        string LdapFullNameAttribute { get; }

        string LdapFirstNameAttribute { get; }

        string LdapSurnameAttribute { get; }

        string LdapSnAttribute { get; }

        string LdapAccountNameAttribute { get; }

        string LdapEmailAddressAttribute { get; }

        string LdapPhoneNumberAttribute { get; }

        string LdapOtherPhoneNumberAttribute { get; }

        string LdapMobileNumberAttribute { get; }

        string LdapOtherMobileNumberAttribute { get; }

        /// <summary>
        /// This flag is nullable, unlike the other enable flags, so it can hold a third state
        /// besides on and off.
        /// </summary>
        bool? OidcAuthEnabled { get; set; }

        bool WindowsProviderEnabled { get; set; }

        string WindowsDomain { get; set; }

        bool WindowsUseUpnMode { get; set; }

        bool WindowsCachingEnabled { get; set; }

        int WindowsCacheTimeout { get; set; }
    }
}
