/*
 * Entity Framework Core context over a SQLite file that implements the server database interface
 * used by the API key store. It tracks staged API key adds and removals until SaveChangesAsync
 * writes them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    internal class ServerDataContext : DbContext, IServerDatabase
    {
        private readonly string _databasePath;

        [Obsolete("Only needed for serialization and materialization")]
        public ServerDataContext()
        { }

        public ServerDataContext(string pathToDatabase)
        {
            _databasePath = pathToDatabase;
        }

        public DbSet<ApiKey> ApiKeys { get; set; }

        IQueryable<ApiKey> IServerDatabase.ApiKeys => ApiKeys;

        public bool HasUnsavedChanges => ChangeTracker.HasChanges();

        public void AddApiKey(ApiKey keyEntity)
        {
            ApiKeys.Add(keyEntity);
        }

        public async Task<IEnumerable<ApiKey>> GetCurrentApiKeysAsync()
        {
            await ApiKeys.LoadAsync();
            // Local holds every tracked key that is not marked deleted. After all rows are loaded,
            // it combines saved data with staged changes.
            return ApiKeys.Local;
        }

        public async Task<bool> RemoveApiKeyAsync(string key)
        {
            // Tracked entries are checked first, so a key that was added but not yet saved can be
            // removed without querying the database.
            var match = ChangeTracker.Entries<ApiKey>().FirstOrDefault(e => e.Entity.Key == key);
            if (match == null)
            {
                var keyEntity = await ApiKeys.FirstOrDefaultAsync(k => k.Key == key);
                if (keyEntity == null)
                {
                    // False means the key exists neither in the context nor in the database.
                    return false;
                }
                ApiKeys.Remove(keyEntity);
            }
            else
            {
                ApiKeys.Remove(match.Entity);
            }
            return true;
        }

        public void RemoveApiKeys(IEnumerable<ApiKey> keys)
        {
            ApiKeys.RemoveRange(keys);
        }

        public Task SaveChangesAsync()
        {
            // Exposes the base save as a plain Task, dropping the count of rows written.
            return base.SaveChangesAsync();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Data Source={_databasePath}").ReplaceService<IMigrationsAssembly, LoadableMigrationsAssembly>();
        }
    }
}
