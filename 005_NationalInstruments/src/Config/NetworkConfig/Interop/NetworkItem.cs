using System;
using System.Net;
using NationalInstruments.Internal.MAX.Interop;

namespace NationalInstruments.Config.NetworkConfig.Interop
{
    /// <summary>
    /// The UI item of the Network Settings page: the host's item, plus requests to the target's own web service.
    /// </summary>
    public class NetworkItem : UIItem
    {
        public NetworkItem(object itemUI, Guid viewId) : base(itemUI, viewId)
        {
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
