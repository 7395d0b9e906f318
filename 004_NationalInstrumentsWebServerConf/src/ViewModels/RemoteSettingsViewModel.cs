/*
 * Presents remote-access settings over two backing models: the remote settings store, whose edits
 * are reported with a server restart required, and the firewall rule, whose edits are not. The
 * constructor derives the CORS mode from the store's CORS flag and origin list, copies the origins
 * into an editable collection and subscribes to it and to the TLS view model. Later edits go back
 * through WriteOrigins, ValidateHost and UpdateSummary. Blocking problems (no trusted origin, bad
 * host name) are kept as open commit-issue handles, closed once the problem is gone and disposed
 * in Dispose. UpdateSummary also fills the shared configuration summary store.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Remote access settings over the remote settings store and the server's firewall rule. Store edits need a
    /// server restart (the server reads its variables at start); firewall edits do not.
    /// </summary>
    internal sealed class RemoteSettingsViewModel : ViewModel, IRemoteSettingsViewModel, IDisposable
    {
        /// <summary>
        /// A store list holding only this entry means every origin; in that mode the editable list
        /// stays empty and the store holds just "*".
        /// </summary>
        private const string AllOrigins = "*";
        private readonly IRemoteSettingsStore _store;
        private readonly ISystemFirewallRule _firewall;
        private readonly ITlsSettingsViewModel _tls;
        private readonly IConfigurationSummaryStore _summary;
        private readonly IApplicationNotifier _notifier;
        /// <summary>
        /// Kept apart from the store because the store's list alone cannot tell the modes apart:
        /// trusted-origins mode with an empty list writes the same empty list as local-origin mode,
        /// and the origin commit issue blocks that case.
        /// </summary>
        private CorsMode _corsMode;
        /// <summary>
        /// Null while the host name is valid; HasErrors and GetErrors read it.
        /// </summary>
        private string _hostError;
        private string _configurationSummary;
        /// <summary>
        /// At most one handle each; null while there is no issue, so a later problem opens a new
        /// one.
        /// </summary>
        private ICommitIssueHandle _originIssue;
        private ICommitIssueHandle _hostIssue;

        public RemoteSettingsViewModel(IRemoteSettingsStore store, ISystemFirewallRule firewall, ITlsSettingsViewModel tls, IConfigurationSummaryStore summary, IApplicationNotifier notifier)
        {
            _store = store;
            _firewall = firewall;
            _tls = tls;
            _summary = summary;
            _notifier = notifier;

            // Store origins are converted with ToString (WriteOrigins stores them as
            // StringBuilder); a null list counts as empty.
            var origins = _store.TrustedOrigins?.Select(o => o.ToString()).ToList() ?? new System.Collections.Generic.List<string>();
            // Example: CORS enabled with the single entry "*" gives all-origins mode; "*" plus one
            // other entry gives trusted-origins mode with both listed; CORS enabled with no
            // entries gives local-origin mode.
            if (!_store.IsCorsEnabled)
            {
                _corsMode = CorsMode.Disable;
            }
            else if (origins.Count == 0)
            {
                _corsMode = CorsMode.EnableLocalOrigin;
            }
            else if (origins.Count == 1 && origins[0] == AllOrigins)
            {
                _corsMode = CorsMode.EnableAllOrigins;
                // Cleared so "*" is not shown as an editable origin; switching to trusted origins
                // later starts from an empty list.
                origins.Clear();
            }
            else
            {
                _corsMode = CorsMode.EnableTrustedOrigins;
            }

            // Entries that exist now are subscribed here; entries added later are subscribed in
            // OnOriginsChanged.
            TrustedOrigins = new GrowableObservableCollection(origins);
            foreach (var entry in TrustedOrigins)
            {
                entry.PropertyChanged += OnOriginChanged;
            }

            TrustedOrigins.CollectionChanged += OnOriginsChanged;
            // Resetting sets the host to null; the command can run only while a custom host is
            // set.
            UseDefaultCustomServerHostCommand = new RelayCommand(() => CurrentServerHost = null, () => !string.IsNullOrEmpty(_store.CustomServerHost));
            _tls.PropertyChanged += OnTlsPropertyChanged;

            // Run once at construction so a loaded invalid host or empty trusted list opens its
            // commit issue at once, and the summary store is filled before any edit.
            ValidateHost();
            UpdateOriginIssue();
            UpdateSummary();
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public string ConfigurationCategory => Resources.RemoteSettingsCategory;

        public string ConfigurationSummary
        {
            get => _configurationSummary;
            private set
            {
                if (_configurationSummary != value)
                {
                    _configurationSummary = value;
                    OnPropertyChanged(nameof(ConfigurationSummary));
                }
            }
        }

        /// <summary>
        /// The store and the firewall are compared separately, so a firewall rule out of step with
        /// the store is corrected even when the store value does not change; only the store change
        /// raises PropertyChanged, and the summary is refreshed in every case.
        /// </summary>
        public bool AreRemoteConnectionsAllowed
        {
            get => _store.AreRemoteConnectionsAllowed;
            set
            {
                if (_store.AreRemoteConnectionsAllowed != value)
                {
                    _store.AreRemoteConnectionsAllowed = value;
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged(nameof(AreRemoteConnectionsAllowed));
                }

                if (_firewall.IsEnabled != value)
                {
                    _firewall.IsEnabled = value;
                    _notifier.OnModelChanged(StoreTypes.SystemSettings, false);
                }

                UpdateSummary();
            }
        }

        public bool ArePublicConnectionsAllowed
        {
            get => _firewall.IsPublicAllowed;
            set
            {
                if (_firewall.IsPublicAllowed != value)
                {
                    _firewall.IsPublicAllowed = value;
                    _notifier.OnModelChanged(StoreTypes.SystemSettings, false);
                    OnPropertyChanged(nameof(ArePublicConnectionsAllowed));
                    if (value)
                    {
                        // Public networks are only offered over HTTPS.
                        _tls.EnableHttps();
                    }

                    UpdateSummary();
                }
            }
        }

        /// <summary>
        /// The store's flag is true for every mode except Disable; WriteOrigins then replaces the
        /// list, e.g. all-origins writes ["*"], local-origin and Disable write an empty list.
        /// </summary>
        public CorsMode CorsMode
        {
            get => _corsMode;
            set
            {
                if (_corsMode != value)
                {
                    _corsMode = value;
                    _store.IsCorsEnabled = value != CorsMode.Disable;
                    WriteOrigins();
                    OnPropertyChanged(nameof(CorsMode));
                    UpdateSummary();
                }
            }
        }

        public GrowableObservableCollection TrustedOrigins { get; }

        public string CurrentServerHost
        {
            get => _store.CustomServerHost;
            set
            {
                // ValidateHost runs after the store is written, so the error and the host commit
                // issue follow the new value, including null from the reset command.
                if (_store.CustomServerHost != value)
                {
                    _store.CustomServerHost = value;
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged(nameof(CurrentServerHost));
                    ValidateHost();
                }
            }
        }

        public ICommand UseDefaultCustomServerHostCommand { get; }

        public bool HasErrors => _hostError != null;

        /// <summary>
        /// Errors exist only for CurrentServerHost; any other name, including null or empty, gets
        /// an empty sequence.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return propertyName == nameof(CurrentServerHost) && _hostError != null ? new[] { _hostError } : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Disposing the handles closes any open commit issues this view model still holds.
        /// </summary>
        public void Dispose()
        {
            _tls.PropertyChanged -= OnTlsPropertyChanged;
            _originIssue?.Dispose();
            _hostIssue?.Dispose();
        }

        private void OnOriginsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removals and resets; every kind of change still rewrites the
            // origins through OnOriginChanged.
            foreach (var entry in e.NewItems?.OfType<GrowableObservableCollection.Entry>() ?? Enumerable.Empty<GrowableObservableCollection.Entry>())
            {
                entry.PropertyChanged += OnOriginChanged;
            }

            OnOriginChanged(sender, null);
        }

        private void OnOriginChanged(object sender, PropertyChangedEventArgs e)
        {
            // List edits reach the store only in trusted-origins mode; in other modes the store
            // holds what the mode implies and the edited list is kept for a later switch.
            if (_corsMode == CorsMode.EnableTrustedOrigins)
            {
                WriteOrigins();
            }
        }

        /// <summary>
        /// Writes the origins the mode stands for: the listed ones, the single "*", or none.
        /// </summary>
        private void WriteOrigins()
        {
            var origins = _store.TrustedOrigins;
            // Example: in all-origins mode with the store already holding ["*"], the sequences
            // match and nothing is rewritten; a null store list is never written.
            var values = _corsMode == CorsMode.EnableTrustedOrigins ? TrustedOrigins.Values().ToArray()
                : _corsMode == CorsMode.EnableAllOrigins ? new[] { AllOrigins } : new string[0];
            if (origins != null && !origins.Select(o => o.ToString()).SequenceEqual(values))
            {
                origins.Clear();
                foreach (var value in values)
                {
                    origins.Add(new StringBuilder(value));
                }
            }

            // Sent even when the list was not rewritten, so each mode change or origin edit marks
            // the settings changed with a restart required.
            _notifier.OnModelChanged(StoreTypes.Settings, true);
            UpdateOriginIssue();
        }

        private void UpdateOriginIssue()
        {
            // Reusing the existing handle keeps repeated edits from opening duplicate issues.
            if (_corsMode == CorsMode.EnableTrustedOrigins && TrustedOrigins.ValueCount == 0)
            {
                _originIssue = _originIssue ?? _notifier.CreateCommitIssue(CommitIssue.MustEnterAtLeastOneOrigin, StoreTypes.Settings);
            }
            else
            {
                _originIssue?.Close();
                _originIssue = null;
            }
        }

        private void ValidateHost()
        {
            var error = UriHelpers.ValidatePreferredHostName(_store.CustomServerHost);
            // The message is compared by value, so ErrorsChanged and HasErrors are raised only
            // when the error text actually changes.
            if (error != _hostError)
            {
                _hostError = error;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(CurrentServerHost)));
                OnPropertyChanged(nameof(HasErrors));
            }

            // Handled apart from the change check above, so the constructor's first call opens the
            // issue for an invalid host even though the error was already known.
            if (error != null)
            {
                _hostIssue = _hostIssue ?? _notifier.CreateCommitIssue(CommitIssue.InvalidPreferredHostName, StoreTypes.Settings);
            }
            else
            {
                _hostIssue?.Close();
                _hostIssue = null;
            }
        }

        private void OnTlsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Of the TLS properties only Mode feeds the summary.
            if (e.PropertyName == nameof(ITlsSettingsViewModel.Mode))
            {
                UpdateSummary();
            }
        }

        private void UpdateSummary()
        {
            string text;
            // Statuses are tried in order: disabled, then insecure (TLS disabled), then public,
            // then plain remote; e.g. remote allowed, TLS self-signed and public off gives Remote.
            if (!AreRemoteConnectionsAllowed)
            {
                _summary.RemoteStatus = ConfigurationSummaryRemoteStatus.Disabled;
                text = Resources.RemoteSettingsSummaryRemoteDisabled;
            }
            else if (_tls.Mode == TlsMode.Disabled)
            {
                _summary.RemoteStatus = ConfigurationSummaryRemoteStatus.Insecure;
                text = Resources.RemoteSettingsSummaryRemoteInsecure;
            }
            else if (ArePublicConnectionsAllowed)
            {
                _summary.RemoteStatus = ConfigurationSummaryRemoteStatus.Public;
                text = Resources.RemoteSettingsSummaryRemotePublic;
            }
            else
            {
                _summary.RemoteStatus = ConfigurationSummaryRemoteStatus.Remote;
                text = Resources.RemoteSettingsSummaryRemote;
            }

            // The CORS mode wraps the remote text in a format; e.g. Remote with all origins sets
            // Global and formats the Remote text into the global-CORS text, while Disable leaves
            // the text unwrapped.
            switch (_corsMode)
            {
                case CorsMode.EnableLocalOrigin:
                    _summary.CorsMode = ConfigurationSummaryCors.Local;
                    text = string.Format(Resources.RemoteSettingsSummaryWithLocalCors_Remote, text);
                    break;
                case CorsMode.EnableTrustedOrigins:
                    _summary.CorsMode = ConfigurationSummaryCors.TrustedOrigins;
                    text = string.Format(Resources.RemoteSettingsSummaryWithCors_Remote, text);
                    break;
                case CorsMode.EnableAllOrigins:
                    _summary.CorsMode = ConfigurationSummaryCors.Global;
                    text = string.Format(Resources.RemoteSettingsSummaryWithGlobalCors_Remote, text);
                    break;
                default:
                    _summary.CorsMode = ConfigurationSummaryCors.Disabled;
                    break;
            }

            ConfigurationSummary = text;
        }
    }
}
