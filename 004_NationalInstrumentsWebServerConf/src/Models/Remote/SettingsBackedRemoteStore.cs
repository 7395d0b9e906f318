/*
 * Maps remote-access and CORS options onto keys of an IServerSettingsStore, raising change events
 * when the listen address or the custom host is written.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Models.Remote
{
    internal class SettingsBackedRemoteStore : IRemoteSettingsStore
    {
        private const string ListenAddressKey = "LISTEN_ADDRESS";
        private const string ListenAddressLocal = "127.0.0.1";
        private const string ListenAddressRemote = "*";

        private const string CorsEnabledKey = "CORS_ENABLED";
        private const string CorsTrustedOriginsKey = "CORS_TRUSTED_ORIGINS";

        private const string CustomServerHostKey = "CUSTOM_SERVER_HOST";

        private readonly IServerSettingsStore _store;

        public event EventHandler AreRemoteConnectionsAllowedChanged;

        public event EventHandler CustomServerHostChanged;

        public SettingsBackedRemoteStore(IServerSettingsStore store)
        {
            _store = store;
        }

        public bool AreRemoteConnectionsAllowed
        {
            get => _store.GetString(ListenAddressKey) == ListenAddressRemote;
            set
            {
                _store.SetString(ListenAddressKey, value ? ListenAddressRemote : ListenAddressLocal);
                // The event is raised on every write, even when the stored value is unchanged.
                this.AreRemoteConnectionsAllowedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string CustomServerHost
        {
            get => _store.GetString(CustomServerHostKey);

            set
            {
                _store.SetString(CustomServerHostKey, value);
                this.CustomServerHostChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsCorsEnabled
        {
            get => _store.GetBoolean(CorsEnabledKey).Value;
            // Writing the CORS settings raises no event, unlike the two properties above.
            set => _store.SetBoolean(CorsEnabledKey, value);
        }

        public IList<StringBuilder> TrustedOrigins => _store.GetList(CorsTrustedOriginsKey);
    }
}
