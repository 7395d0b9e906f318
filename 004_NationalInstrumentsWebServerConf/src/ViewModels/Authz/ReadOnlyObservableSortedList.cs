/*
 * Hides the mutating methods of an ObservableSortedList while re-raising its events with this
 * wrapper as sender. Every read member forwards to the wrapped list, so the view always shows its
 * current contents.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// A read-only view of an <see cref="ObservableSortedList{TKey, TValue}"/> that passes on
    /// its changes.
    /// </summary>
    public class ReadOnlyObservableSortedList<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// This holds a reference to the live list, not a copy, so its owner can keep editing it.
        /// </summary>
        private readonly ObservableSortedList<TKey, TValue> _list;

        public ReadOnlyObservableSortedList(ObservableSortedList<TKey, TValue> list)
        {
            _list = list;
            // The event args are passed through unchanged, with only the sender swapped. The
            // wrapped list holds these lambdas, so it keeps the wrapper reachable for as long as
            // it lives.
            _list.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, e);
            _list.PropertyChanged += (s, e) => PropertyChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count => _list.Count;

        /// <summary>
        /// These are the wrapped list's read-only views, so they reflect later changes.
        /// </summary>
        public IList<TKey> Keys => _list.Keys;

        public IList<TValue> Values => _list.Values;

        public TValue this[TKey key] => _list[key];

        public bool ContainsKey(TKey key) => _list.ContainsKey(key);

        public int IndexOfKey(TKey key) => _list.IndexOfKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _list.TryGetValue(key, out value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
