using AsyncCommand;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Services;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// A view model for errors that occur while the application is loading.
    /// </summary>
    /// <seealso cref="ViewModel" />
    /// <seealso cref="IApplicationLoadErrorViewModel" />
    public sealed class ApplicationLoadErrorViewModel : ViewModel, IApplicationLoadErrorViewModel
    {
        private string _busyText;
        private bool? _dialogResult;
        private readonly IServerConfiguration _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationLoadErrorViewModel" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="ex">The main exception.</param>
        public ApplicationLoadErrorViewModel(IServerConfiguration configuration, Exception ex)
        {
            _configuration = configuration;
            // ex may be null; then there is no report and HasReport is false.
            ReportText = ex?.ToString();
            RepairConfigurationAsyncCommand = new AsyncRelayCommand(RepairConfigurationAsync);
            ViewErrorDetailsCommand = new RelayCommand<AggregateException>(ViewErrorDetails);
        }

        /// <summary>
        /// Gets or sets a value indicating what the view model is currently doing, if busy. If not busy, this is <see langword="null" />.
        /// </summary>
        public string BusyText
        {
            get
            {
                return _busyText;
            }

            private set
            {
                if (_busyText != value)
                {
                    _busyText = value;
                    OnPropertyChanged(nameof(BusyText));
                }
            }
        }

        /// <summary>
        /// Gets the value to return from the <see cref="IDialogService" /> when the error view model closes.
        /// <para />
        /// This is <see langword="true" /> we attempt to repair the configuration and succeed, otherwise it is <see langword="false" />.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return _dialogResult;
            }

            private set
            {
                if (_dialogResult != value)
                {
                    _dialogResult = value;
                    OnPropertyChanged(nameof(DialogResult));
                }
            }
        }

        /// <inheritdoc />
        public bool HasReport => ReportText != null;

        /// <inheritdoc />
        public string ReportText { get; }

        /// <inheritdoc />
        public IAsyncCommand RepairConfigurationAsyncCommand { get; }

        /// <inheritdoc />
        public ICommand ViewErrorDetailsCommand { get; }

        /// <summary>
        /// The steps run in order: stop the service, reset files to defaults, then reset the
        /// firewall rule. Failures in stopping or in the firewall step are ignored. A failure in
        /// the defaults step propagates and leaves DialogResult unset.
        /// </summary>
        private async Task RepairConfigurationAsync()
        {
            using (var globalConfig = new GlobalServerConfiguration())
            {
                // Shutting down the server is required so that we can uninstall/reinstall the content successfully.
                try
                {
                    // If the service name cannot be read, the stop step is skipped before the busy
                    // text changes.
                    var service = new WindowsService(globalConfig.ReadWindowsServiceName(), null);
                    BusyText = Resources.BusyStoppingServer;
                    // Resuming on the captured context keeps BusyText and DialogResult changes on
                    // the UI thread where WPF bindings read them.
                    await service.StopAsync(CancellationToken.None).ConfigureAwait(true);
                }
                catch (Exception)
                {
                }

                BusyText = Resources.BusyRepairing;

                // Repair all the defaults. Use safe mode, because we don't know the state of all of the configuration.
                var manager = new DefaultsManager(_configuration);
                manager.DeleteNonDefaults();
                await manager.CreateFromDefaultsAsync(false).ConfigureAwait(true);

                // If we couldn't load the firewall rule, set it to defaults now.
                try
                {
                    var firewall = new Models.Remote.WindowsFirewall();
                    var rule = firewall.GetRule(globalConfig.ReadFirewallRuleName());
                    BusyText = Resources.BusyWritingConfiguration;
                    await rule.CommitDefaultsAsync().ConfigureAwait(true);
                }
                catch (Exception)
                {
                }

                // Close this window, indicating this was successful.
                Dispatcher.CurrentDispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        DialogResult = true;
                    }),
                    DispatcherPriority.Input);
            }
        }

        private void ViewErrorDetails(AggregateException ex)
        {
            // The details are shown through the main window's messenger rather than by this view
            // model.
            MainViewModelMessages.ShowConfigurationErrors.Send(new AggregateExceptionErrorsViewModel(ex));
        }
    }
}
