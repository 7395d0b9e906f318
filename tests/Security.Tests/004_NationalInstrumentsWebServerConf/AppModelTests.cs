/*
 * Builds a complete temporary server configuration folder and opens AppModel on it the way
 * ServerConfiguration does without a registry. The tests check loading, committing every store,
 * read-only protection and restoring defaults, all against the files on disk. Changes made through
 * one model are read back by a second model opened on the same folder. The htpasswd, which and ln
 * programs are run from the path, so the host must provide all three.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Database;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class AppModelTests
    {
        /// <summary>
        /// Default XML namespace placed on the application element of the privilege definition.
        /// </summary>
        private const string Ns = "xmlns='urn:com:ni:web:privilege'";

        /// <summary>
        /// TestConfigurationFolder plus a privilege definition, conf/conf.d, the summary, the admins export,
        /// a migrated data store and htpasswd.exe linked to the htpasswd program.
        /// </summary>
        internal static async Task<string> CompleteFolder()
        {
            var root = TestConfigurationFolder.Create();
            var paths = TestConfigurationFolder.Paths(root);
            File.WriteAllLines(Path.Combine(paths.PrivStoreDir, "app.xml"), new[]
            {
                $"<application {Ns} name='app'><description xml:lang='en'>App</description>",
                "<privileges><privilege id='read'><role id='everyone'/></privilege></privileges>",
                "<routes><directory path='/app' privilege='read'/></routes></application>",
            });
            // The .htpriv file maps privilege read to role everyone, matching the definition
            // above.
            File.WriteAllLines(Path.Combine(paths.PrivStoreDir, "app.htpriv"), new[] { "read:everyone" });
            Directory.CreateDirectory(paths.AppSettingsStoreDir);
            File.WriteAllText(paths.ConfigurationSummaryStore, "{}");
            File.WriteAllText(paths.SystemLinkAdminsRoleStore, "{\"authMappings\":[]}");
            await new ServerDataContextFactory(false, paths.DataStore).DoMigrationsAsync();
            // htpasswd.exe is made a symbolic link to the htpasswd that which finds, so
            // HtPasswdEditor can run it under the name Open gives it.
            TlsCertificateTests.Run("ln", $"-s \"{TlsCertificateTests.Run("which", "htpasswd").Trim()}\" \"{Path.Combine(root, "htpasswd.exe")}\"");
            return root;
        }

        /// <summary>
        /// AppModel as ServerConfiguration.Load builds it here: no registry, so the firewall fallback and no
        /// service name; the paths as ServerConfiguration derives them.
        /// </summary>
        private static AppModel Open(string root, bool readOnly = false)
        {
            // ServerConfiguration is built only to derive Paths from the root and the read-only
            // flag.
            var paths = new NationalInstruments.Web.ServerConfiguration.ServerConfiguration(root, readOnly).Paths;
            // A DummyFirewallRule holding this exception stands in for the firewall rule, and Load
            // is expected to report its message first.
            var firewall = new DummyFirewallRule(new HtParseException(Resources.UnableToLoadFirewallNameError,
                new InvalidOperationException(), Resources.UnableToLoadFirewallResolution, null));
            return new AppModel(paths, readOnly,
                new OpenSslCertificateGenerator(new OpenSslProcess(Path.Combine(paths.ServerDir, "openssl.exe"))),
                new HtPasswdEditor(Path.Combine(paths.ServerDir, "htpasswd.exe")), firewall, null);
        }

        private static string[] Lines(string root, string relativePath) => File.ReadAllLines(Path.Combine(root, relativePath));

        [Fact]
        public async Task Load_OfACompleteFolder_ReportsOnlyTheMissingFirewallAndService()
        {
            var root = await CompleteFolder();
            // A .htpriv with no matching definition file, which the test expects to appear as a
            // second store described by its file name.
            File.WriteAllLines(Path.Combine(root, "conf/htpriv.d/old.htpriv"), new[] { "p:users" });
            using (var model = Open(root))
            {
                Assert.Equal(new[] { Resources.UnableToLoadFirewallNameError, Resources.UnableToLoadServiceNameError },
                    model.Load().Select(e => e.Message));
                Assert.Equal(new[] { "App", "old" }, model.PrivilegeStores.Select(s => s.Description));
            }
        }

        [Fact]
        public async Task CommitAll_WritesEveryStore_AndASecondModelLoadsTheValues()
        {
            var root = await CompleteFolder();
            using (var model = Open(root))
            {
                // ToArray runs Load's whole result sequence before any store is touched.
                model.Load().ToArray();
                model.TlsStore.HttpPort = 9090;
                model.RoleStore.Roles["users"].Description = "People";
                model.PrivilegeStores.Single().Privileges.Single().Roles.Add("users");
                model.UserStore.Users.Single().ChangedPassword = "pw1";
                await model.CommitAsync(StoreTypes.All);
            }

            // Each assertion checks one change made above, in the file that its store writes.
            Assert.Contains("Define HTTP_PORT 9090", Lines(root, "conf/defines.d/server.conf"));
            Assert.Contains("d:users:People", Lines(root, "conf/.htroles"));
            Assert.Equal(new[] { "read:everyone users" }, Lines(root, "conf/htpriv.d/app.htpriv"));
            Assert.Contains("  Use NIAuthnRequirePrivilege app read", Lines(root, "conf/conf.d/app.conf"));
            Assert.Contains("\"state\"", File.ReadAllText(Path.Combine(root, "config/summary.json")));
            // htpasswd -vb exits with 0 only if the stored hash for admin matches pw1.
            var verify = Process.Start(new ProcessStartInfo("htpasswd", $"-vb \"{Path.Combine(root, "conf/.htpasswd")}\" admin pw1") { UseShellExecute = false, RedirectStandardError = true });
            verify.WaitForExit();
            Assert.Equal(0, verify.ExitCode);

            using (var again = Open(root))
            {
                again.Load().ToArray();
                Assert.Equal(9090, again.TlsStore.HttpPort);
                Assert.Equal("People", again.RoleStore.Roles["users"].Description);
                // The roles are sorted because the test asserts only which roles are present, not
                // their order.
                Assert.Equal(new[] { "everyone", "users" }, again.PrivilegeStores.Single().Privileges.Single().Roles.OrderBy(r => r));
            }
        }

        [Fact]
        public async Task ReadOnlyModel_RefusesChanges_AndLeavesTheFiles()
        {
            var root = await CompleteFolder();
            // Every file except the .exe links is captured byte for byte, to show afterwards that
            // nothing was written.
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".exe")).ToArray();
            var before = files.Select(File.ReadAllBytes).ToArray();
            using (var model = Open(root, true))
            {
                model.Load().ToArray();
                Assert.Throws<InvalidOperationException>(() => model.TlsStore.HttpPort = 9090);
                // The refusal arrives as a faulted task rather than a synchronous throw, so
                // IsFaulted is checked before the task is awaited.
                var commit = model.CommitAsync(StoreTypes.All);
                Assert.True(commit.IsFaulted);
                Assert.Equal(Resources.ModifyingReadOnlyConfigurationException, (await Assert.ThrowsAsync<InvalidOperationException>(() => commit)).Message);
            }

            Assert.Equal(before, files.Select(File.ReadAllBytes));
        }

        [Fact]
        public async Task CommitDefaults_BringsBackTheDefaultFiles_AndRemovesTheSummary()
        {
            var root = await CompleteFolder();
            foreach (var file in new[] { "conf/defines.d/server.conf", "conf/.htroles", "conf/.htpasswd" })
            {
                File.WriteAllLines(Path.Combine(root, file), new[] { "# changed" });
            }
            // The privilege file is changed too, and after the defaults commit it is expected back
            // as read:everyone, the role that the definition grants.
            File.WriteAllLines(Path.Combine(root, "conf/htpriv.d/app.htpriv"), new[] { "read:admins" });

            using (var model = Open(root))
            {
                model.Load().ToArray();
                await model.CommitDefaultServerSettingsAsync(true);
            }

            foreach (var file in new[] { "conf/defines.d/server.conf", "conf/.htroles", "conf/.htpasswd" })
            {
                // Every reset file must equal its .defaults sibling line for line.
                Assert.Equal(Lines(root, file + ".defaults"), Lines(root, file));
            }
            Assert.Equal(new[] { "read:everyone" }, Lines(root, "conf/htpriv.d/app.htpriv"));
            Assert.False(File.Exists(Path.Combine(root, "config/summary.json")));
        }
    }
}
