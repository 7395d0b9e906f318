using System.ComponentModel;
using AsyncCommand;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The web server's service: enabled, status, start, stop and restart.
    /// </summary>
    public interface IServerControlViewModel : IConfigurationSummaryItem, INotifyPropertyChanged
    {
        bool IsServerEnabled { get; set; }

        bool IsServerRunning { get; }

        string StatusText { get; }

        IAsyncCommand StartServerCommand { get; }

        IAsyncCommand StopServerCommand { get; }

        IAsyncCommand RestartServerCommand { get; }
    }
}
