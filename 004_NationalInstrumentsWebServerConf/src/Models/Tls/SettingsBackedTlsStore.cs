/*
 * Adapts the generic server settings store to the TLS settings interface, mapping each property to
 * one fixed key. Paths and the server name pass through as strings. Ports are stored as decimal
 * text and parsed on read, and the three flags use the store's boolean accessors. The read-only
 * state comes from the underlying store.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal class SettingsBackedTlsStore : ITlsStore
    {
        private const string HttpsEnabledKey = "TLS_ENABLED";
        private const string StrictTransportSecurityKey = "TLS_STRICT_TRANSPORT_SECURITY_ENABLED";
        private const string IsRedirectToHttpsEnabledKey = "TLS_FORWARD";
        private const string CertificatePathKey = "TLS_CERTIFICATE_PATH";
        private const string CertificateKeyPathKey = "TLS_KEY_PATH";
        private const string HttpPortKey = "HTTP_PORT";
        private const string HttpsPortKey = "HTTPS_PORT";
        private const string ServerNameKey = "SERVER_NAME";

        private readonly IServerSettingsStore _settings;

        public SettingsBackedTlsStore(IServerSettingsStore settings)
        {
            _settings = settings;
        }

        public string CertificatePath
        {
            get { return _settings.GetString(CertificatePathKey); }
            set { _settings.SetString(CertificatePathKey, value); }
        }

        public string CertificateKeyPath
        {
            get { return _settings.GetString(CertificateKeyPathKey); }
            set { _settings.SetString(CertificateKeyPathKey, value); }
        }

        /// <summary>
        /// A null port is written as an empty string, because Nullable.ToString returns "" when
        /// there is no value, and the getter turns an empty or missing string back into null.
        /// Parsing uses NumberStyles.None, so "8443" reads as 8443, while " 8443", "+8443" and "-1"
        /// throw FormatException.
        /// </summary>
        public int? HttpsPort
        {
            get
            {
                string portStr = _settings.GetString(HttpsPortKey);
                return !string.IsNullOrEmpty(portStr) ? int.Parse(portStr, NumberStyles.None) : (int?)null;
            }
            set { _settings.SetString(HttpsPortKey, value.ToString()); }
        }

        /// <summary>
        /// Uses the same encoding and parsing rules as HttpsPort.
        /// </summary>
        public int? HttpPort
        {
            get
            {
                string portStr = _settings.GetString(HttpPortKey);
                return !string.IsNullOrEmpty(portStr) ? int.Parse(portStr, NumberStyles.None) : (int?)null;
            }
            set { _settings.SetString(HttpPortKey, value.ToString()); }
        }

        public bool HttpsEnabled
        {
            get
            {
                // Like the other flags, a missing value reads as false.
                return _settings.GetBoolean(HttpsEnabledKey).GetValueOrDefault();
            }
            set
            {
                _settings.SetBoolean(HttpsEnabledKey, value);
            }
        }

        public bool IsStrictTransportSecurityEnabled
        {
            get
            {
                return _settings.GetBoolean(StrictTransportSecurityKey).GetValueOrDefault();
            }
            set
            {
                _settings.SetBoolean(StrictTransportSecurityKey, value);
            }
        }

        public bool IsRedirectToHttpsEnabled
        {
            get
            {
                return _settings.GetBoolean(IsRedirectToHttpsEnabledKey).GetValueOrDefault();
            }
            set
            {
                _settings.SetBoolean(IsRedirectToHttpsEnabledKey, value);
            }
        }

        public bool IsReadOnly => _settings.IsReadOnly;

        public string ServerName
        {
            get { return _settings.GetString(ServerNameKey); }
            set { _settings.SetString(ServerNameKey, value); }
        }
    }
}
