namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Server properties stored in the server configuration dialog's own settings.
    /// </summary>
    internal class SettingsBackedServerPropertyStore : IServerPropertyStore
    {
        private const string ServerConfiguredKey = "SERVER_CONFIGURED";

        private readonly IServerSettingsStore _settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsBackedServerPropertyStore"/> class.
        /// </summary>
        /// <param name="settings">Backing store for server configuration.</param>
        public SettingsBackedServerPropertyStore(IServerSettingsStore settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the web server is configured.
        /// </summary>
        public bool IsConfigured
        {
            // Reads through .Value, so this getter depends on the store holding a boolean for this
            // key.
            get => _settings.GetBoolean(ServerConfiguredKey).Value;
            set => _settings.SetBoolean(ServerConfiguredKey, value);
        }
    }
}
