/*
 * Presents several settings stores as one by sending each key to the store that holds it. Load
 * clears three key-to-store maps and loads each wrapped store in order. It then records which
 * store owns every boolean, string and list key, and throws if a key of one kind is reported
 * twice. Get and Set calls look up the owning store in these maps, so nothing is found until Load
 * has run. Commits fan out to all wrapped stores at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    internal class AggregateSettingsStore : IServerSettingsStore
    {
        /// <summary>
        /// Fixed snapshot of the wrapped stores, in the order Load visits them.
        /// </summary>
        private readonly IServerSettingsStore[] _stores;
        /// <summary>
        /// Key-to-owner maps, filled by Load; GetList moves a key from _bools or _strings into
        /// _lists.
        /// </summary>
        private readonly Dictionary<string, IServerSettingsStore> _bools;
        private readonly Dictionary<string, IServerSettingsStore> _strings;
        private readonly Dictionary<string, IServerSettingsStore> _lists;


        public AggregateSettingsStore(IEnumerable<IServerSettingsStore> stores)
        {
            // ToArray evaluates the sequence once. AppModel passes a lazy Select that builds new
            // ConfFile objects on every enumeration, so without it Load and Commit would act on
            // different store instances.
            _stores = stores.ToArray();
            _bools = new Dictionary<string, IServerSettingsStore>();
            _strings = new Dictionary<string, IServerSettingsStore>();
            _lists = new Dictionary<string, IServerSettingsStore>();

            // One read-only store makes the whole aggregate read-only, so SetBoolean and SetString
            // throw for every key, even keys owned by writable stores.
            IsReadOnly = _stores.Any(s => s.IsReadOnly);
        }

        /// <summary>
        /// Empty before the first Load; after a GetList call a converted key leaves this set and
        /// appears in ListKeys.
        /// </summary>
        public IEnumerable<string> BooleanKeys => _bools.Keys;

        public IEnumerable<string> StringKeys => _strings.Keys;

        public IEnumerable<string> ListKeys => _lists.Keys;

        /// <summary>
        /// An unknown key yields null instead of throwing, unlike SetBoolean.
        /// </summary>
        public bool? GetBoolean(string key)
        {
            if (!_bools.TryGetValue(key, out IServerSettingsStore store))
                return null;
            return store.GetBoolean(key);
        }

        public string GetString(string key)
        {
            if (!_strings.TryGetValue(key, out IServerSettingsStore store))
                return null;
            return store.GetString(key);
        }

        /// <summary>
        /// Asking for a string or boolean key as a list reclassifies it for good: the key is
        /// removed from its map and recorded as a list with the same owner. Afterwards GetString
        /// returns null and SetString throws KeyNotFoundException for that key.
        /// </summary>
        public IList<StringBuilder> GetList(string key)
        {
            IServerSettingsStore store;
            // Simply return the already parsed list if it's available
            if (_lists.TryGetValue(key, out store))
                return store.GetList(key);

            // Delete the string or boolean variable
            IList<StringBuilder> list;
            if (_strings.TryGetValue(key, out store))
            {
                list = store.GetList(key);
                _strings.Remove(key);
            }
            else if (_bools.TryGetValue(key, out store))
            {
                list = store.GetList(key);
                _bools.Remove(key);
            }
            else
                return null;
            _lists[key] = store;
            return list;
        }

        public void SetBoolean(string key, bool value)
        {
            // The read-only check runs before the key check, so a read-only aggregate reports
            // InvalidOperationException even for unknown keys.
            if (IsReadOnly)
                throw new InvalidOperationException(Properties.Resources.ModifyingReadOnlyConfigurationException);
            if (!_bools.ContainsKey(key))
                throw new KeyNotFoundException(string.Format(Properties.Resources.InternalErrorException_Message,
                    $"no boolean variable \"{key}\" exists"));
            _bools[key].SetBoolean(key, value);
        }

        public void SetString(string key, string value)
        {
            if (IsReadOnly)
                throw new InvalidOperationException(Properties.Resources.ModifyingReadOnlyConfigurationException);
            if (!_strings.ContainsKey(key))
                throw new KeyNotFoundException(string.Format(Properties.Resources.InternalErrorException_Message,
                    $"no string variable \"{key}\" exists"));
            _strings[key].SetString(key, value);
        }

        public bool IsReadOnly { get; }

        public IEnumerable<ILoadError> Load()
        {
            // Clearing first drops keys that have disappeared from the files since the last Load.
            _bools.Clear();
            _strings.Clear();
            _lists.Clear();

            IEnumerable<ILoadError> errors = Enumerable.Empty<ILoadError>();
            foreach (var store in _stores)
            {
                // Each store's Load is called right here; only joining the error sequences is
                // deferred.
                errors = errors.Concat(store.Load());
                // Dictionary.Add throws ArgumentException on a repeated key, which is rewrapped
                // below. Maps filled before the throw stay partly populated.
                try
                {
                    foreach (var key in store.BooleanKeys)
                        _bools.Add(key, store);
                    foreach (var key in store.StringKeys)
                        _strings.Add(key, store);
                    foreach (var key in store.ListKeys)
                        _lists.Add(key, store);
                }
                catch (ArgumentException ex)
                {
                    throw new InvalidOperationException(string.Format(Properties.Resources.InternalErrorException_Message,
                        "Multiple stores contain the same key"), ex);
                }
            }
            return errors;
        }

        public Task CommitAsync()
        {
            // All commits start together; the returned task faults if any of them fails.
            return Task.WhenAll(_stores.Select(s => s.CommitAsync()));
        }

        public Task CommitDefaultsAsync()
        {
            return Task.WhenAll(_stores.Select(s => s.CommitDefaultsAsync()));
        }
    }
}
