using System;
using System.Collections.Generic;
using System.Text;

namespace NationalInstruments.Web.ServerConfiguration.Models.Remote
{
    /// <summary>
    /// Remote access settings: listening address, CORS and the server's host name.
    /// </summary>
    public interface IRemoteSettingsStore
    {
        event EventHandler AreRemoteConnectionsAllowedChanged;

        event EventHandler CustomServerHostChanged;

        bool AreRemoteConnectionsAllowed { get; set; }

        string CustomServerHost { get; set; }

        bool IsCorsEnabled { get; set; }

        IList<StringBuilder> TrustedOrigins { get; }
    }
}
