using System;
using System.Net;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Interop
{
    /// <summary>
    /// The UI item of the Network Settings page: the host's item, plus requests to the target's own web service.
    /// </summary>
    public class NetworkItem : UIItem
    {
        private readonly ImxWpfNetworkItem _networkItem;

        public NetworkItem(object itemUI, Guid viewId) : base(itemUI, viewId)
        {
            _networkItem = itemUI as ImxWpfNetworkItem;
        }

        public int GetNetworkAdapterCount()
        {
            return _networkItem.GetNetworkAdapterCount();
        }

        /// <summary>
        /// Gets the property bag of a network adapter of the item.
        /// </summary>
        public PropertyBag GetNetworkPropertyBag(int adapterIndex)
        {
            return new PropertyBag(_networkItem.GetNetworkPropertyBag(adapterIndex));
        }

        /// <summary>
        /// Creates a request for a path of the web service on the last working target host.
        /// </summary>
        public WebRequest CreateWebRequest(string relativePath)
        {
            return WebRequest.Create(string.Format("http://{0}/{1}", GetLastWorkingTargetHost(), relativePath));
        }
    }
}
