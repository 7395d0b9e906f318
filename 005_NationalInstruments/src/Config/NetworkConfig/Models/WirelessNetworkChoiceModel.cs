/*
 * Refreshes an adapter's wireless networks in two background passes: first the current SSID and
 * the available and saved counts, then the SSID entries those counts call for. Choices always
 * reads the owner's current list, so it reflects ReadWlanNetworks even before PropertyChanged is
 * raised.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Config.Constants;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// The wireless networks an adapter can join, as the network combo box lists them.
    /// </summary>
    public class WirelessNetworkChoiceModel : IGetChoicesAsync, INotifyPropertyChanged
    {
        private readonly NetworkAdapterSource _owner;

        public WirelessNetworkChoiceModel(NetworkAdapterSource owner)
        {
            _owner = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IList<WlanNetwork> Choices
        {
            get { return _owner.WlanNetworks.Networks; }
        }

        public void BeginChoiceUpdate()
        {
            var item = _owner.Item;
            var bag = _owner.Bag;
            var counts = new[] { NetworkAttribute.WlanCurrentSsid, NetworkAttribute.WlanAvailableCount, NetworkAttribute.WlanSavedNetworksCount };
            item.PopulateOrRefreshPropertiesOnBackground(bag, counts, success =>
            {
                // The entry tags can be built only once the counts are known, hence the nested
                // request; counts of 3 and 2 give five tags.
                var entries = WlanNetworkList.EntryTags(
                    (uint)bag.GetPropertyOrDefault(NetworkAttribute.WlanAvailableCount, 0u),
                    (uint)bag.GetPropertyOrDefault(NetworkAttribute.WlanSavedNetworksCount, 0u)).ToArray();
                item.PopulateOrRefreshPropertiesOnBackground(bag, entries, done =>
                {
                    _owner.ReadWlanNetworks();
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Choices"));
                    // Connection status exists only for wireless adapters, hence the null check.
                    _owner.ConnectionStatus?.UpdateConnectedSsid();
                });
            });
        }
    }
}
