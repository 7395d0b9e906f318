using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    /// <summary>
    /// JSON model for the configuration summary.
    /// </summary>
    internal sealed class JsonConfigurationSummary
    {
        /// <summary>
        /// The file name of the configuration summary.
        /// </summary>
        public const string SummaryFileName = "summary.json";

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonConfigurationSummary" /> class.
        /// </summary>
        public JsonConfigurationSummary()
        {
            // The sub-models are never null. Their properties have no setters, so Json.NET fills
            // these existing instances when reading a summary rather than replacing them.
            Authentication = new AuthenticationModel();
            Https = new HttpsModel();
            Remote = new RemoteModel();
            Server = new ServerModel();
        }

        // Copy constructor
        private JsonConfigurationSummary(JsonConfigurationSummary original)
        {
            // The sub-models are copied too, so changing the clone leaves the original as it was.
            Authentication = new AuthenticationModel { EnabledProviders = original.Authentication.EnabledProviders };
            Https = new HttpsModel { IsEnabled = original.Https.IsEnabled, Port = original.Https.Port };
            Remote = new RemoteModel { Status = original.Remote.Status, CorsMode = original.Remote.CorsMode };
            Server = new ServerModel { IsEnabled = original.Server.IsEnabled };
            State = original.State;
            Uri = original.Uri;
        }

        /// <summary>
        /// Gets or sets the current state of the configuration.
        /// </summary>
        [JsonProperty("state")]
        [JsonConverter(typeof(PotentiallyInvalidStringEnumConverter))]
        public ConfigurationSummaryState State { get; set; }

        /// <summary>
        /// Gets the webserver configuration model.
        /// </summary>
        [JsonProperty("server")]
        public ServerModel Server { get; }

        /// <summary>
        /// Gets the authentication configuration model.
        /// </summary>
        [JsonProperty("authentication")]
        public AuthenticationModel Authentication { get; }

        /// <summary>
        /// Gets the https configuration model.
        /// </summary>
        [JsonProperty("https")]
        public HttpsModel Https { get; }

        /// <summary>
        /// Gets the remote access model.
        /// </summary>
        [JsonProperty("remote")]
        public RemoteModel Remote { get; }

        /// <summary>
        /// Gets or sets the Web Server URI, if in the <see cref="ConfigurationSummaryState.Available" /> state.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public JsonConfigurationSummary Clone()
        {
            return new JsonConfigurationSummary(this);
        }

        /// <summary>
        /// Json Configuration Server model.
        /// </summary>
        public class ServerModel
        {
            /// <summary>
            /// Gets or sets an value indicating whether the service is enabled.
            /// </summary>
            [JsonProperty("enabled")]
            public bool IsEnabled { get; set; }
        }

        /// <summary>
        /// Json Configuration Authentication model.
        /// </summary>
        public class AuthenticationModel
        {
            /// <summary>
            /// Gets or sets the enabled authentication providers.
            /// </summary>
            [JsonProperty("providers")]
            [JsonConverter(typeof(StringArrayEnumConverter))]
            public ConfigurationSummaryEnabledProviders EnabledProviders { get; set; }
        }

        /// <summary>
        /// Json Configuration Https model.
        /// </summary>
        public class HttpsModel
        {
            /// <summary>
            /// Gets or sets an value indicating whether enhanced security is enabled.
            /// </summary>
            [JsonProperty("enabled")]
            public bool IsEnabled { get; set; }

            /// <summary>
            /// Gets or sets the port if available/<see cref="IsEnabled" />.
            /// </summary>
            [JsonProperty("port")]
            public int Port { get; set; }
        }

        /// <summary>
        /// Json Configuration Remote model.
        /// </summary>
        public class RemoteModel
        {
            /// <summary>
            /// Gets or sets the status.
            /// </summary>
            [JsonProperty("status")]
            [JsonConverter(typeof(PotentiallyInvalidStringEnumConverter))]
            public ConfigurationSummaryRemoteStatus Status { get; set; }

            /// <summary>
            /// Gets or sets the cors mode.
            /// </summary>
            [JsonProperty("cors")]
            [JsonConverter(typeof(PotentiallyInvalidStringEnumConverter))]
            public ConfigurationSummaryCors CorsMode { get; set; }
        }
    }
}
