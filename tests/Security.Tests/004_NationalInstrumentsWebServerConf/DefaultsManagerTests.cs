using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using NationalInstruments.Web.ServerConfiguration.Models;
using Xunit;
using Configuration = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    public class DefaultsManagerTests
    {
        /// <summary>
        /// Each call opens its own connection. ExecuteScalar gives the first column of the first
        /// row, or null.
        /// </summary>
        private static object Sql(string database, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        private static AppPaths Prepare(string root)
        {
            var paths = new Configuration(root).Paths;
            // A marker table in the defaults database shows whether it was carried into the live
            // data store.
            Sql(paths.DataStore + ".defaults", "CREATE TABLE mine (v TEXT); INSERT INTO mine VALUES ('row')");
            return paths;
        }

        [Fact]
        public async Task Repair_BringsBackEveryDefault_AndMigratesTheDataStore()
        {
            var root = TestConfigurationFolder.Create();
            var paths = Prepare(root);
            var conf = Path.Combine(paths.SettingsStoreDir, "server.conf");
            foreach (var file in new[] { conf, paths.RoleStore, paths.UserStore, paths.ConfigurationSummaryStore })
            {
                File.WriteAllText(file, "changed");
            }

            var manager = new DefaultsManager(new Configuration(root));
            // DeleteNonDefaults removes server.conf and the summary.
            manager.DeleteNonDefaults();
            Assert.False(File.Exists(conf) || File.Exists(paths.ConfigurationSummaryStore));
            // With false, every file comes back as a plain copy of its .defaults.
            await manager.CreateFromDefaultsAsync(false);

            foreach (var file in new[] { conf, paths.RoleStore, paths.UserStore })
            {
                Assert.Equal(File.ReadAllLines(file + ".defaults"), File.ReadAllLines(file));
            }

            Assert.Equal("row", Sql(paths.DataStore, "SELECT v FROM mine"));
            // The migrated store also holds an apikey table next to the copied rows.
            Assert.Equal("apikey", Sql(paths.DataStore, "SELECT name FROM sqlite_master WHERE name = 'apikey'"));
        }

        [Fact]
        public async Task Merge_KeepsUserValues_OfKeysStillInTheDefaults()
        {
            var root = TestConfigurationFolder.Create();
            var paths = Prepare(root);
            var conf = Path.Combine(paths.SettingsStoreDir, "server.conf");
            File.WriteAllLines(conf, new[] { "Define HTTP_PORT 9090", "Define OLD_KEY x" });
            File.AppendAllLines(conf + ".defaults", new[] { "Define NEW_KEY 1" });
            File.WriteAllText(paths.UserStore, "user:kept");

            // With true, the defaults are merged into the user's files instead of replacing them.
            await new DefaultsManager(new Configuration(root)).CreateFromDefaultsAsync(true);

            var merged = new ConfDefinesStore(new ConfFile(conf, false), null);
            Assert.Empty(merged.Load());
            Assert.Equal("9090", merged.GetString("HTTP_PORT"));
            Assert.Equal("1", merged.GetString("NEW_KEY"));
            // OLD_KEY is not in the defaults, so the merge drops it.
            Assert.Null(merged.GetString("OLD_KEY"));
            // One line for each original define plus the appended NEW_KEY, e.g. 27 defines give 28
            // lines.
            Assert.Equal(TestConfigurationFolder.ServerDefines.Length + 1, File.ReadAllLines(conf).Length);
            // A user store that already exists is left as it is.
            Assert.Equal("user:kept", File.ReadAllText(paths.UserStore));
        }
    }
}
