/*
 * HTTPS settings contract: mode, ports and their conflict flags, certificate selection and
 * installation, self-signed names and recommended server hosts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AsyncCommand;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// The HTTPS settings: mode, ports, certificate and the server's recommended host names.
    /// </summary>
    public interface ITlsSettingsViewModel : IConfigurationSummaryItem, INotifyPropertyChanged
    {
        /// <summary>
        /// RemoteSettingsViewModel listens for PropertyChanged on this property alone to refresh
        /// its remote summary.
        /// </summary>
        TlsMode Mode { get; set; }

        int HttpPort { get; set; }

        int HttpsPort { get; set; }

        bool IsHttpPortConflicted { get; }

        bool IsHttpsPortConflicted { get; }

        bool HasCertSelected { get; }

        string InstallingCertPath { get; set; }

        bool ShouldIncludePreferredHost { get; set; }

        GrowableObservableCollection SelfSignedNames { get; }

        IReadOnlyList<string> RecommendedServerHosts { get; }

        ICommand ResetHttpPortCommand { get; }

        ICommand ResetHttpsPortCommand { get; }

        ICommand ResetSelfSignedNamesCommand { get; }

        IAsyncCommand GenerateSelfSignedCertAsyncCommand { get; }

        IAsyncCommand InstallExistingAsyncCommand { get; }

        UriBuilder BuildServerUri();

        /// <summary>
        /// RemoteSettingsViewModel calls this when public connections are turned on, since public
        /// networks are only offered over HTTPS.
        /// </summary>
        void EnableHttps();

        IReadOnlyList<string> PreviewRecommendedServerHosts(TlsMode mode, bool restrictDefaultName);

        Task<bool> PromptForCertificateRemovalAsync();
    }
}
