/*
 * Builds the list once, at construction, from the bag: the current SSID first, then the available
 * entries, then the saved ones. Empty SSIDs and SSIDs already listed are skipped. Later bag
 * changes show up only in a newly built list; ConnectedNetworkAdapterMode is the exception, since
 * it reads the bag on each access.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Config.Constants;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// The wireless networks of an adapter's bag: the connected one, then the available and the saved
    /// ones, one entry per SSID.
    /// </summary>
    internal class WlanNetworkList
    {
        private readonly PropertyBag _bag;

        public WlanNetworkList(PropertyBag bag)
        {
            _bag = bag;
            Networks = new List<WlanNetwork>();

            string ssid = (string)bag.GetPropertyOrDefault(NetworkAttribute.WlanCurrentSsid, null);
            if (!string.IsNullOrEmpty(ssid))
            {
                ConnectedNetwork = new WlanNetwork { SSID = ssid, Source = NetworkIDSource.Connected };
                Networks.Add(ConnectedNetwork);
            }

            AddList(NetworkAttribute.WlanAvailableSsid0, NetworkAttribute.WlanAvailableCount, NetworkIDSource.Available);
            AddList(NetworkAttribute.WlanSavedNetworksSsid0, NetworkAttribute.WlanSavedNetworksCount, NetworkIDSource.Saved);
        }

        /// <summary>
        /// The tags that hold the list, for the given entry counts.
        /// </summary>
        public static IEnumerable<AttributeTag> EntryTags(uint availableCount, uint savedCount)
        {
            // Entry tags use consecutive ids starting from each list's first tag: counts of 2 and
            // 1 yield WlanAvailableSsid0.Id and Id + 1, then WlanSavedNetworksSsid0.Id.
            for (int i = 0; i < availableCount; i++)
                yield return new AttributeTag(NetworkAttribute.WlanAvailableSsid0.Id + i, PropertyType.String);
            for (int i = 0; i < savedCount; i++)
                yield return new AttributeTag(NetworkAttribute.WlanSavedNetworksSsid0.Id + i, PropertyType.String);
        }

        public WlanNetwork ConnectedNetwork { get; private set; }

        public AdapterMode ConnectedNetworkAdapterMode
        {
            get { return (AdapterMode)(uint)_bag.GetPropertyOrDefault(NetworkAttribute.AdapterMode, 0u); }
        }

        public List<WlanNetwork> Networks { get; private set; }

        public WlanNetwork Find(string ssid)
        {
            // An exact, case-sensitive match; returns null when no network has that SSID.
            return Networks.FirstOrDefault(n => n.SSID == ssid);
        }

        private void AddList(AttributeTag first, AttributeTag count, NetworkIDSource source)
        {
            uint entries = (uint)_bag.GetPropertyOrDefault(count, 0u);
            // Uses the same id scheme as EntryTags. Missing entries read as null and are skipped,
            // as are SSIDs already listed, so a network that is both connected and saved appears
            // once, with the Connected source.
            for (int i = 0; i < entries; i++)
            {
                string ssid = (string)_bag.GetPropertyOrDefault(new AttributeTag(first.Id + i, PropertyType.String), null);
                if (!string.IsNullOrEmpty(ssid) && Find(ssid) == null)
                {
                    Networks.Add(new WlanNetwork { SSID = ssid, Source = source });
                }
            }
        }
    }
}
