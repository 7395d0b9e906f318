using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The configuration summary: the authentication, HTTPS, remote and server control areas as rows; each row is
    /// the area's view model itself, so the rows follow its changes.
    /// </summary>
    internal sealed class ConfigurationSummaryViewModel : IConfigurationSummaryViewModel
    {
        public ConfigurationSummaryViewModel(IMainWindowViewModel main)
        {
            Rows = new IConfigurationSummaryItem[] { main.AuthenticationSettings, main.TlsSettings, main.RemoteSettings, main.ServerControl };
        }

        public IReadOnlyList<IConfigurationSummaryItem> Rows { get; }
    }
}
