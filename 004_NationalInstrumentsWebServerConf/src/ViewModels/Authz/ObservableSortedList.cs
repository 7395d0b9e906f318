/*
 * Wraps a SortedList so that each change raises CollectionChanged with the key/value pair and its
 * index, after a PropertyChanged for Count. Keys stay ordered by the comparer, so positions come
 * from the list, never from the caller. Reads and enumeration go straight to the inner list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// A list of key/value pairs kept sorted by key that reports its changes. The items of
    /// <see cref="CollectionChanged"/> are the <see cref="KeyValuePair{TKey, TValue}"/> entries.
    /// </summary>
    public class ObservableSortedList<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// This is the only store; every mutation goes through the methods below so that events are
        /// raised.
        /// </summary>
        private readonly SortedList<TKey, TValue> _list;

        public ObservableSortedList(IComparer<TKey> comparer)
        {
            _list = new SortedList<TKey, TValue>(comparer);
        }

        public ObservableSortedList(IDictionary<TKey, TValue> dictionary, IComparer<TKey> comparer)
        {
            // The initial entries are copied in sorted order without raising any event. Keys that
            // are duplicates under the comparer make SortedList throw ArgumentException.
            _list = new SortedList<TKey, TValue>(dictionary, comparer);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count => _list.Count;

        /// <summary>
        /// These are the SortedList's own read-only views, so they follow later changes, and
        /// writing through them throws NotSupportedException.
        /// </summary>
        public IList<TKey> Keys => _list.Keys;

        public IList<TValue> Values => _list.Values;

        /// <summary>
        /// A missing key throws KeyNotFoundException.
        /// </summary>
        public TValue this[TKey key] => _list[key];

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws ArgumentException here, before any event is raised, so
            // listeners never see a failed add.
            _list.Add(key, value);
            // The index is read after insertion because the comparer picks the slot: with keys b
            // and d, adding c reports index 1.
            OnCollectionChanged(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value), _list.IndexOfKey(key));
        }

        public bool Remove(TKey key)
        {
            // IndexOfKey returns -1 for an absent key, so Remove returns false and raises nothing.
            var index = _list.IndexOfKey(key);
            if (index < 0)
            {
                return false;
            }

            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // The pair is captured before removal, because the Remove event needs the removed item
            // and its old index.
            var item = new KeyValuePair<TKey, TValue>(_list.Keys[index], _list.Values[index]);
            _list.RemoveAt(index);
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        public void Clear()
        {
            // Clear raises Reset with no items, not one Remove per entry, so listeners must
            // re-read the whole list.
            _list.Clear();
            OnPropertyChanged(nameof(Count));
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool ContainsKey(TKey key) => _list.ContainsKey(key);

        public int IndexOfKey(TKey key) => _list.IndexOfKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _list.TryGetValue(key, out value);

        /// <summary>
        /// This is the SortedList enumerator, so changing the list while enumerating throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnCollectionChanged(NotifyCollectionChangedAction action, KeyValuePair<TKey, TValue> item, int index)
        {
            // Count is announced first, then the collection change.
            OnPropertyChanged(nameof(Count));
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, item, index));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
