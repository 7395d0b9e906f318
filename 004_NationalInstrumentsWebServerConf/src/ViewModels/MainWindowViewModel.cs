/*
 * Holds the main window's state for a web server configuration tool: it loads the app model,
 * builds one child view model per settings area, and commits or reverts their combined changes.
 * Children report through one shared ApplicationNotifier, whose events mark the model changed,
 * track which stores need a server restart or have blocking issues, and switch IsCommitting on and
 * off around busy sessions. LoadModel rebuilds every child from a fresh Load and keeps which apps
 * and roles had their panels expanded. A commit first asks the TLS settings about certificate
 * removal, writes the chosen stores inside a busy session, may restart the server, then reloads.
 * One lock shared by IsCommitting and RequestShutdown stops new busy work from starting once
 * shutdown has been granted.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Services;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;
using AsyncCommand;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Owns the child view models it creates: the property setters dispose a replaced child, and
    /// Dispose releases the current ones.
    /// </summary>
    internal sealed class MainWindowViewModel : ViewModel, IDisposable, IMainWindowViewModel
    {
        private readonly IAppModel _model;
        private readonly ApplicationNotifier _notifier;
        /// <summary>
        /// Guards _isCommitting and _shuttingDown together, so a commit cannot start after
        /// RequestShutdown returned true, and shutdown cannot be granted while a commit runs.
        /// </summary>
        private readonly object _shuttingDownLock = new object();

        private bool _allPrivilegesSelected;
        private bool _canRevert;
        /// <summary>
        /// Shared privilege editor given to every AppAuthorizationViewModel; LoadModel recreates it
        /// against each new RoleStore.
        /// </summary>
        private AppPrivilegeEditorViewModel _editor;
        private bool _shuttingDown;
        /// <summary>
        /// Stores that currently have an unresolved commit issue; CanCommitModel refuses any commit
        /// that includes one of them.
        /// </summary>
        private StoreTypes _storesWithIssues;
        /// <summary>
        /// Stores changed since the last load whose changes need a server restart; LoadModel resets
        /// this to None.
        /// </summary>
        private StoreTypes _storesNeedingRestart;
        private IRoleStoreViewModel _roleStore;
        private TlsSettingsViewModel _tlsSettings;
        private IConfigurationErrorsViewModel _errors;
        private IServerControlViewModel _serverControl;
        private IConfigurationSummaryViewModel _summary;
        private RemoteSettingsViewModel _remoteSettings;
        private AuthenticationSettingsViewModel _authenticationSettings;
        private bool _showStatusBar;
        private bool _isModelChanged;
        private bool _isCommitting;
        private string _busyText;
        private string _commitIssueText;
        private bool _showServerDisabled;

        public MainWindowViewModel(IAppModel model)
        {
            _model = model;
            _notifier = new ApplicationNotifier();
            // Subscribed before LoadModel runs, so the Settings change that IsServerConfigured can
            // report during the first load is already handled.
            _notifier.ModelChanged += OnModelChanged;
            _notifier.BusyStarted += OnBusyStarted;
            _notifier.BusyActionChanged += OnBusyStatusChanged;
            _notifier.BusyStopped += OnBusyStopped;
            _notifier.CommitIssueChanged += OnCommitIssueChanged;
            _notifier.CommitIssuesResolved += OnCommitIssuesResolved;

            Applications = new ObservableCollection<IAppAuthorizationViewModel>();

            // Revert is offered only after a change since the last load, outside a commit, and
            // once the server is configured.
            RevertCommand = new RelayCommand(LoadModel, () => _canRevert && !IsCommitting && IsServerConfigured);
            // The command parameter picks the stores to commit; this path always allows a server
            // restart, unlike CommitAsync where the caller decides.
            CommitAsyncCommand = new AsyncRelayCommand<StoreTypes>(stores => CommitModelAsync(stores, true), CanCommitModel);
            EnableServerCommand = new RelayCommand(EnableServer);
            LaunchHelpCommand = new RelayCommand(LaunchHelp);
            ViewLoadErrorsCommand = new RelayCommand(ViewLoadErrors);
            ViewErrorDetailsCommand = new RelayCommand<AggregateException>(ViewErrorDetails);

            // Every child view model is created inside LoadModel, so the child properties are null
            // until this call has run.
            LoadModel();
        }

        public ICommand RevertCommand { get; }

        public IAsyncCommand CommitAsyncCommand { get; }

        public ICommand EnableServerCommand { get; }

        public ICommand LaunchHelpCommand { get; }

        public ICommand ViewLoadErrorsCommand { get; }

        public ICommand ViewErrorDetailsCommand { get; }

        public ObservableCollection<IAppAuthorizationViewModel> Applications { get; }

        public IConfigurationSummaryViewModel ConfigurationSummary
        {
            get => _summary;

            private set
            {
                if (_summary != value)
                {
                    _summary = value;
                    OnPropertyChanged(nameof(ConfigurationSummary));
                }
            }
        }

        public ITlsSettingsViewModel TlsSettings
        {
            get => _tlsSettings;

            private set
            {
                if (_tlsSettings != value)
                {
                    // Disposes the previous instance before the swap because this view model owns
                    // it; the cast means only a TlsSettingsViewModel can be assigned.
                    _tlsSettings?.Dispose();
                    _tlsSettings = (TlsSettingsViewModel)value;
                    OnPropertyChanged(nameof(TlsSettings));
                }
            }
        }

        public IAuthenticationSettingsViewModel AuthenticationSettings
        {
            get => _authenticationSettings;

            private set
            {
                if (_authenticationSettings != value)
                {
                    // Same ownership and cast rule as TlsSettings, here for
                    // AuthenticationSettingsViewModel.
                    _authenticationSettings?.Dispose();
                    _authenticationSettings = (AuthenticationSettingsViewModel)value;
                    OnPropertyChanged(nameof(AuthenticationSettings));
                }
            }
        }

        public IRemoteSettingsViewModel RemoteSettings
        {
            get => _remoteSettings;

            private set
            {
                if (_remoteSettings != value)
                {
                    // Same ownership and cast rule as TlsSettings, here for
                    // RemoteSettingsViewModel.
                    _remoteSettings?.Dispose();
                    _remoteSettings = (RemoteSettingsViewModel)value;
                    OnPropertyChanged(nameof(RemoteSettings));
                }
            }
        }

        public IServerControlViewModel ServerControl
        {
            get => _serverControl;

            private set
            {
                if (_serverControl != value)
                {
                    // Unhooks the old instance so a discarded server control no longer drives
                    // ShowServerDisabled or the restart notice; it is not disposed, only
                    // unsubscribed.
                    if (_serverControl != null)
                    {
                        _serverControl.PropertyChanged -= ServerControlPropertyChanged;
                    }

                    _serverControl = value;
                    OnPropertyChanged(nameof(ServerControl));

                    if (_serverControl != null)
                    {
                        _serverControl.PropertyChanged += ServerControlPropertyChanged;
                    }
                }
            }
        }

        public bool AreAllPrivilegesSelected
        {
            get => _allPrivilegesSelected;

            set
            {
                if (_allPrivilegesSelected != value)
                {
                    _allPrivilegesSelected = value;
                    OnPropertyChanged(nameof(AreAllPrivilegesSelected));

                    // Runs only on a real change; LoadModel clears Applications before resetting
                    // this to false, so that reset reaches no application.
                    foreach (var app in Applications)
                    {
                        app.SelectAllPrivileges(value);
                    }
                }
            }
        }

        /// <summary>
        /// Computed on every read from the current list; false when there are no applications.
        /// </summary>
        public bool HasConfiguredPrivileges => Applications.Any(a => a.HasConfiguredPrivileges);

        public bool ShowStatusBar
        {
            get => _showStatusBar;

            private set
            {
                if (_showStatusBar != value)
                {
                    _showStatusBar = value;
                    OnPropertyChanged(nameof(ShowStatusBar));
                }
            }
        }

        public bool IsModelChanged
        {
            get => _isModelChanged;

            private set
            {
                if (_isModelChanged != value)
                {
                    _isModelChanged = value;
                    OnPropertyChanged(nameof(IsModelChanged));

                    // Only a change to true opens the status bar; clearing the flag leaves the bar
                    // as it is, and LoadModel hides it separately.
                    if (value)
                    {
                        ShowStatusBar = true;
                    }
                }
            }
        }

        public bool IsCommitting
        {
            get => _isCommitting;

            private set
            {
                // Turning the flag on after shutdown was granted throws; this happens in
                // OnBusyStarted when a busy session begins. Turning it off is always allowed.
                lock (_shuttingDownLock)
                {
                    if (_isCommitting != value)
                    {
                        if (value && _shuttingDown)
                        {
                            throw new InvalidOperationException("Unable to start operation because the application is shutting down");
                        }

                        _isCommitting = value;
                        OnPropertyChanged(nameof(IsCommitting));
                    }
                }
            }
        }

        public bool IsServerConfigured
        {
            // Backed by the model's server properties rather than a field, so the value survives a
            // reload only if the model keeps it.
            get => _model.ServerProperties.IsConfigured;

            private set
            {
                if (_model.ServerProperties.IsConfigured != value)
                {
                    _model.ServerProperties.IsConfigured = value;
                    OnPropertyChanged(nameof(IsServerConfigured));

                    // In read-only mode the flag is changed without reporting a Settings change
                    // through the notifier.
                    if (!_model.IsReadOnly)
                    {
                        _notifier.OnModelChanged(StoreTypes.Settings, serverRestartRequired: false);
                    }
                }
            }
        }

        public string BusyText
        {
            get => _busyText;

            private set
            {
                if (_busyText != value)
                {
                    _busyText = value;
                    OnPropertyChanged(nameof(BusyText));
                }
            }
        }

        public bool ShowCommitRequiresServerRestart
        {
            // True only when some store needs a restart and the server is enabled; for example, a
            // pending Settings restart with the server disabled shows nothing.
            get => (_storesNeedingRestart != StoreTypes.None) && ServerControl.IsServerEnabled;
        }

        public bool ShowServerDisabled
        {
            get => _showServerDisabled;

            private set
            {
                if (_showServerDisabled != value)
                {
                    _showServerDisabled = value;
                    OnPropertyChanged(nameof(ShowServerDisabled));
                }
            }
        }

        public string CommitIssueText
        {
            get => _commitIssueText;

            private set
            {
                if (_commitIssueText != value)
                {
                    _commitIssueText = value;
                    OnPropertyChanged(nameof(CommitIssueText));
                }
            }
        }

        public IConfigurationErrorsViewModel LoadErrors
        {
            get => _errors;

            private set
            {
                if (_errors != value)
                {
                    _errors = value;
                    OnPropertyChanged(nameof(LoadErrors));

                    // Only a non-empty error list opens the status bar; an empty list or null
                    // leaves its visibility unchanged.
                    if (value != null && value.Errors.Count > 0)
                    {
                        ShowStatusBar = true;
                    }
                }
            }
        }

        public IRoleStoreViewModel RoleStore
        {
            get => _roleStore;

            private set
            {
                if (_roleStore != value)
                {
                    // Typed by interface, so no cast is needed; the previous store is still
                    // disposed on replacement.
                    _roleStore?.Dispose();
                    _roleStore = value;
                    OnPropertyChanged(nameof(RoleStore));
                }
            }
        }

        public Task<bool> CommitAsync(bool allowServerRestart)
        {
            // A second commit while one is running fails through the returned task rather than
            // throwing synchronously.
            if (IsCommitting)
            {
                return Task.FromException<bool>(new InvalidOperationException(string.Format(Resources.InternalErrorException_Message, "Already pending a commit")));
            }

            // Commits every store, unlike the command path, which commits only the stores passed
            // as its parameter.
            return CommitModelAsync(StoreTypes.All, allowServerRestart);
        }

        public ISetupWizardViewModel CreateSetupWizard(bool exitingOnCancel)
        {
            return new SetupWizardViewModel(this, _model, exitingOnCancel);
        }

        public void Revert()
        {
            if (IsCommitting)
            {
                // A reload is refused while a commit is running.
                throw new InvalidOperationException();
            }

            LoadModel();
        }

        public async Task ResetToDefaultSettingsAsync(bool resetAuthzSettings)
        {
            // UninstallCertificate is called before the removal prompt; if the user declines,
            // nothing is written and the model is not reloaded.
            _tlsSettings.UninstallCertificate();

            var shouldCommit = await _tlsSettings.PromptForCertificateRemovalAsync();
            if (!shouldCommit)
            {
                return;
            }

            using (_notifier.BeginBusySession(BusyAction.WritingConfiguration))
            {
                var commitTask = _model.CommitDefaultServerSettingsAsync(resetAuthzSettings);

                // Awaiting rethrows only the first inner exception, so the catch waits on the
                // faulted task, which throws the full AggregateException instead.
                try
                {
                    await commitTask;
                }
                catch (Exception)
                {
                    commitTask.Wait();
                }

                // The reload stays inside the busy session and is skipped when the write throws.
                LoadModel();
            }

            // Sent only after a successful reset, once the busy session has closed.
            MainViewModelMessages.ShowPresetWizard.Send(this);
        }

        /// <summary>
        /// Returns false while a commit runs; once it has returned true, IsCommitting can no longer
        /// be set, so no new busy session can begin.
        /// </summary>
        public bool RequestShutdown()
        {
            lock (_shuttingDownLock)
            {
                if (_isCommitting)
                {
                    return false;
                }

                _shuttingDown = true;
                return true;
            }
        }

        public void Dispose()
        {
            // Disposes the same four children that the property setters dispose on replacement.
            _authenticationSettings?.Dispose();
            _tlsSettings?.Dispose();
            _remoteSettings?.Dispose();
            _roleStore?.Dispose();
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            // Any reported change enables Revert and, through IsModelChanged, opens the status
            // bar.
            _canRevert = true;
            IsModelChanged = true;

            if (e.RequiresServerRestart)
            {
                // Restart needs are combined across changes until the next load clears them. For
                // example, Settings followed by Certificates gives Settings | Certificates.
                _storesNeedingRestart |= e.StoreTypes;
                // Only restart-requiring changes update the notice; other changes leave
                // _storesNeedingRestart as it is.
                OnPropertyChanged(nameof(ShowCommitRequiresServerRestart));
            }
        }

        private void OnBusyStarted(object sender, EventArgs e)
        {
            IsCommitting = true;
        }

        private void OnBusyStatusChanged(object sender, BusyActionChangedEventArgs e)
        {
            // Maps each busy action to its status text; an action without a case clears the text.
            switch (e.Action)
            {
                case BusyAction.CheckingApiKey:
                    BusyText = Resources.BusyCheckingApiKey;
                    break;

                case BusyAction.ExportingCertificate:
                    BusyText = Resources.BusyExportingCertificate;
                    break;

                case BusyAction.GeneratingApiKey:
                    BusyText = Resources.BusyGeneratingApiKey;
                    break;

                case BusyAction.GeneratingCertificate:
                    BusyText = Resources.BusyGeneratingCertificate;
                    break;

                case BusyAction.InstallingCertificate:
                    BusyText = Resources.BusyInstallingCertificate;
                    break;

                case BusyAction.RestartingServer:
                    BusyText = Resources.BusyRestartingServer;
                    break;

                case BusyAction.StartingServer:
                    BusyText = Resources.BusyStartingServer;
                    break;

                case BusyAction.StoppingServer:
                    BusyText = Resources.BusyStoppingServer;
                    break;

                case BusyAction.WritingConfiguration:
                    BusyText = Resources.BusyWritingConfiguration;
                    break;

                default:
                    BusyText = string.Empty;
                    break;
            }
        }

        private void OnBusyStopped(object sender, EventArgs e)
        {
            IsCommitting = false;
        }

        private void OnCommitIssueChanged(object sender, CommitIssueChangedEventArgs e)
        {
            // e.StoreTypes holds the stores of every open issue, so it replaces the set of blocked
            // stores instead of adding to it.
            _storesWithIssues = e.StoreTypes;
            // Any open issue marks the summary as having errors until OnCommitIssuesResolved sets
            // it back to Configured.
            _model.ConfigurationSummaryStore.State = ConfigurationSummaryState.HasErrors;

            switch (e.Issue)
            {
                case CommitIssue.MustEnterAtLeastOneOrigin:
                    CommitIssueText = Resources.IssueMustEnterAnOrigin;
                    break;
                case CommitIssue.MustGenerateCertificate:
                    CommitIssueText = Resources.IssueMustGenerateCertificate;
                    break;
                case CommitIssue.MustInstallCertificate:
                    CommitIssueText = Resources.IssueMustInstallCertificate;
                    break;
                case CommitIssue.MustSelectAuthnProvider:
                    CommitIssueText = Resources.IssueMustSelectAuthProvider;
                    break;
                case CommitIssue.MustSetAdminPassword:
                    CommitIssueText = Resources.IssueMustSetAdminPassword;
                    break;
                case CommitIssue.MustSetLdapUrl:
                    CommitIssueText = Resources.IssueMustSetLdapUrl;
                    break;
                case CommitIssue.MustProvideUserMapping:
                // The general and LDAP user mapping issues share one message, as do the two group
                // mapping issues below.
                case CommitIssue.MustProvideLdapUserMapping:
                    CommitIssueText = Resources.IssueMustProvideUserMapping;
                    break;
                case CommitIssue.MustProvideGroupMapping:
                case CommitIssue.MustProvideLdapGroupMapping:
                    CommitIssueText = Resources.IssueMustProvideGroupMapping;
                    break;
                case CommitIssue.InvalidLdapAttributeName:
                    CommitIssueText = Resources.IssueInvalidLdapAttributeName;
                    break;
                case CommitIssue.InvalidPreferredHostName:
                    CommitIssueText = Resources.IssueInvalidHostName;
                    break;
                default:
                    CommitIssueText = string.Empty;
                    break;
            }
        }

        private void OnCommitIssuesResolved(object sender, EventArgs e)
        {
            // Resolution clears every blocked store at once, so CanCommitModel allows all stores
            // again.
            _storesWithIssues = StoreTypes.None;
            CommitIssueText = string.Empty;
            _model.ConfigurationSummaryStore.State = ConfigurationSummaryState.Configured;
        }

        private void LoadModel()
        {
            // Change tracking is reset before loading; anything reported during the rebuild below,
            // such as a Settings change from IsServerConfigured, marks the model changed again.
            _canRevert = false;
            ShowStatusBar = false;
            IsModelChanged = false;
            _storesNeedingRestart = StoreTypes.None;

            OnPropertyChanged(nameof(ShowCommitRequiresServerRestart));

            // Resets the async commit command's execution state for the newly loaded model.
            CommitAsyncCommand.ResetExecution();

            // Load all of the model
            var loadErrors = _model.Load();
            // Each load starts the summary as Configured; a later commit issue event switches it
            // to HasErrors.
            _model.ConfigurationSummaryStore.State = ConfigurationSummaryState.Configured;

            // Remembers which apps and roles were expanded, keyed by app name and role id, so the
            // rebuilt view models can restore them. ToDictionary throws if two applications share
            // a name. On the first load RoleStore is null, so no role state is kept.
            var visiblePrivilegeApps = Applications.ToDictionary(a => a.Name, a => a.IsShowingPrivileges);
            var visibleMappingRoles = RoleStore?.Roles.Keys.ToDictionary(r => r.Id, r => r.IsShowingMappings);

            // Children are built in dependency order: role mappings need AuthenticationSettings,
            // TLS needs ServerControl, remote settings need TLS, and the summary reads this view
            // model.
            AuthenticationSettings = new AuthenticationSettingsViewModel(_model.AuthenticationStore, _model.NetworkProperties, _model.ApiKeyStore, _model.UserStore, _model.ConfigurationSummaryStore, _notifier);
            var mappingFactory = new RoleMappingViewModelFactory(AuthenticationSettings, _model.WindowsObjectFactory, _notifier);
            RoleStore = new RoleStoreViewModel(_model.RoleStore, mappingFactory, _notifier);
            ServerControl = new ServerControlViewModel(_model.WebServerService, _model.ConfigurationSummaryStore, _notifier);
            TlsSettings = new TlsSettingsViewModel(
                _model.TlsStore,
                _model.RemoteStore,
                _model.CertificateManager,
                _model.NetworkProperties,
                ServerControl,
                _model.ConfigurationSummaryStore,
                _notifier);
            RemoteSettings = new RemoteSettingsViewModel(
                _model.RemoteStore,
                _model.FirewallRule,
                TlsSettings,
                _model.ConfigurationSummaryStore,
                _notifier);
            ConfigurationSummary = new ConfigurationSummaryViewModel(this);
            _editor = new AppPrivilegeEditorViewModel(RoleStore);
            // AdminsRole comes from the new RoleStore, so it can be set only after that store
            // exists.
            _authenticationSettings.AdminsRole = RoleStore.AdminsRole;

            foreach (var app in Applications)
            {
                // The old app view models are unhooked before the list is cleared, so discarded
                // ones can no longer reinitialise the shared editor.
                app.EditingSelectedPrivileges -= OnShowingPrivilegeEditor;
            }

            Applications.Clear();
            AreAllPrivilegesSelected = false;

            foreach (var privilegeStore in _model.PrivilegeStores)
            {
                // Disabled privilege stores get no app view model at all.
                if (!privilegeStore.IsDisabled)
                {
                    var appViewModel = new AppAuthorizationViewModel(privilegeStore, RoleStore, _editor, _notifier, this);
                    appViewModel.EditingSelectedPrivileges += OnShowingPrivilegeEditor;
                    Applications.Add(appViewModel);

                    // Expansion is restored only for apps that existed before under the same name;
                    // new apps keep their default.
                    if (visiblePrivilegeApps.TryGetValue(appViewModel.Name, out var show))
                    {
                        appViewModel.IsShowingPrivileges = show;
                    }
                }
            }

            if (visibleMappingRoles != null)
            {
                foreach (var role in RoleStore.Roles.Keys)
                {
                    if (visibleMappingRoles.TryGetValue(role.Id, out var show))
                    {
                        role.IsShowingMappings = show;
                    }
                }
            }

            // This way, if provider was disabled while loading we won't trample it, but a true value would still propagate
            // A read-only store refuses the flag, so a read-only load leaves it as stored.
            if (!_model.IsReadOnly)
            {
                // When this turns the flag true, the setter reports a Settings change, so a
                // freshly loaded model can show as changed.
                IsServerConfigured |= _authenticationSettings.HasProviderEnabled;
            }
            // Set from the server state at load; after that, ServerControlPropertyChanged only
            // ever clears it.
            ShowServerDisabled = !ServerControl.IsServerEnabled;

            // Reads IsServerConfigured after the update above, so a provider enabled at load
            // counts as an existing configuration.
            LoadErrors = new LoadErrorsViewModel(loadErrors, configExists: IsServerConfigured);
            // Errors that have a resolution mark the model changed and open the status bar; a
            // change already flagged during the rebuild stays set.
            IsModelChanged = IsModelChanged || LoadErrors.Errors.Any(e => e.HasResolution);
        }

        private void OnShowingPrivilegeEditor(object sender, EventArgs e)
        {
            // The editor gets the selected privileges of every application, not only those of the
            // application that raised the event.
            _editor.InitEditor(Applications.SelectMany(a => a.Privileges).Where(p => p.IsSelected));
        }

        private void ServerControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsServerEnabled matters: enabling the server hides the disabled banner,
            // disabling leaves the banner unchanged, and the restart notice is re-evaluated in
            // both cases.
            if (e.PropertyName == nameof(ServerControl.IsServerEnabled))
            {
                if (ServerControl.IsServerEnabled)
                {
                    ShowServerDisabled = false;
                }

                OnPropertyChanged(nameof(ShowCommitRequiresServerRestart));
            }
        }

        /// <summary>
        /// Also false during any busy session, since IsCommitting follows the notifier's busy
        /// events.
        /// </summary>
        private bool CanCommitModel(StoreTypes stores)
        {
            // Blocked when any requested store appears in _storesWithIssues. For example, with
            // issues in Certificates, committing All is blocked but committing Settings alone is not.
            return !IsCommitting && ((_storesWithIssues & stores) == StoreTypes.None);
        }

        /// <summary>
        /// Returns false if the user declines certificate removal and true after the write, any
        /// restart and the reload; an exception from the write skips both the restart and the
        /// reload.
        /// </summary>
        private async Task<bool> CommitModelAsync(StoreTypes stores, bool allowServerRestart)
        {
            var shouldCommit = await TlsSettings.PromptForCertificateRemovalAsync();
            if (!shouldCommit)
            {
                return false;
            }

            // Committing Settings marks the server configured before the write starts.
            if (stores.HasFlag(StoreTypes.Settings))
            {
                IsServerConfigured = true;
            }

            using (var busyHandle = _notifier.BeginBusySession(BusyAction.WritingConfiguration))
            {
                var commitTask = _model.CommitAsync(stores);

                // A single failure propagates from await as that one exception; a cancelled task
                // has no Exception, so it also reaches the catch and Wait rethrows it wrapped in
                // an AggregateException.
                try
                {
                    await commitTask;
                }
                catch (Exception) when (commitTask.Exception?.InnerExceptions.Count != 1)
                {
                    // Underlying exception was a bunch of aggregate exceptions.
                    // Re-wait the task so the whole aggregate is thrown
                    commitTask.Wait();
                }

                // A restart needs permission, a restart-requiring store in this commit and an
                // enabled service; for example, a pending Settings restart while committing only
                // Certificates gives None and skips the restart.
                if (allowServerRestart && ((_storesNeedingRestart & stores) != StoreTypes.None) && _model.WebServerService.IsEnabled)
                {
                    // Change tracking is cleared before the restart; LoadModel clears it again
                    // afterwards.
                    _canRevert = false;
                    IsModelChanged = false;

                    // Changes the action of the open busy session instead of starting another, so
                    // IsCommitting stays true through both the write and the restart.
                    busyHandle.SetAction(BusyAction.RestartingServer);
                    await _model.WebServerService.ControlAsync(ServiceControlModes.StopOrTerminateThenStart, CancellationToken.None);
                }

                // Reloading also resets the restart flags and change state for the stores that
                // were committed.
                LoadModel();
                return true;
            }
        }

        private void EnableServer()
        {
            // Goes through ServerControl; its IsServerEnabled change notice is what clears
            // ShowServerDisabled in ServerControlPropertyChanged.
            ServerControl.IsServerEnabled = true;
        }

        private void LaunchHelp()
        {
            // Opens the help page with the shell's default handler.
            ShellHelpers.ShellExecuteFile("http://docs.vendor.example/help/webserver", "open", ShellExecuteShow.Show);
        }

        private void ViewLoadErrors()
        {
            // Sends the errors collected by the most recent LoadModel.
            MainViewModelMessages.ShowConfigurationErrors.Send(LoadErrors);
        }

        private void ViewErrorDetails(AggregateException ex)
        {
            // Wraps the exception so it can be shown in the same errors view as load errors.
            MainViewModelMessages.ShowConfigurationErrors.Send(new AggregateExceptionErrorsViewModel(ex));
        }
    }
}
