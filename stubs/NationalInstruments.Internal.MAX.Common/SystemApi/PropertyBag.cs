// Stand-in for the configuration-explorer host: the values of one stored item (values by tag id),
// read into the bag and written back by UIItem.ApplySystemPropertyChanges.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.Internal.SystemApi
{
    public class PropertyBag
    {
        private const int E_SYSAPI_PROP_NOT_EXIST = unchecked((int)0x80040371);

        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        private readonly HashSet<int> _changed = new HashSet<int>();

        public PropertyBag(IDictionary<int, object> item)
        {
            Item = item;
        }

        /// <summary>The bag of the item that a GCHandle pointer names, read from it; the bag takes over the handle.</summary>
        public PropertyBag(IntPtr item) : this((IDictionary<int, object>)GCHandle.FromIntPtr(item).Target)
        {
            GCHandle.FromIntPtr(item).Free();
            RefreshAll();
        }

        /// <summary>The stored item this bag was read from.</summary>
        public IDictionary<int, object> Item { get; }

        public IEnumerable<int> ChangedTags { get { return _changed; } }

        public object GetProperty(AttributeTag tag)
        {
            object value;
            if (!_values.TryGetValue(tag.Id, out value))
                throw new SysApiException(E_SYSAPI_PROP_NOT_EXIST, string.Format("Property 0x{0:X8} does not exist.", tag.Id));
            return value;
        }

        public object GetPropertyOrDefault(AttributeTag tag, object defaultValue)
        {
            object value;
            return _values.TryGetValue(tag.Id, out value) ? value : defaultValue;
        }

        public void SetProperty(AttributeTag tag, object value, bool markChanged)
        {
            _values[tag.Id] = value;
            if (markChanged)
                _changed.Add(tag.Id);
        }

        public void ClearChangedTags()
        {
            _changed.Clear();
        }

        /// <summary>Copies the item's current value of a tag id into the bag (or drops it).</summary>
        public void Refresh(int id)
        {
            object value;
            if (Item.TryGetValue(id, out value))
                _values[id] = value;
            else
                _values.Remove(id);
        }

        /// <summary>Reads every value the item holds.</summary>
        public void RefreshAll()
        {
            foreach (var id in Item.Keys)
                _values[id] = Item[id];
        }
    }
}
