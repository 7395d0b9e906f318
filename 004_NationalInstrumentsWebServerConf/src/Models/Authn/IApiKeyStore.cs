using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    /// <summary>
    /// The access keys and the user each belongs to. Checks see changes not yet committed.
    /// </summary>
    public interface IApiKeyStore : IStore, IDisposable
    {
        void AddApiKey(string key, string user, string displayName, bool isDevice, IEnumerable<string> roles);

        Task<string> CheckApiKeyAsync(string key);

        Task<bool> CheckApiKeyAsync(string key, string user);

        Task<int> CheckApiKeysAsync(string user);

        Task<bool> DeleteApiKeyAsync(string key);

        Task<int> DeleteApiKeysAsync(string user);
    }
}
