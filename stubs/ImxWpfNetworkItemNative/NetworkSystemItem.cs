// Stand-in for the native library behind ImxWpfNetworkItem: a system item that also holds its
// network adapters, each an item of values by tag id, handed out as GCHandle pointers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Internal.MAX.Interop;

namespace ImxWpfNetworkItemNative
{
    public class NetworkSystemItem : SystemItemStore, ImxWpfNetworkItem
    {
        public List<Dictionary<int, object>> Adapters { get; } = new List<Dictionary<int, object>>();

        public int GetNetworkAdapterCount()
        {
            return Adapters.Count;
        }

        public IntPtr GetNetworkPropertyBag(int adapterIndex)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(Adapters[adapterIndex]));
        }

        public IntPtr CreateNetworkBagForSave()
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(new Dictionary<int, object>()));
        }

        /// <summary>
        /// Stores a list property: its count under countId, entry i under firstId + i.
        /// </summary>
        public static void SetList(IDictionary<int, object> adapter, int firstId, int countId, params object[] entries)
        {
            adapter[countId] = (uint)entries.Length;
            for (int i = 0; i < entries.Length; i++)
                adapter[firstId + i] = entries[i];
        }
    }
}
