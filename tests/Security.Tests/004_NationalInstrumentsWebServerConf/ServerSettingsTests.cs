using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class ServerSettingsTests
    {
        /// <summary>
        /// The settings store as <c>AppModel</c> builds it: one defines store per *.conf file.
        /// </summary>
        private static IServerSettingsStore Settings(string root, bool readOnly = false)
        {
            var stores = Directory.GetFiles(TestConfigurationFolder.Paths(root).SettingsStoreDir, "*.conf")
                .Select(f => new ConfDefinesStore(new ConfFile(f, false, readOnly),
                    File.Exists(f + ".defaults") ? new ConfFile(f + ".defaults", false, readOnly) : null));
            return new AggregateSettingsStore(stores);
        }

        private static string ServerConf(string root) =>
            Path.Combine(TestConfigurationFolder.Paths(root).SettingsStoreDir, "server.conf");

        [Fact]
        public async Task EditedVariables_AreSavedInTheConfFile_AndLoadAgain()
        {
            var root = TestConfigurationFolder.Create();
            var settings = Settings(root);
            Assert.Empty(settings.Load());
            var tls = new SettingsBackedTlsStore(settings);
            var remote = new SettingsBackedRemoteStore(settings);
            Assert.False(tls.HttpsEnabled);
            // A fresh folder loads with HTTPS off on port 80.
            Assert.Equal(80, tls.HttpPort);

            tls.HttpsEnabled = true;
            tls.HttpPort = 9090;
            // The path has a space and backslashes, so it has to be quoted and escaped on write.
            tls.CertificatePath = @"C:\Program Files\server.crt";
            remote.AreRemoteConnectionsAllowed = true;
            remote.TrustedOrigins.Add(new StringBuilder("http://a.test"));
            remote.TrustedOrigins.Add(new StringBuilder("http://b.test"));
            new SettingsBackedAuthenticationStore(settings).LdapProviderEnabled = true;
            await settings.CommitAsync();

            var lines = File.ReadAllLines(ServerConf(root));
            // The indexes point into ServerDefines. Flags become "Define NAME" with no value, and
            // backslashes are doubled inside quotes. Remote connections turn into LISTEN_ADDRESS
            // *, and origins become one quoted, space-separated value.
            var expected = TestConfigurationFolder.ServerDefines.ToArray();
            expected[2] = "Define AUTHN_LDAP_ENABLED";
            expected[14] = "Define TLS_ENABLED";
            expected[17] = @"Define TLS_CERTIFICATE_PATH ""C:\\Program Files\\server.crt""";
            expected[19] = "Define HTTP_PORT 9090";
            expected[24] = "Define LISTEN_ADDRESS *";
            expected[26] = "Define CORS_TRUSTED_ORIGINS \"http://a.test http://b.test\"";
            Assert.Equal(expected, lines);

            var again = Settings(root);
            Assert.Empty(again.Load());
            Assert.True(new SettingsBackedTlsStore(again).HttpsEnabled);
            Assert.Equal(9090, new SettingsBackedTlsStore(again).HttpPort);
            Assert.Equal(@"C:\Program Files\server.crt", new SettingsBackedTlsStore(again).CertificatePath);
            var remoteAgain = new SettingsBackedRemoteStore(again);
            Assert.True(remoteAgain.AreRemoteConnectionsAllowed);
            Assert.Equal(new[] { "http://a.test", "http://b.test" }, remoteAgain.TrustedOrigins.Select(o => o.ToString()));
        }

        [Fact]
        public async Task InvalidLines_GiveErrorsWithTheirLines_AndAreWrittenBackUnchanged()
        {
            var root = TestConfigurationFolder.Create();
            // A second HTTP_PORT, a define with two values and an UnDefine with no name.
            var bad = new[] { "Define HTTP_PORT 8080", "Define TWO_VALUES a b", "UnDefine" };
            File.WriteAllLines(ServerConf(root), TestConfigurationFolder.ServerDefines.Concat(bad));
            var settings = Settings(root);

            var errors = settings.Load().ToList();

            var n = TestConfigurationFolder.ServerDefines.Length;
            // Each bad line is reported at its own 1-based line, after the n good ones.
            Assert.Equal(new[] { n + 1, n + 2, n + 3 }, errors.Select(e => e.LineNumber));
            Assert.Equal(string.Format(Resources.ConfFileVariableDefinedMultipleTimes_Key, "HTTP_PORT"), errors[0].Message);
            Assert.Equal(Resources.InvalidDefineLine, errors[1].Message);
            Assert.Equal(Resources.InvalidUnDefineLine, errors[2].Message);
            Assert.All(errors, e => Assert.Equal(ServerConf(root), e.FilePath));
            // The first definition wins, so the port is still 80, not 8080.
            Assert.Equal(80, new SettingsBackedTlsStore(settings).HttpPort);
            // A line with two values defines nothing.
            Assert.Null(settings.GetString("TWO_VALUES"));

            settings.SetString("HTTP_PORT", "81");
            await settings.CommitAsync();
            var lines = File.ReadAllLines(ServerConf(root));
            // Setting a key rewrites its first definition in place.
            Assert.Equal("Define HTTP_PORT 81", lines[19]);
            // Bad lines are written back as they were read.
            Assert.Equal(bad, lines.Skip(n));
        }
    }
}
