/*
 * Sets out the main window over a loaded configuration. It exposes each settings area's view
 * model, the applications and role store, and state for pending changes, busy text and load
 * errors. It also offers operations to commit, revert, reset to defaults, run setup and shut down.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AsyncCommand;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The main window over a loaded configuration: every settings area, save, revert and reset.
    /// </summary>
    public interface IMainWindowViewModel : INotifyPropertyChanged, IDisposable
    {
        ICommand RevertCommand { get; }

        /// <summary>
        /// This is the bindable form of commit; CommitAsync below lets callers pass
        /// allowServerRestart and read the bool result.
        /// </summary>
        IAsyncCommand CommitAsyncCommand { get; }

        ICommand EnableServerCommand { get; }

        ICommand LaunchHelpCommand { get; }

        ICommand ViewLoadErrorsCommand { get; }

        ICommand ViewErrorDetailsCommand { get; }

        ObservableCollection<IAppAuthorizationViewModel> Applications { get; }

        IConfigurationSummaryViewModel ConfigurationSummary { get; }

        ITlsSettingsViewModel TlsSettings { get; }

        IAuthenticationSettingsViewModel AuthenticationSettings { get; }

        IRemoteSettingsViewModel RemoteSettings { get; }

        IServerControlViewModel ServerControl { get; }

        IRoleStoreViewModel RoleStore { get; }

        /// <summary>
        /// This is settable, so one binding can select or clear privileges across applications.
        /// </summary>
        bool AreAllPrivilegesSelected { get; set; }

        bool HasConfiguredPrivileges { get; }

        bool IsModelChanged { get; }

        bool IsServerConfigured { get; }

        string BusyText { get; }

        bool ShowCommitRequiresServerRestart { get; }

        bool ShowServerDisabled { get; }

        string CommitIssueText { get; }

        /// <summary>
        /// Shown through MainViewModelMessages.ShowConfigurationErrors.
        /// </summary>
        IConfigurationErrorsViewModel LoadErrors { get; }

        Task<bool> CommitAsync(bool allowServerRestart);

        /// <summary>
        /// exitingOnCancel is passed to the wizard being created.
        /// </summary>
        ISetupWizardViewModel CreateSetupWizard(bool exitingOnCancel);

        void Revert();

        /// <summary>
        /// resetAuthzSettings chooses whether the authorization settings are reset along with the
        /// rest.
        /// </summary>
        Task ResetToDefaultSettingsAsync(bool resetAuthzSettings);

        /// <summary>
        /// Returns a bool, so the caller can act on whether shutdown may go ahead.
        /// </summary>
        bool RequestShutdown();
    }
}
