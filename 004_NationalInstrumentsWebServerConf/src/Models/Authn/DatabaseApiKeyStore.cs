/*
 * Stores API keys in the server database through a context that is opened lazily from the factory
 * and kept until Load or Dispose releases it. Adds and deletes only stage changes in that context,
 * and CommitAsync saves them. Lookups normally query the database, but once the context holds
 * pending changes they read its in-memory view so uncommitted edits are visible. Every database
 * access goes through ObtainDatabase, which refuses to run when the factory is read-only.
 */
using Microsoft.EntityFrameworkCore;
using NationalInstruments.Web.ServerConfiguration.Models.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Resources = NationalInstruments.Web.ServerConfiguration.Properties.Resources;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    internal class DatabaseApiKeyStore : IApiKeyStore, IDisposable
    {
        /// <summary>
        /// Cached context. It is null until the first access and again after Load, and all members
        /// share it, so staged changes persist across calls until they are committed or discarded.
        /// </summary>
        private IServerDatabase _database;
        private readonly IServerDatabaseFactory _factory;

        public DatabaseApiKeyStore(IServerDatabaseFactory factory)
        {
            _factory = factory;
        }

        public bool IsReadOnly => _factory.IsReadOnly;

        public void AddApiKey(string key, string user, string displayName, bool isDevice, IEnumerable<string> roles)
        {
            // Only stages the entity in the context, and nothing is written until CommitAsync.
            // Roles are joined with single spaces, so ["admin", "viewer"] is stored as "admin
            // viewer", while a null list stays null.
            ObtainDatabase().AddApiKey(new ApiKey
            {
                Key = key,
                User = user,
                DisplayName = displayName,
                IsDevice = isDevice,
                Roles = roles == null ? null : string.Join(" ", roles)
            });
        }

        public async Task<string> CheckApiKeyAsync(string key)
        {
            var db = ObtainDatabase();
            // A direct query would miss staged adds and deletes, so when changes are pending all
            // rows are loaded into the context and filtered from its local view. Key is the
            // primary key, so there is at most one match, and null means the key is unknown.
            if (db.HasUnsavedChanges)
            {
                var apiKeys = await _database.GetCurrentApiKeysAsync();
                return apiKeys.Where(k => k.Key == key).Select(k => k.User).SingleOrDefault();
            }

            return await db.ApiKeys.Where(k => k.Key == key).Select(k => k.User).SingleOrDefaultAsync();
        }

        public async Task<bool> CheckApiKeyAsync(string key, string user)
        {
            var db = ObtainDatabase();
            if (db.HasUnsavedChanges)
            {
                var apiKeys = await _database.GetCurrentApiKeysAsync();
                return apiKeys.Any(k => k.Key == key && k.User == user);
            }

            return await db.ApiKeys.AnyAsync(k => k.Key == key && k.User == user);
        }

        public async Task<int> CheckApiKeysAsync(string user)
        {
            var db = ObtainDatabase();
            if (db.HasUnsavedChanges)
            {
                var apiKeys = await _database.GetCurrentApiKeysAsync();
                return apiKeys.Count(k => k.User == user);
            }

            return await db.ApiKeys.CountAsync(k => k.User == user);
        }

        public Task CommitAsync()
        {
            // If no context was ever opened, nothing has been staged and there is nothing to save.
            return _database == null ? Task.CompletedTask : _database.SaveChangesAsync();
        }

        public Task CommitDefaultsAsync()
        {
            return Task.CompletedTask;
        }

        public Task<bool> DeleteApiKeyAsync(string key)
        {
            // ObtainDatabase throws synchronously on a read-only store. The catch turns that into
            // a faulted task, so callers see the error only when they await.
            try
            {
                return ObtainDatabase().RemoveApiKeyAsync(key);
            }
            catch (InvalidOperationException ex)
            {
                return Task.FromException<bool>(ex);
            }
        }

        public async Task<int> DeleteApiKeysAsync(string user)
        {
            // Loads the matching rows from the database and stages their removal. The returned
            // count is the number of rows staged.
            var keysToDelete = await ObtainDatabase().ApiKeys.Where(k => k.User == user).ToListAsync();
            if (keysToDelete.Count > 0)
            {
                _database.RemoveApiKeys(keysToDelete);
            }
            return keysToDelete.Count;
        }

        public IEnumerable<ILoadError> Load()
        {
            if (_factory.IsReadOnly)
            {
                return new[]
                {
                    new HtParseException(
                        Resources.UnableToLoadUsersWhenReadOnlyWarning,
                        null,
                        Resources.UnableToLoadUsersWhenReadOnlyDetails)
                };
            }

            // Dropping the context discards any uncommitted changes, so the next access opens a
            // fresh context that sees only saved data.
            _database?.Dispose();
            _database = null;

            return Enumerable.Empty<ILoadError>();
        }

        public void Dispose()
        {
            _database?.Dispose();
        }

        private IServerDatabase ObtainDatabase()
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException("Cannot access API keys for a read-only configuration");
            }
            return _database ?? (_database = _factory.OpenDatabase());
        }
    }
}
