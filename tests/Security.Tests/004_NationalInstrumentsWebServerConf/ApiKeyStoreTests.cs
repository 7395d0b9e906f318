/*
 * Exercises DatabaseApiKeyStore over a real SQLite file migrated by ServerDataContextFactory, and
 * reads the tables back through a separate raw connection to see what was actually written. Stores
 * show added and removed keys at once, but the file changes only on CommitAsync, and Load drops
 * whatever was not committed. A second store on the same file shows that committed data is shared,
 * and a read-only factory makes the store refuse access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Database;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class ApiKeyStoreTests
    {
        // A migrated data/data.sqlite in a fresh folder, as DefaultsManager leaves it.
        private static async Task<string> NewDatabase()
        {
            // A random folder per call keeps tests from sharing a database; the file sits in a
            // data subfolder.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "data");
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, "data.sqlite");
            await new ServerDataContextFactory(false, path).DoMigrationsAsync();
            return path;
        }

        private static DatabaseApiKeyStore Open(string path) => new DatabaseApiKeyStore(new ServerDataContextFactory(false, path));

        /// <summary>
        /// Returns the first column of every row as text, keeping database nulls as null so that
        /// assertions can tell them from empty strings.
        /// </summary>
        private static List<string> Column(string path, string sql)
        {
            using (var connection = new SqliteConnection($"Data Source={path}"))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                {
                    var values = new List<string>();
                    while (reader.Read())
                    {
                        values.Add(reader.IsDBNull(0) ? null : reader.GetValue(0).ToString());
                    }
                    return values;
                }
            }
        }

        [Fact]
        public async Task Migrations_CreateTheTable_ThenAddRoles()
        {
            var path = await NewDatabase();
            Assert.Equal(new[] { "key", "user", "displayName", "isDevice", "roles" }, Column(path, "SELECT name FROM pragma_table_info('apikey')"));
            // Ordering by rowid gives the order in which the migrations were applied.
            Assert.Equal(new[] { "AddApiKeys", "AddRoles" }, Column(path, "SELECT MigrationId FROM __EFMigrationsHistory ORDER BY rowid"));
        }

        [Fact]
        public async Task AddedKey_IsSeenBeforeCommit_AndSavedByCommit()
        {
            var path = await NewDatabase();
            using (var store = Open(path))
            {
                store.AddApiKey("k1", "bob", "laptop", false, new[] { "admins", "users" });
                Assert.Equal("bob", await store.CheckApiKeyAsync("k1"));
                Assert.True(await store.CheckApiKeyAsync("k1", "bob"));
                await store.CommitAsync();
                // An empty result from Load means no warnings, and the committed key still
                // resolves afterwards.
                Assert.Empty(store.Load());
                Assert.Equal("bob", await store.CheckApiKeyAsync("k1"));
                Assert.Equal(1, await store.CheckApiKeysAsync("bob"));
            }
            // The two roles are stored as one space-separated value.
            Assert.Equal(new[] { "admins users" }, Column(path, "SELECT roles FROM apikey"));
            using (var other = Open(path))
            {
                // A new store on the same file sees the committed key, and checking it against
                // another user gives false.
                Assert.False(await other.CheckApiKeyAsync("k1", "eve"));
                Assert.Equal(1, await other.DeleteApiKeysAsync("bob"));
                await other.CommitAsync();
                other.Load();
                Assert.Null(await other.CheckApiKeyAsync("k1"));
            }
            Assert.Empty(Column(path, "SELECT key FROM apikey"));
        }

        [Fact]
        public async Task UncommittedKeys_AreNotDeletedByUser_AndRemovedOnesAreNeverWritten()
        {
            var path = await NewDatabase();
            using (var store = Open(path))
            {
                store.AddApiKey("saved", "bob", null, true, null);
                await store.CommitAsync();
                store.AddApiKey("pending", "bob", null, false, null);
                // Deleting by user affects only the committed key, so the count is 1, and the
                // pending key is still counted for bob.
                Assert.Equal(1, await store.DeleteApiKeysAsync("bob"));
                Assert.Equal(1, await store.CheckApiKeysAsync("bob"));
                Assert.True(await store.DeleteApiKeyAsync("pending"));
                Assert.False(await store.DeleteApiKeyAsync("absent"));
                await store.CommitAsync();
                // Load discards this uncommitted key, so it is never found or written.
                store.AddApiKey("dropped", "bob", null, false, null);
                Assert.Empty(store.Load());
                Assert.Null(await store.CheckApiKeyAsync("dropped"));
            }
            // saved was deleted by user at the second commit, pending was removed before that
            // commit, and dropped never reached the file.
            Assert.Empty(Column(path, "SELECT key FROM apikey"));
        }

        [Fact]
        public async Task ReadOnlyStore_WarnsOnLoad_AndRefusesAccess()
        {
            var path = await NewDatabase();
            using (var store = new DatabaseApiKeyStore(new ServerDataContextFactory(true, path)))
            {
                // A read-only factory makes Load return exactly one warning instead of data.
                Assert.Equal(Resources.UnableToLoadUsersWhenReadOnlyWarning, store.Load().Single().Message);
                await Assert.ThrowsAsync<InvalidOperationException>(() => store.DeleteApiKeyAsync("k1"));
                Assert.Throws<InvalidOperationException>(() => store.AddApiKey("k1", "bob", null, false, null));
            }
        }
    }
}
