/*
 * Exposes the authentication provider settings (file, LDAP, OIDC and Windows) as typed properties
 * over a server settings store. Nothing is cached: each get reads the store and each set writes to
 * it by key.
 */
using System.Globalization;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    internal class SettingsBackedAuthenticationStore : IAuthenticationStore
    {
        /// <summary>
        /// Names under which each setting is kept in the settings store. Changing one makes this
        /// class read and write a different stored entry.
        /// </summary>
        private const string FileEnabledKey = "AUTHN_FILE_ENABLED";
        private const string LdapEnabledKey = "AUTHN_LDAP_ENABLED";
        private const string LdapUserKey = "AUTHN_LDAP_BIND_DN";
        private const string LdapPasswordKey = "AUTHN_LDAP_BIND_PASSWORD";
        private const string LdapUrlKey = "AUTHN_LDAP_URL";
        private const string LdapFullNameAttributeKey = "AUTHN_LDAP_FULL_NAME_ATTRIBUTE";
        private const string LdapFirstNameAttributeKey = "AUTHN_LDAP_FIRST_NAME_ATTRIBUTE";
        private const string LdapSurnameAttributeKey = "AUTHN_LDAP_SURNAME_ATTRIBUTE";
        private const string LdapSnAttributeKey = "AUTHN_LDAP_SN_ATTRIBUTE";
        private const string LdapAccountNameAttributeKey = "AUTHN_LDAP_SAMACCOUNT_NAME_ATTRIBUTE";
        private const string LdapEmailAddressAttributeKey = "AUTHN_LDAP_EMAIL_ATTRIBUTE";
        private const string LdapPhoneNumberAttributeKey = "AUTHN_LDAP_PHONE_ATTRIBUTE";
        private const string LdapOtherPhoneNumberAttributeKey = "AUTHN_LDAP_OTHER_PHONE_ATTRIBUTE";
        private const string LdapMobileNumberAttributeKey = "AUTHN_LDAP_MOBILE_ATTRIBUTE";
        private const string LdapOtherMobileNumberAttributeKey = "AUTHN_LDAP_OTHER_MOBILE_ATTRIBUTE";
        private const string OidcEnabledKey = "AUTH_OIDC_ENABLED";
        private const string WindowsUpnKey = "AUTHN_WINDOWS_UPN";
        private const string WindowsDomainKey = "AUTHN_WINDOWS_DOMAIN";
        private const string WindowsCacheKey = "AUTHN_CACHE_WINDOWS";
        private const string WindowsCacheTimeoutKey = "AUTHN_CACHE_TIMEOUT";
        private const string WindowsEnabledKey = "AUTHN_WINDOWS_ENABLED";

        /// <summary>
        /// Backs every property, and its read-only flag is passed through as IsReadOnly.
        /// </summary>
        private readonly IServerSettingsStore _settings;

        public bool FileProviderEnabled
        {
            // GetBoolean yields a nullable value. .Value throws InvalidOperationException when the
            // setting is missing, and the same holds for the other non-nullable boolean
            // properties.
            get => _settings.GetBoolean(FileEnabledKey).Value;
            set => _settings.SetBoolean(FileEnabledKey, value);
        }

        public bool IsReadOnly => _settings.IsReadOnly;

        public bool LdapProviderEnabled
        {
            get => _settings.GetBoolean(LdapEnabledKey).Value;
            set => _settings.SetBoolean(LdapEnabledKey, value);
        }

        public string LdapBindUrl
        {
            // LDAP connection strings are passed through as stored, with no validation here.
            get => _settings.GetString(LdapUrlKey);
            set => _settings.SetString(LdapUrlKey, value);
        }

        public string LdapBindUser
        {
            get => _settings.GetString(LdapUserKey);
            set => _settings.SetString(LdapUserKey, value);
        }

        public string LdapBindPassword
        {
            get => _settings.GetString(LdapPasswordKey);
            set => _settings.SetString(LdapPasswordKey, value);
        }

        /// <summary>
        /// The LDAP attribute name settings are read-only here, and each returns the stored string
        /// as is.
        /// </summary>
        public string LdapFullNameAttribute => _settings.GetString(LdapFullNameAttributeKey);

        public string LdapFirstNameAttribute => _settings.GetString(LdapFirstNameAttributeKey);

        public string LdapSurnameAttribute => _settings.GetString(LdapSurnameAttributeKey);

        public string LdapSnAttribute => _settings.GetString(LdapSnAttributeKey);

        public string LdapAccountNameAttribute => _settings.GetString(LdapAccountNameAttributeKey);

        public string LdapEmailAddressAttribute => _settings.GetString(LdapEmailAddressAttributeKey);

        public string LdapPhoneNumberAttribute => _settings.GetString(LdapPhoneNumberAttributeKey);

        public string LdapOtherPhoneNumberAttribute => _settings.GetString(LdapOtherPhoneNumberAttributeKey);

        public string LdapMobileNumberAttribute => _settings.GetString(LdapMobileNumberAttributeKey);

        public string LdapOtherMobileNumberAttribute => _settings.GetString(LdapOtherMobileNumberAttributeKey);

        public bool? OidcAuthEnabled
        {
            // Unlike the other flags, a missing value is returned as null instead of throwing.
            get => _settings.GetBoolean(OidcEnabledKey);
            // Assigning null throws InvalidOperationException from .Value before anything is
            // written.
            set => _settings.SetBoolean(OidcEnabledKey, value.Value);
        }

        public bool WindowsProviderEnabled
        {
            get => _settings.GetBoolean(WindowsEnabledKey).Value;
            set => _settings.SetBoolean(WindowsEnabledKey, value);
        }

        public string WindowsDomain
        {
            get => _settings.GetString(WindowsDomainKey);
            set => _settings.SetString(WindowsDomainKey, value);
        }

        public bool WindowsUseUpnMode
        {
            get => _settings.GetBoolean(WindowsUpnKey).Value;
            set => _settings.SetBoolean(WindowsUpnKey, value);
        }

        public bool WindowsCachingEnabled
        {
            get => _settings.GetBoolean(WindowsCacheKey).Value;
            set => _settings.SetBoolean(WindowsCacheKey, value);
        }

        public int WindowsCacheTimeout
        {
            // NumberStyles.None accepts digits only. "300" parses to 300, while " 300", "+300" or
            // "3,000" throw FormatException, and a missing setting throws ArgumentNullException.
            get => int.Parse(_settings.GetString(WindowsCacheTimeoutKey), NumberStyles.None);
            // Stored as text, formatted with the current culture.
            set => _settings.SetString(WindowsCacheTimeoutKey, value.ToString());
        }

        public SettingsBackedAuthenticationStore(IServerSettingsStore settings)
        {
            _settings = settings;
        }
    }
}
