/*
 * Keeps the configuration summary as one JSON object in memory, and the flat properties read and
 * write its nested Server, Authentication, Https and Remote parts. Load replaces that object with
 * a fresh one and fills it from the file with Newtonsoft.Json. A missing file or directory and bad
 * JSON become HtParseException load errors. CommitAsync writes the object back as indented JSON,
 * and CommitDefaultsAsync deletes the file. Values set through the properties before Load are
 * lost, because Load starts from a new object.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using Newtonsoft.Json;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// The configuration summary, kept as JSON in one file for other programs to read.
    /// </summary>
    internal class JsonConfigurationSummaryStore : IConfigurationSummaryStore
    {
        private readonly IConfFile _file;
        /// <summary>
        /// Replaced on each Load, so the properties always act on whichever object the field holds
        /// at that moment.
        /// </summary>
        private JsonConfigurationSummary _summary;

        public JsonConfigurationSummaryStore(IConfFile file)
        {
            _file = file;
            // Gives the properties an object to work on before the first Load.
            _summary = new JsonConfigurationSummary();
        }

        public bool IsReadOnly => _file.IsReadOnly;

        public ConfigurationSummaryState State
        {
            get => _summary.State;
            set => _summary.State = value;
        }

        public bool IsServerEnabled
        {
            get => _summary.Server.IsEnabled;
            set => _summary.Server.IsEnabled = value;
        }

        public ConfigurationSummaryEnabledProviders EnabledAuthenticationProviders
        {
            get => _summary.Authentication.EnabledProviders;
            set => _summary.Authentication.EnabledProviders = value;
        }

        public bool IsHttpsEnabled
        {
            get => _summary.Https.IsEnabled;
            set => _summary.Https.IsEnabled = value;
        }

        public int Port
        {
            get => _summary.Https.Port;
            set => _summary.Https.Port = value;
        }

        public string Uri
        {
            get => _summary.Uri;
            set => _summary.Uri = value;
        }

        public ConfigurationSummaryRemoteStatus RemoteStatus
        {
            get => _summary.Remote.Status;
            set => _summary.Remote.Status = value;
        }

        public ConfigurationSummaryCors CorsMode
        {
            get => _summary.Remote.CorsMode;
            set => _summary.Remote.CorsMode = value;
        }

        /// <summary>
        /// A missing or unreadable file leaves a new summary and gives one warning.
        /// </summary>
        public IEnumerable<ILoadError> Load()
        {
            // Populate only sets members present in the JSON, so starting fresh makes any field
            // the file leaves out take a new summary's default rather than a value from an earlier
            // load or edit.
            _summary = new JsonConfigurationSummary();
            try
            {
                using (var reader = new StreamReader(_file.OpenRead(false)))
                {
                    // Populate fills the existing object instead of creating another one.
                    JsonSerializer.CreateDefault().Populate(reader, _summary);
                }
            }
            catch (IOException ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                // Only a missing file or folder is caught here; other I/O errors, such as denied
                // access, propagate to the caller. The fresh summary from above stays in place.
                return new[] { new HtParseException(Resources.ConfigurationSummaryMissingWarning, ex, Resources.ConfigurationSummaryMissingResolution, _file) };
            }
            catch (JsonException ex)
            {
                // Populate may have set some fields before reaching the bad token, so the summary
                // is reset again to drop that partial data.
                _summary = new JsonConfigurationSummary();
                return new[] { new HtParseException(Resources.ConfigurationSummaryCouldNotBeReadWarning, ex, null, _file) };
            }

            // The result is an empty array, not null, when the file loaded.
            return new ILoadError[0];
        }

        public Task CommitAsync()
        {
            // The whole JSON text is passed as a single entry; Formatting.Indented puts the line
            // breaks inside it.
            return _file.WriteAllLinesAsync(new[] { JsonConvert.SerializeObject(_summary, Formatting.Indented) });
        }

        /// <summary>
        /// The defaults have no summary, so the file is removed.
        /// </summary>
        public Task CommitDefaultsAsync()
        {
            // Delete runs on a thread-pool thread, so the caller gets a Task like the other
            // commits.
            return Task.Run(() => _file.Delete());
        }
    }
}
