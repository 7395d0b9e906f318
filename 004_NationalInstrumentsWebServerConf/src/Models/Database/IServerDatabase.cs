using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    /// <summary>
    /// An open access-key database. ApiKeys is queried with Entity Framework's async LINQ.
    /// </summary>
    public interface IServerDatabase : IDisposable
    {
        IQueryable<ApiKey> ApiKeys { get; }

        bool HasUnsavedChanges { get; }

        void AddApiKey(ApiKey keyEntity);

        Task<IEnumerable<ApiKey>> GetCurrentApiKeysAsync();

        Task<bool> RemoveApiKeyAsync(string key);

        void RemoveApiKeys(IEnumerable<ApiKey> keys);

        Task SaveChangesAsync();
    }
}
