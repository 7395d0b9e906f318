namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// A read-only view of an <see cref="ObservableSortedList{T}"/>, indexed by position.
    /// </summary>
    public class ReadOnlyObservableSortedList<T> : ReadOnlyObservableSortedList<T, T>
    {
        public ReadOnlyObservableSortedList(ObservableSortedList<T> list)
            : base(list)
        {
        }

        public T this[int index] => Values[index];

        public bool Contains(T item) => ContainsKey(item);

        public int IndexOf(T item) => IndexOfKey(item);
    }
}
