/*
 * Typed access to server variables: each key set tells which getter fits a key, and only booleans
 * and strings have setters.
 */
using System.Collections.Generic;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// The server's variables, by kind: booleans, strings and lists.
    /// </summary>
    public interface IServerSettingsStore : IStore
    {
        IEnumerable<string> BooleanKeys { get; }

        IEnumerable<string> StringKeys { get; }

        IEnumerable<string> ListKeys { get; }

        /// <summary>
        /// The nullable result can report a key with no value apart from false.
        /// </summary>
        bool? GetBoolean(string key);

        string GetString(string key);

        IList<StringBuilder> GetList(string key);

        void SetBoolean(string key, bool value);

        void SetString(string key, string value);
    }
}
