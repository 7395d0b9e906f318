/*
 * Presents the web server's system service: its enabled flag, its running status and start, stop
 * and restart commands. Each command runs ControlAsync inside a busy session, then refreshes the
 * service state. Status changes, whether from the service's event or after a command, raise
 * PropertyChanged for every status-derived property through OnStatusChanged. The enabled flag is
 * copied into the shared summary store at construction and on each change, and changes are
 * reported as system settings needing no restart.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AsyncCommand;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Services;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The web server's service: whether it is enabled, its status, and start, stop and restart.
    /// </summary>
    internal sealed class ServerControlViewModel : ViewModel, IServerControlViewModel
    {
        private readonly ISystemService _service;
        private readonly IConfigurationSummaryStore _summary;
        private readonly IApplicationNotifier _notifier;

        public ServerControlViewModel(ISystemService service, IConfigurationSummaryStore summary, IApplicationNotifier notifier)
        {
            _service = service;
            _summary = summary;
            _notifier = notifier;
            _summary.IsServerEnabled = _service.IsEnabled;
            // The service's own status event goes through the same path as the refresh after a
            // command.
            _service.StatusChanged += (s, e) => OnStatusChanged();

            // Start needs an enabled, stopped server; stop needs a running one; restart needs only
            // an enabled server, so it also runs while the server is stopped.
            StartServerCommand = new AsyncRelayCommand(() => ControlAsync(ServiceControlModes.StartServer, BusyAction.StartingServer), () => IsServerEnabled && !IsServerRunning);
            StopServerCommand = new AsyncRelayCommand(() => ControlAsync(ServiceControlModes.StopServer, BusyAction.StoppingServer), () => IsServerRunning);
            RestartServerCommand = new AsyncRelayCommand(() => ControlAsync(ServiceControlModes.StopOrTerminateThenStart, BusyAction.RestartingServer), () => IsServerEnabled);
        }

        public string ConfigurationCategory => Resources.ServerControlCategory;

        /// <summary>
        /// Disabled takes priority over the running state.
        /// </summary>
        public string ConfigurationSummary => !IsServerEnabled ? Resources.ServerSummaryDisabled
            : IsServerRunning ? Resources.ServerSummaryRunning : Resources.ServerSummaryStopped;

        public bool IsServerEnabled
        {
            get => _service.IsEnabled;
            set
            {
                if (_service.IsEnabled != value)
                {
                    _service.IsEnabled = value;
                    _summary.IsServerEnabled = value;
                    _notifier.OnModelChanged(StoreTypes.SystemSettings, false);
                    OnPropertyChanged(nameof(IsServerEnabled));
                    OnPropertyChanged(nameof(ConfigurationSummary));
                }
            }
        }

        public bool IsServerRunning => _service.Status == ServiceStatus.Running;

        public string StatusText
        {
            get
            {
                switch (_service.Status)
                {
                    case ServiceStatus.Stopped: return Resources.ServiceStatusStopped;
                    case ServiceStatus.Starting: return Resources.ServiceStatusStarting;
                    case ServiceStatus.Running: return Resources.ServiceStatusRunning;
                    case ServiceStatus.Stopping: return Resources.ServiceStatusStopping;
                    // Any status not listed above, such as one not yet reported, shows the
                    // disabled text.
                    default: return Resources.ServiceStatusDisabled;
                }
            }
        }

        public IAsyncCommand StartServerCommand { get; }

        public IAsyncCommand StopServerCommand { get; }

        public IAsyncCommand RestartServerCommand { get; }

        private async Task ControlAsync(ServiceControlModes modes, BusyAction action)
        {
            // The busy session ends when the using block exits, even if the control call throws;
            // the exception then reaches the command after the finally block runs.
            using (_notifier.BeginBusySession(action))
            {
                try
                {
                    await _service.ControlAsync(modes, CancellationToken.None);
                }
                finally
                {
                    // Refreshing after success or failure keeps IsServerRunning, StatusText and
                    // the summary matched to the service's real state.
                    _service.RefreshState();
                    OnStatusChanged();
                }
            }
        }

        private void OnStatusChanged()
        {
            OnPropertyChanged(nameof(IsServerRunning));
            OnPropertyChanged(nameof(StatusText));
            OnPropertyChanged(nameof(ConfigurationSummary));
        }
    }
}
