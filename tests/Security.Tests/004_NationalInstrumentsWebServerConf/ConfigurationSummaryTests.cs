/*
 * Tests a JSON-backed configuration summary store built over a fresh temporary configuration
 * folder. A first load with no summary file reports one warning. A commit writes the JSON that a
 * second store over the same path reads back without messages, and committing defaults deletes the
 * file. It also checks that a clone shares no sub-models with its source, that a string-array
 * flags converter reads and writes, and what loading does with an unknown state or truncated JSON.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class ConfigurationSummaryTests
    {
        /// <summary>
        /// Each call builds a new store over the same file path, so a second store sees only what
        /// an earlier one committed to disk.
        /// </summary>
        private static IConfigurationSummaryStore Summary(string root) =>
            new JsonConfigurationSummaryStore(new ConfFile(TestConfigurationFolder.Paths(root).ConfigurationSummaryStore, true));

        [Fact]
        public async Task Commit_WritesTheSummaryJson_AndLoadReadsItBack()
        {
            var root = TestConfigurationFolder.Create();
            var summary = Summary(root);
            // No summary file exists yet, so Load returns exactly one entry: the missing-summary
            // warning together with its resolution text.
            var missing = summary.Load().Single();
            Assert.Equal(Resources.ConfigurationSummaryMissingWarning, missing.Message);
            Assert.Equal(Resources.ConfigurationSummaryMissingResolution, missing.Resolution);

            summary.State = ConfigurationSummaryState.Configured;
            summary.IsServerEnabled = true;
            summary.EnabledAuthenticationProviders = ConfigurationSummaryEnabledProviders.File | ConfigurationSummaryEnabledProviders.Ldap;
            summary.IsHttpsEnabled = true;
            summary.Port = 443;
            summary.Uri = "https://host.test/";
            await summary.CommitAsync();

            var path = TestConfigurationFolder.Paths(root).ConfigurationSummaryStore;
            var json = JObject.Parse(File.ReadAllText(path));
            Assert.Equal("Configured", (string)json["state"]);
            // The flags value File|Ldap is written as a JSON array of member names, in this order.
            Assert.Equal(new[] { "File", "Ldap" }, json["authentication"]["providers"].Values<string>());
            Assert.True((bool)json["https"]["enabled"]);
            Assert.Equal(443, (int)json["https"]["port"]);
            Assert.Equal("https://host.test/", (string)json["uri"]);

            var again = Summary(root);
            // A file that reads without trouble yields no messages, and the flags and enabled
            // state come back equal to what was committed.
            Assert.Empty(again.Load());
            Assert.True(again.IsServerEnabled);
            Assert.Equal(summary.EnabledAuthenticationProviders, again.EnabledAuthenticationProviders);

            await again.CommitDefaultsAsync();
            // After committing defaults, the summary file is gone rather than rewritten with
            // default values.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Clone_HasItsOwnSubModels()
        {
            var original = new JsonConfigurationSummary();
            original.Https.Port = 443;
            var clone = original.Clone();
            // The clone's Https and Server are changed; the original still holds 443 and false, so
            // Clone copies its sub-models rather than sharing them.
            clone.Https.Port = 8443;
            clone.Server.IsEnabled = true;
            Assert.Equal(443, original.Https.Port);
            Assert.False(original.Server.IsEnabled);
        }

        /// <summary>
        /// The property is a nullable flags enum, so the converter is exercised on Nullable and not
        /// only on the plain enum.
        /// </summary>
        private sealed class NullableProviders
        {
            [JsonConverter(typeof(StringArrayEnumConverter))]
            public ConfigurationSummaryEnabledProviders? Providers { get; set; }
        }

        [Fact]
        public void ProvidersArray_ReadsIntoANullableFlags_AndUnnamedBitsWriteAndReadBack()
        {
            // "Bogus" names no enum member and is dropped without an error; the two known names
            // combine into File|Ldap.
            var read = JsonConvert.DeserializeObject<NullableProviders>("{ \"Providers\": [\"File\", \"Bogus\", \"Ldap\"] }");
            Assert.Equal(ConfigurationSummaryEnabledProviders.File | ConfigurationSummaryEnabledProviders.Ldap, read.Providers);

            // Bit 16 has no name; the round trip must still restore File|16 exactly, so the
            // converter cannot drop unnamed bits when writing.
            var unnamed = new NullableProviders { Providers = ConfigurationSummaryEnabledProviders.File | (ConfigurationSummaryEnabledProviders)16 };
            var json = JsonConvert.SerializeObject(unnamed);
            Assert.Equal(unnamed.Providers, JsonConvert.DeserializeObject<NullableProviders>(json).Providers);
        }

        [Fact]
        public void UnknownState_LoadsAsZero_AndBrokenJson_GivesAWarning()
        {
            var root = TestConfigurationFolder.Create();
            var path = TestConfigurationFolder.Paths(root).ConfigurationSummaryStore;
            // An unknown state string loads as 0 with no message, and the port in the same file is
            // still read as 8443.
            File.WriteAllText(path, "{ \"state\": \"Bogus\", \"https\": { \"port\": 8443 } }");
            var summary = Summary(root);
            Assert.Empty(summary.Load());
            Assert.Equal(0, (int)summary.State);
            Assert.Equal(8443, summary.Port);

            // Truncated JSON gives one could-not-be-read warning, and Port drops back to 0 instead
            // of keeping the 8443 loaded before.
            File.WriteAllText(path, "{ \"state\": ");
            Assert.Equal(Resources.ConfigurationSummaryCouldNotBeReadWarning, summary.Load().Single().Message);
            Assert.Equal(0, summary.Port);
        }
    }
}
