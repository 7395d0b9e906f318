using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// A sorted observable list whose items are their own keys.
    /// </summary>
    public class ObservableSortedList<T> : ObservableSortedList<T, T>
    {
        public ObservableSortedList(IComparer<T> comparer)
            : base(comparer)
        {
        }

        public void Add(T item)
        {
            Add(item, item);
        }
    }
}
