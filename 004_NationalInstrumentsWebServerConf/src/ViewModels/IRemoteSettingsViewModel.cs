using System.ComponentModel;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Remote access: remote and public connections, cross-origin requests and the preferred server host.
    /// </summary>
    public interface IRemoteSettingsViewModel : IConfigurationSummaryItem, INotifyPropertyChanged, INotifyDataErrorInfo
    {
        bool AreRemoteConnectionsAllowed { get; set; }

        bool ArePublicConnectionsAllowed { get; set; }

        CorsMode CorsMode { get; set; }

        GrowableObservableCollection TrustedOrigins { get; }

        string CurrentServerHost { get; set; }

        ICommand UseDefaultCustomServerHostCommand { get; }
    }
}
