using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// A list of strings edited in a list view. It always ends with a blank row to type into;
    /// typing into that row adds the next blank row. Blank rows are not values.
    /// </summary>
    public class GrowableObservableCollection : ObservableCollection<GrowableObservableCollection.Entry>
    {
        public GrowableObservableCollection()
        {
            base.InsertItem(0, new Entry(this, null));
        }

        public GrowableObservableCollection(IEnumerable<string> values)
            : this()
        {
            foreach (var value in values)
            {
                Add(value);
            }
        }

        /// <summary>
        /// Gets the number of non-blank values.
        /// </summary>
        public int ValueCount => Values().Count();

        /// <summary>
        /// Adds a value before the trailing blank row.
        /// </summary>
        public void Add(string value)
        {
            InsertItem(Count - 1, new Entry(this, value));
        }

        /// <summary>
        /// Gets the non-blank values, trimmed.
        /// </summary>
        public IEnumerable<string> Values()
        {
            return this.Select(e => e.Value?.Trim()).Where(v => !string.IsNullOrEmpty(v));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            base.InsertItem(0, new Entry(this, null));
        }

        private void OnEntryChanged(Entry entry)
        {
            if (Count > 0 && ReferenceEquals(this[Count - 1], entry) && !string.IsNullOrWhiteSpace(entry.Value))
            {
                base.InsertItem(Count, new Entry(this, null));
            }
        }

        /// <summary>
        /// One row of the list.
        /// </summary>
        public sealed class Entry : ViewModel
        {
            private readonly GrowableObservableCollection _owner;
            private string _value;

            internal Entry(GrowableObservableCollection owner, string value)
            {
                _owner = owner;
                _value = value;
            }

            public string Value
            {
                get { return _value; }
                set
                {
                    if (_value != value)
                    {
                        _value = value;
                        OnPropertyChanged();
                        _owner.OnEntryChanged(this);
                    }
                }
            }
        }
    }
}
