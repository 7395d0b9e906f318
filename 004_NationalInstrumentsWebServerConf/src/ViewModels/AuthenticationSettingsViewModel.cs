/*
 * Backs the authentication settings tab by turning user edits into writes on the authentication,
 * user and API key stores, and reporting each change to an application notifier. Every provider
 * toggle or field setter writes through to the store, signals a settings change, raises property
 * notifications and then refreshes the summary text and validation issues, which are shared
 * handles the view-model opens and closes. The constructor rebuilds view-only state from the
 * store: the LDAP URL without mapped attributes, the Windows mode, and the admin user. The admins
 * role arrives later through a setter and is kept in step with the file provider and admin user.
 * API keys are generated locally, but only their SHA-512 hex hash is handed to the key store.
 */
using AsyncCommand;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// View-model for the authentication tab
    /// </summary>
    internal sealed class AuthenticationSettingsViewModel : ViewModel, IAuthenticationSettingsViewModel
    {
        #region Constants

        /// <summary>
        /// Used both as the name of a created admin user and as the mapping argument in the admins
        /// role; the constructor finds the existing admin by an exact name match.
        /// </summary>
        public const string AdminUserName = "admin";

        /// <summary>
        /// Base64 of 31 bytes is 11 groups of 4, or 44 characters; the last group holds one byte,
        /// giving 2 data characters and 2 padding characters, so the first 42 characters are the
        /// whole key without padding.
        /// </summary>
        private const int ApiKeySize = 42;
        private const int ApiKeyBytes = 31;
        /// <summary>
        /// Stored as the Windows domain for LocalOnly mode; the constructor maps a stored value
        /// equal to this back to LocalOnly.
        /// </summary>
        private const string LocalDomain = ".";
        /// <summary>
        /// Placed first in the attribute list when the LDAP URL from the user carries no attributes
        /// at all.
        /// </summary>
        private const string DefaultLdapAttribute = "uid";
        /// <summary>
        /// Opened by the shell in DoLaunchOidcHelp and also returned as the help link tooltip.
        /// </summary>
        private const string OidcHelpUrl = "https://help.example/r/opsoidc";

        #endregion Constants

        #region State Variables
        // Backing stores
        private readonly IApiKeyStore _apiKeys;
        /// <summary>
        /// Receives model-changed signals and busy sessions, and creates the commit issue handles
        /// this class keeps.
        /// </summary>
        private readonly IApplicationNotifier _notifier;
        private readonly IAuthenticationStore _store;
        private readonly INetworkProperties _networkProperties;
        private readonly IConfigurationSummaryStore _summaryStore;
        private readonly IUserStore _users;

        #endregion State Variables

        #region IAuthenticationSettingsViewModel

        public string ConfigurationCategory => Resources.AuthenticationSettingsCategory;

        /// <summary>
        /// Written only by UpdateSummary; the setter raises a change only when the text differs.
        /// </summary>
        private string _summary;
        public string ConfigurationSummary
        {
            get { return _summary; }
            private set
            {
                if (_summary != value)
                {
                    _summary = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// OIDC counts only when the store has a value and it is true, since a missing value reads
        /// as false.
        /// </summary>
        public bool HasProviderEnabled => IsFileProviderEnabled || IsLdapProviderEnabled || IsOidcAuthEnabled || IsWindowsProviderEnabled;
        #region State Variables

        // ICommitIssueHandles used to notify the user about auth issues that need to be resolved.
        private ICommitIssueHandle _noProviderIssue;
        /// <summary>
        /// Each of these handles is null while its issue is resolved; the code creates at most one
        /// at a time and nulls it after closing, so repeated checks never stack duplicate issues.
        /// </summary>
        private ICommitIssueHandle _noAdminUserIssue;

        /// <summary>
        /// Null means the user store had no user with the admin name at construction and none has
        /// been created since.
        /// </summary>
        private User _adminUser;
        /// <summary>
        /// Stays null until the AdminsRole setter runs; UpdateAdminUserMapping does nothing until
        /// then.
        /// </summary>
        private IRoleViewModel _adminsRole;

        #endregion State Variables
        // File Authentication Provider Fields

        /// <summary>
        /// Gets or sets a value indicating if the file authentication provider is enabled
        /// </summary>
        public bool IsFileProviderEnabled
        {
            get { return _store.FileProviderEnabled; }
            set
            {
                // The store value is compared first so rebinding the same value does not signal a
                // change or touch the admin issue.
                if (_store.FileProviderEnabled != value)
                {
                    _store.FileProviderEnabled = value;
                    // Enabling the file provider without an admin user opens a must-set-password
                    // issue and switches the UI into password entry; any other transition closes
                    // an open issue, so disabling the provider also clears it.
                    if (value && _adminUser == null)
                    {
                        if (_noAdminUserIssue == null)
                        {
                            _noAdminUserIssue = _notifier.CreateCommitIssue(
                                CommitIssue.MustSetAdminPassword, StoreTypes.Settings);
                        }

                        IsShowingChangeAdminPassword = true;
                    }
                    else if (_noAdminUserIssue != null)
                    {
                        _noAdminUserIssue.Close();
                        _noAdminUserIssue = null;
                    }
                    // Runs after the store write because the mapping check reads
                    // IsFileProviderEnabled back from the store.
                    UpdateAdminUserMapping();

                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged();

                    UpdateSummary();
                    // Validation runs after the store write so HasProviderEnabled sees the new
                    // value.
                    ValidateProviderSelected();
                }
            }
        }

        /// <summary>
        /// Sets the role view-model of the admins role.
        /// </summary>
        public IRoleViewModel AdminsRole
        {
            set
            {
                if (_adminsRole != value)
                {
                    _adminsRole = value;
                    // Syncs the admin mapping as soon as the role becomes known, since earlier
                    // changes were skipped while it was null.
                    UpdateAdminUserMapping();
                }
            }
        }

        private bool _showChangeAdminPassword;

        /// <summary>
        /// Gets/sets a value indicating if the UI is in 'change admin password' mode.
        /// </summary>
        public bool IsShowingChangeAdminPassword
        {
            get { return _showChangeAdminPassword; }
            set
            {
                if (_showChangeAdminPassword != value)
                {
                    _showChangeAdminPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _adminPassword;
        /// <summary>
        /// Gets/sets the new admin password.
        /// </summary>
        public string AdminPassword
        {
            get { return _adminPassword; }
            set
            {
                if (_adminPassword != value)
                {
                    _adminPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _confirmAdminPassword;
        /// <summary>
        /// Gets/sets the confirmation of the new admin password.
        /// </summary>
        public string ConfirmAdminPassword
        {
            get { return _confirmAdminPassword; }
            set
            {
                if (_confirmAdminPassword != value)
                {
                    _confirmAdminPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Filled from the user store names at construction; DoChangeAdminPassword appends the
        /// admin name when it creates the admin user.
        /// </summary>
        public ObservableCollection<string> ServerUsers { get; }

        // Windows Authentication Provider Fields

        private string _requiredDomain;
        /// <summary>
        /// Derived in the constructor from the stored UPN flag and domain; it is not itself a store
        /// value.
        /// </summary>
        private WindowsAuthnMode _windowsMode;

        /// <summary>
        /// Gets or sets a value indicating if the windows authentication provider is enabled
        /// </summary>
        public bool IsWindowsProviderEnabled
        {
            get { return _store.WindowsProviderEnabled; }
            set
            {
                if (_store.WindowsProviderEnabled != value)
                {
                    // Windows mode and domain settings are untouched here; only the enabled flag
                    // changes.
                    _store.WindowsProviderEnabled = value;
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged();

                    UpdateSummary();
                    ValidateProviderSelected();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the LDAP authentication provider is enabled.
        /// </summary>
        public bool IsLdapProviderEnabled
        {
            get { return _store.LdapProviderEnabled; }
            set
            {
                if (_store.LdapProviderEnabled != value)
                {
                    _store.LdapProviderEnabled = value;
                    // HasErrors depends on the enabled flag, so validation runs first and, when a
                    // URL error already exists, the error notifications below are raised again
                    // even though the error text did not change.
                    ValidateLdapSettings();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged();

                    UpdateSummary();
                    ValidateProviderSelected();

                    if (_ldapUrlError != null)
                    {
                        OnPropertyChanged(nameof(HasErrors));
                        OnErrorsChanged(nameof(LdapUrl));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the OIDC authentication provider should be enabled.
        /// </summary>
        public bool IsOidcAuthEnabled
        {
            get { return _store.OidcAuthEnabled.GetValueOrDefault(); }
            set
            {
                // When the store has no OIDC value the setter does nothing, so enabling OIDC is
                // impossible unless the store reports it installed.
                if (_store.OidcAuthEnabled.HasValue && _store.OidcAuthEnabled != value)
                {
                    _store.OidcAuthEnabled = value;
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged();

                    UpdateSummary();
                    ValidateProviderSelected();
                }
            }
        }

        /// <summary>
        /// Gets if the machine is in a domain.
        /// </summary>
        public bool IsMachineInDomain => MachineDomain != null;

        /// <summary>
        /// Gets the machine domain if the machine is in a domain, otherwise null.
        /// </summary>
        public string MachineDomain { get; }

        /// <summary>
        /// Gets or sets the Windows authentication mode.
        /// </summary>
        public WindowsAuthnMode WindowsMode
        {
            get { return _windowsMode; }
            set
            {
                if (_windowsMode != value)
                {
                    _windowsMode = value;
                    // Example: choosing SingleDomain with RequiredDomain "corp" writes UPN off and
                    // domain "corp"; choosing All only turns UPN on and leaves the stored domain
                    // as it was.
                    switch (value)
                    {
                        case WindowsAuthnMode.All:
                            _store.WindowsUseUpnMode = true;
                            break;
                        case WindowsAuthnMode.SingleDomain:
                            _store.WindowsUseUpnMode = false;
                            // The remembered required domain is written here, so a domain typed
                            // while another mode was active takes effect on switching.
                            _store.WindowsDomain = _requiredDomain;
                            break;
                        case WindowsAuthnMode.LocalOnly:
                            _store.WindowsUseUpnMode = false;
                            _store.WindowsDomain = LocalDomain;
                            break;
                        default:
                            // Only the three listed modes map to store values; any other enum
                            // value throws before anything is signalled.
                            throw new ArgumentOutOfRangeException(nameof(value), value, null);
                    }
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                    OnPropertyChanged();
                    UpdateSummary();
                }
            }
        }

        /// <summary>
        /// Gets or sets the required domain to use. Only applies if <see cref="WindowsMode"/> is set to <see cref="WindowsAuthnMode.SingleDomain"/>
        /// </summary>
        public string RequiredDomain
        {
            get { return _requiredDomain; }
            set
            {
                if (_requiredDomain != value)
                {
                    // Outside SingleDomain the value is only remembered in the field, not written
                    // to the store.
                    if (_windowsMode == WindowsAuthnMode.SingleDomain)
                    {
                        _store.WindowsDomain = value;
                    }
                    _requiredDomain = value;
                    OnPropertyChanged();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        public bool IsCachingWindowsCredentials
        {
            get { return _store.WindowsCachingEnabled; }
            set
            {
                if (_store.WindowsCachingEnabled != value)
                {
                    _store.WindowsCachingEnabled = value;
                    OnPropertyChanged();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        /// <summary>
        /// Pass-through to the store's Windows cache timeout, with no range check here.
        /// </summary>
        public int CacheTimout
        {
            get { return _store.WindowsCacheTimeout; }
            set
            {
                if (_store.WindowsCacheTimeout != value)
                {
                    _store.WindowsCacheTimeout = value;
                    OnPropertyChanged();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        // LDAP Authentication Provider Fields

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private bool _editingLdapPassword;
        private string _ldapUrl;
        private string _ldapUrlError;
        private string _ldapUser;
        private string _ldapPassword;
        private ICommitIssueHandle _ldapUrlIssue;

        /// <summary>
        /// A URL error reports as an error only while the LDAP provider is enabled, though
        /// GetErrors still yields it.
        /// </summary>
        public bool HasErrors => _ldapUrlError != null && IsLdapProviderEnabled;

        public bool IsEditingLdapPassword
        {
            get { return _editingLdapPassword; }
            private set
            {
                if (_editingLdapPassword != value)
                {
                    _editingLdapPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the LDAP URL.
        /// </summary>
        public string LdapUrl
        {
            get { return _ldapUrl; }
            set
            {
                if (_ldapUrl != value)
                {
                    _ldapUrl = value;
                    // The field keeps the text as typed for display while the store gets the
                    // filtered form; filtering also refreshes the URL error that
                    // ValidateLdapSettings reads next.
                    _store.LdapBindUrl = FilterLdapUrlForStore(value);
                    ValidateLdapSettings();
                    OnPropertyChanged();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LDAP user.
        /// </summary>
        public string LdapUser
        {
            get { return _ldapUser; }
            set
            {
                if (_ldapUser != value)
                {
                    // Writes field and store together, then forces password edit mode, because a
                    // new bind user needs a new password.
                    _ldapUser = _store.LdapBindUser = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanEditLdapPassword));
                    // Clears the password and raises LdapPasswordCleared, so changing the user
                    // always discards the old password.
                    DoEditLdapPassword();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if we can edit the LDAP password (e.g. we have an LDAP user name).
        /// </summary>
        public bool CanEditLdapPassword => !string.IsNullOrEmpty(_ldapUser);

        /// <summary>
        /// Gets or sets the LDAP password.
        /// </summary>
        public string LdapPassword
        {
            get { return _ldapPassword; }
            set
            {
                // Writes are dropped unless edit mode is on, so a view pushing its text back
                // cannot overwrite the stored bind password.
                if (IsEditingLdapPassword && _ldapPassword != value)
                {
                    _ldapPassword = _store.LdapBindPassword = value;
                    OnPropertyChanged();
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        /// <summary>
        /// Raised when we need the LDAP password cleared.
        /// </summary>
        public event EventHandler LdapPasswordCleared;

        // OIDC Authentication Fields

        /// <summary>
        /// Gets if the OIDC authentication provider is installed.
        /// </summary>
        public bool IsOidcAuthInstalled => _store.OidcAuthEnabled.HasValue;

        /// <summary>
        /// Gets the text of the 'Learn about OIDC' link.
        /// </summary>
        public LinkString OidcHelpLink { get; }

        /// <summary>
        /// Gets the tooltip for the OIDC help link. The help link is clickable.
        /// </summary>
        public string OidcHelpLinkTooltip => OidcHelpUrl;

        public ICommand LaunchOidcHelpCommand { get; }

        // API Key Fields

        private string _apiKeyUser;
        public string ApiKeyUser
        {
            get { return _apiKeyUser; }
            set
            {
                if (_apiKeyUser != value)
                {
                    _apiKeyUser = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _apiKeyDisplayName;
        public string ApiKeyDisplayName
        {
            get { return _apiKeyDisplayName; }
            set
            {
                if (_apiKeyDisplayName != value)
                {
                    _apiKeyDisplayName = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _apiKeyIsDevice;
        public bool ApiKeyIsDevice
        {
            get { return _apiKeyIsDevice; }
            set
            {
                if (_apiKeyIsDevice != value)
                {
                    _apiKeyIsDevice = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Roles chosen for the next generated key; cleared after each generation and passed as
        /// null when empty.
        /// </summary>
        public GrowableObservableCollection ApiKeyRoles { get; }

        private string _generatedApiKey;
        public string GeneratedApiKey
        {
            get { return _generatedApiKey; }
            set
            {
                if (_generatedApiKey != value)
                {
                    _generatedApiKey = value;
                    OnPropertyChanged();
                }
            }
        }


        #endregion IAuthenticationSettingsViewModel

        #region Commands

        public ICommand EditLdapPasswordCommand { get; }

        public ICommand ChangeAdminPasswordCommand { get; }

        public IAsyncCommand GenerateApiKeyAsyncCommand { get; }

        #endregion Commands

        /// <summary>
        /// Rebuilds view state from the stores: display LDAP URL, admin user, server user list,
        /// password edit mode and Windows mode, then creates commands and runs the summary and both
        /// validations once.
        /// </summary>
        public AuthenticationSettingsViewModel(IAuthenticationStore store, INetworkProperties networkProperties, IApiKeyStore apiKeys, IUserStore users, IConfigurationSummaryStore summaryStore, IApplicationNotifier notifier)
        {
            _apiKeys = apiKeys;
            _store = store;
            _users = users;
            _summaryStore = summaryStore;
            _networkProperties = networkProperties;
            _notifier = notifier;

            // FilterLdapUrlForDisplay strips the mapped attributes and may set _ldapUrlError
            // before any validation runs.
            _ldapUrl = FilterLdapUrlForDisplay(_store.LdapBindUrl);
            _ldapUser = _store.LdapBindUser;
            // Only the first user with the exact admin name is tracked.
            _adminUser = _users.Users.Where(u => u.Name == AdminUserName).FirstOrDefault();

            ServerUsers = new ObservableCollection<string>(_users.Users.Select(u => u.Name));

            ApiKeyRoles = new GrowableObservableCollection();

            // cache these for now, set them only if we parse the rest of the settings successfully
            var windowsUseUpnMode = _store.WindowsUseUpnMode;
            var windowsDomain = _store.WindowsDomain;

            // A read-only store is left untouched; otherwise the display URL is filtered back for
            // storage and written only when it differs, so a correctly stored URL does not raise a
            // change.
            if (!_store.IsReadOnly)
            {
                // Always try to update the LDAP URL to have the required LDAP attributes even if
                // we can't read the existing LDAP URL.
                // In the worst case scenario this will just double write the existing LDAP URL,
                // but this allows us to correct bad LDAP URLs.
                {
                    var filteredUrl = FilterLdapUrlForStore(_ldapUrl);
                    if (filteredUrl != _store.LdapBindUrl)
                    {
                        _store.LdapBindUrl = filteredUrl;
                        _notifier.OnModelChanged(StoreTypes.Settings, true);
                    }
                }
            }

            // With a bind user already stored the stored password is shown and edit mode stays
            // off, so LdapPassword writes are ignored until EditLdapPasswordCommand runs.
            if (string.IsNullOrEmpty(_ldapUser))
            {
                // If we don't start with a user name, we start in 'editing password' mode where the password bar is empty and editable.
                _editingLdapPassword = true;
            }
            else
            {
                _ldapPassword = _store.LdapBindPassword;
            }

            // Machine domain and required domain both start from the network properties; the
            // required domain is replaced below when the store holds a specific domain.
            MachineDomain = _requiredDomain = _networkProperties.WindowsDomainName;
            // Example: UPN off with stored domain "." gives LocalOnly; UPN off with "corp" gives
            // SingleDomain and RequiredDomain "corp"; UPN on gives All whatever the domain.
            if (windowsUseUpnMode)
            {
                _windowsMode = WindowsAuthnMode.All;
            }
            else if (windowsDomain == LocalDomain)
            {
                _windowsMode = WindowsAuthnMode.LocalOnly;
            }
            else
            {
                _requiredDomain = windowsDomain;
                _windowsMode = WindowsAuthnMode.SingleDomain;
            }
            EditLdapPasswordCommand = new RelayCommand(DoEditLdapPassword);
            // The admin password command can run only when a password is entered and matches its
            // confirmation, and key generation only when a non-blank user is entered.
            ChangeAdminPasswordCommand = new RelayCommand(DoChangeAdminPassword, CanChangeAdminPassword);
            GenerateApiKeyAsyncCommand = new AsyncRelayCommand(DoGenerateApiKeyAsync, CanGenerateApiKey);

            OidcHelpLink = new LinkString(Resources.OidcConfigurationInfo);
            LaunchOidcHelpCommand = new RelayCommand(DoLaunchOidcHelp);

            // Summary and validations run last because they read the Windows mode and URL error
            // set above.
            UpdateSummary();
            ValidateLdapSettings();
            ValidateProviderSelected();
        }

        /// <summary>
        /// Disposes whichever issue handles are still open; closed ones were already nulled and are
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            _noAdminUserIssue?.Dispose();
            _ldapUrlIssue?.Dispose();
            _noProviderIssue?.Dispose();
        }

        #region INotifyDataErrorInfo

        /// <summary>
        /// Only LdapUrl ever has an error, and the error is yielded even when the LDAP provider is
        /// disabled.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (_ldapUrlError != null && propertyName == nameof(LdapUrl))
            {
                yield return _ldapUrlError;
            }
        }

        #endregion INotifyDataErrorInfo

        #region Api Key Support

        /// <summary>
        /// The key is hashed before lookup, so the key store is only ever queried by hash.
        /// </summary>
        public async Task<bool> CheckApiKeyAsync(string key, string user)
        {
            using (_notifier.BeginBusySession(BusyAction.CheckingApiKey))
            {
                string hash = ComputeApiKeyHash(key);
                // A blank user means the key may belong to anyone, so any non-null lookup result
                // counts as a match.
                if (string.IsNullOrWhiteSpace(user))
                {
                    return (await _apiKeys.CheckApiKeyAsync(hash)) != null;
                }
                else
                {
                    return await _apiKeys.CheckApiKeyAsync(hash, user);
                }
            }
        }

        /// <summary>
        /// Returns the store's key count for the user while a busy session is shown.
        /// </summary>
        public async Task<int> CheckApiKeysAsync(string user)
        {
            using (_notifier.BeginBusySession(BusyAction.CheckingApiKey))
            {
                return await _apiKeys.CheckApiKeysAsync(user);
            }
        }

        /// <summary>
        /// Returns false without deleting when a user is given and the key does not belong to that
        /// user, or when the store reports nothing deleted.
        /// </summary>
        public async Task<bool> DeleteApiKeyAsync(string key, string user)
        {
            using (_notifier.BeginBusySession(BusyAction.CheckingApiKey))
            {
                var hash = ComputeApiKeyHash(key);
                if (!string.IsNullOrWhiteSpace(user) && !(await _apiKeys.CheckApiKeyAsync(hash, user)))
                {
                    return false;
                }
                if (!await _apiKeys.DeleteApiKeyAsync(hash))
                {
                    return false;
                }
                // The users store is signalled only after a successful delete.
                _notifier.OnModelChanged(StoreTypes.Users, false);
                return true;
            }
        }

        /// <summary>
        /// With a limit, deletion is refused when the user owns more keys than the limit and the
        /// existing count is returned instead; example: limit 2 with 5 keys returns 5 and deletes
        /// none, while limit 2 with 2 keys deletes both.
        /// </summary>
        public async Task<int> DeleteApiKeysAsync(string user, int? limit)
        {
            using (_notifier.BeginBusySession(BusyAction.CheckingApiKey))
            {
                if (limit != null)
                {
                    var existing = await _apiKeys.CheckApiKeysAsync(user);
                    if (existing > limit)
                    {
                        return existing;
                    }
                }
                var deleted = await _apiKeys.DeleteApiKeysAsync(user);
                // No change is signalled when nothing was deleted.
                if (deleted > 0)
                {
                    _notifier.OnModelChanged(StoreTypes.Users, false);
                }
                return deleted;
            }
        }

        #endregion Api Key Support

        #region Implementation
        /// <summary>
        /// Null or empty passwords are rejected, and the confirmation must match exactly.
        /// </summary>
        private bool CanChangeAdminPassword()
        {
            return !string.IsNullOrEmpty(AdminPassword) && AdminPassword == ConfirmAdminPassword;
        }

        private void DoChangeAdminPassword()
        {
            // Creating the admin adds it to both the user store and ServerUsers, closes the
            // must-set-password issue and maps it into the admins role if the file provider is on.
            if (_adminUser == null)
            {
                // create a new admin user
                _adminUser = new User(AdminUserName, AdminPassword);
                _users.Users.Add(_adminUser);
                ServerUsers.Add(_adminUser.Name);
                _noAdminUserIssue?.Close();
                _noAdminUserIssue = null;
                // Mapping is added only now that _adminUser is non-null.
                UpdateAdminUserMapping();
            }
            else
            {
                // set the admin user's password
                _adminUser.ChangedPassword = AdminPassword;
            }
            // Leaves password entry mode in either branch, then signals the users store.
            IsShowingChangeAdminPassword = false;
            _notifier.OnModelChanged(StoreTypes.Users, false);
        }

        /// <summary>
        /// Edit mode is set before clearing because the LdapPassword setter ignores writes while
        /// not editing; reversed, the clear would be dropped.
        /// </summary>
        private void DoEditLdapPassword()
        {
            IsEditingLdapPassword = true;
            LdapPassword = string.Empty;
            OnLdapPasswordCleared();
        }

        private void DoLaunchOidcHelp()
        {
            ShellHelpers.ShellExecuteFile(OidcHelpUrl, "open", ShellExecuteShow.Show);
        }

        /// <summary>
        /// Example: a key's SHA-512 digest is 64 bytes; BitConverter renders it as 191 characters
        /// of hex pairs joined by dashes, and removing the dashes and lowercasing gives 128 hex
        /// characters.
        /// </summary>
        private static string ComputeApiKeyHash(string key)
        {
            var sha512 = new SHA512CryptoServiceProvider();

            return BitConverter.ToString(sha512.ComputeHash(Encoding.ASCII.GetBytes(key)))
                .Replace("-", string.Empty).ToLowerInvariant();
        }

        /// <summary>
        /// Whitespace-only user names are rejected, which lets DoGenerateApiKeyAsync trim without a
        /// null check.
        /// </summary>
        private bool CanGenerateApiKey()
        {
            return !string.IsNullOrWhiteSpace(ApiKeyUser);
        }

        /// <summary>
        /// Generates a random key, stores only its hash with the user, display name, device flag
        /// and roles, shows the key once and resets the input fields.
        /// </summary>
        private async Task DoGenerateApiKeyAsync()
        {
            using (_notifier.BeginBusySession(BusyAction.GeneratingApiKey))
            {
                // The trimmed name is used for both the count and the new key, so surrounding
                // spaces never create a separate owner.
                var user = _apiKeyUser.Trim();
                var count = await _apiKeys.CheckApiKeysAsync(user);
                if (count > 0)
                {
                    ApiKeyReplacementMode mode = ApiKeyReplacementMode.NotSet;
                    // The mode is read right after Send returns, so if no handler sets it during
                    // the call it stays NotSet and generation is cancelled.
                    AuthenticationSettingsViewModelMessages.ShowReplaceApiKeyPrompt.Send(count, (m) => mode = m);
                    switch (mode)
                    {
                        case ApiKeyReplacementMode.AddAdditional:
                            // continue
                            break;
                        case ApiKeyReplacementMode.ReplaceExisting:
                            // Replacing deletes every existing key of the user before the new one
                            // is added.
                            await _apiKeys.DeleteApiKeysAsync(user);
                            break;
                        case ApiKeyReplacementMode.NotSet:
                        default:
                            return; // cancel
                    }
                }

                // The crypto random generator fills all 31 bytes, giving 248 random bits per key.
                var key = new byte[ApiKeyBytes];
                var rnd = new RNGCryptoServiceProvider();
                rnd.GetBytes(key);

                // After trimming the padding, '+' and '/' are swapped for '-' and '_', so the
                // 42-character key uses URL-safe Base64 characters only; the hash is computed over
                // this final text.
                var keyString = Convert.ToBase64String(key);
                // strip the trailing padding characters of the base64 encoding
                keyString = keyString.Substring(0, ApiKeySize).Replace('+', '-').Replace('/', '_');

                var hash = ComputeApiKeyHash(keyString);

                // Roles are passed as null rather than an empty set when none were chosen.
                _apiKeys.AddApiKey(hash, user, _apiKeyDisplayName?.Trim(), _apiKeyIsDevice, ApiKeyRoles.ValueCount > 0 ? ApiKeyRoles.Values() : null);
                _notifier.OnModelChanged(StoreTypes.Users, false);
                // The plain key exists only in GeneratedApiKey after this point; the store holds
                // the hash alone.
                GeneratedApiKey = keyString;
                ApiKeyUser = null;
                ApiKeyDisplayName = null;
                ApiKeyIsDevice = false;
                ApiKeyRoles.Clear();
            }
        }

        /// <summary>
        /// Filters the URL for display and converts the resulting 'not-quite-URL' into a full URL.
        /// </summary>
        /// <param name="url">The url from the authentication store.</param>
        /// <returns>The filtered URL.</returns>
        private string FilterLdapUrlForDisplay(string url)
        {
            // An empty stored URL clears any URL error and displays as empty.
            if (string.IsNullOrEmpty(url))
            {
                UpdateLdapUrlError(null);
                return string.Empty;
            }
            try
            {

                // These are the attributes the store maps to user fields; they are removed so the
                // displayed URL shows only the rest, and FilterLdapUrlForStore puts them back.
                var removedAttributes = new[]
                {
                    _store.LdapFullNameAttribute,
                    _store.LdapFirstNameAttribute,
                    _store.LdapSurnameAttribute,
                    _store.LdapSnAttribute,
                    _store.LdapAccountNameAttribute,
                    _store.LdapEmailAddressAttribute,
                    _store.LdapPhoneNumberAttribute,
                    _store.LdapOtherPhoneNumberAttribute,
                    _store.LdapMobileNumberAttribute,
                    _store.LdapOtherMobileNumberAttribute
                };
                // Example: attributes [uid, cn, mail] with cn and mail mapped display as a URL
                // whose attribute list is [uid].
                var builder = RemoveAttributesFromLdapUrl(url, removedAttributes);
                // re-serialize url and update the error
                url = builder.Uri.AbsoluteUri;
                UpdateLdapUrlError(builder.ValidateLdapUrl());
            }
            catch (UriFormatException ex)
            {
                // An unparseable URL is returned unchanged and the parse message becomes the URL
                // error.
                UpdateLdapUrlError(ex.Message);
            }
            return url;
        }

        /// <summary>
        /// Removes the first matching occurrence of each name, rebuilding the attribute array for
        /// each removal; a match at position 0 is left in place.
        /// </summary>
        private LdapUriBuilder RemoveAttributesFromLdapUrl(string url, string[] attributesToRemove)
        {
            var builder = new LdapUriBuilder(url);

            foreach (var attribute in attributesToRemove)
            {
                var existingAttributes = builder.Attributes;
                var index = Array.IndexOf(existingAttributes, attribute);
                if (index > 0)
                {
                    // Example: length 3 with a match at index 1 leaves one item after it; the new
                    // array of 2 takes item 0, then item 2 copied into slot 1.
                    var numItemsAfterIndex = existingAttributes.Length - index - 1;
                    var newAttributes = new string[existingAttributes.Length - 1];
                    Array.Copy(existingAttributes, newAttributes, index);
                    if (numItemsAfterIndex > 0)
                    {
                        Array.Copy(existingAttributes, index + 1, newAttributes, index, numItemsAfterIndex);
                    }
                    builder.Attributes = newAttributes;
                }
            }
            return builder;
        }

        /// <summary>
        /// Filter the LDAP url for storage into the auth store, by enable the required attributes.
        /// </summary>
        /// <param name="url">The url to filter.</param>
        /// <returns>The filtered url.</returns>
        private string FilterLdapUrlForStore(string url)
        {
            // just accept an empty string if we have just an empty string.
            if (string.IsNullOrEmpty(url))
            {
                // Empty input clears any error and stores an empty URL.
                UpdateLdapUrlError(null);
                return string.Empty;
            }
            try
            {
                var builder = new LdapUriBuilder(url);
                // An empty list gets the default attribute first, followed by every mapped
                // attribute in a fixed order.
                if (builder.Attributes.Length == 0)
                {
                    // no attributes set at all, replace with settings from store, use the default uid for the required attribute
                    builder.Attributes = new[]
                    {
                        DefaultLdapAttribute,
                        _store.LdapFullNameAttribute,
                        _store.LdapFirstNameAttribute,
                        _store.LdapSurnameAttribute,
                        _store.LdapSnAttribute,
                        _store.LdapAccountNameAttribute,
                        _store.LdapEmailAddressAttribute,
                        _store.LdapPhoneNumberAttribute,
                        _store.LdapOtherPhoneNumberAttribute,
                        _store.LdapMobileNumberAttribute,
                        _store.LdapOtherMobileNumberAttribute
                    };
                }
                else
                {
                    // convert attribute mappings from store to actual attribute names
                    var attributeNames = new[]
                    {
                        _store.LdapFullNameAttribute,
                        _store.LdapFirstNameAttribute,
                        _store.LdapSurnameAttribute,
                        _store.LdapSnAttribute,
                        _store.LdapAccountNameAttribute,
                        _store.LdapEmailAddressAttribute,
                        _store.LdapPhoneNumberAttribute,
                        _store.LdapOtherPhoneNumberAttribute,
                        _store.LdapMobileNumberAttribute,
                        _store.LdapOtherMobileNumberAttribute
                    };
                    // Otherwise the user's attributes stay first and only mapped names not already
                    // present are appended.
                    builder = AddAttributesToLdapUrl(builder, attributeNames);
                }

                // The URL is re-serialized from the builder, so the stored text is its normalized
                // form, and the builder's own validation result becomes the error.
                url = builder.Uri.AbsoluteUri;
                UpdateLdapUrlError(builder.ValidateLdapUrl());
            }
            catch (UriFormatException ex)
            {
                // On a parse failure the input is stored unchanged and the parse message becomes
                // the URL error.
                UpdateLdapUrlError(ex.Message);
            }
            return url;
        }

        /// <summary>
        /// Appends each missing name in the given order, one array growth per name, and skips names
        /// already present, so repeated filtering never duplicates attributes.
        /// </summary>
        private LdapUriBuilder AddAttributesToLdapUrl(LdapUriBuilder builder, string[] attributeNames)
        {
            foreach (var name in attributeNames)
            {
                var existingAttributes = builder.Attributes;
                if (!existingAttributes.Contains(name))
                {
                    var newAttributes = new string[existingAttributes.Length + 1];
                    existingAttributes.CopyTo(newAttributes, 0);
                    newAttributes[existingAttributes.Length] = name;
                    builder.Attributes = newAttributes;
                }
            }
            return builder;
        }

        private void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        private void OnLdapPasswordCleared()
        {
            LdapPasswordCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps a user mapping for the admin name in the admins role exactly when the file
        /// provider is on and an admin user exists, adding or removing it only when needed; with no
        /// role set it does nothing.
        /// </summary>
        private void UpdateAdminUserMapping()
        {
            if (_adminsRole != null)
            {
                var enableAdmin = IsFileProviderEnabled && _adminUser != null;
                var mapping = _adminsRole.Mappings.FirstOrDefault((x) => x.MappingType == MappingType.User && x.MappingArg == AdminUserName);

                if (enableAdmin && mapping == null)
                {
                    // add the user to the admins role
                    _adminsRole.AddMapping(new Mapping(MappingType.User, AdminUserName));
                }
                else if (!enableAdmin && mapping != null)
                {
                    // remove the user from the admins role
                    _adminsRole.RemoveMapping(mapping);
                }
            }
        }

        /// <summary>
        /// Notifications fire only when the error text changes, so repeated validation of the same
        /// URL stays quiet.
        /// </summary>
        private void UpdateLdapUrlError(string error)
        {
            if (_ldapUrlError != error)
            {
                _ldapUrlError = error;
                OnPropertyChanged(nameof(HasErrors));
                OnErrorsChanged(nameof(LdapUrl));
            }
        }

        /// <summary>
        /// Opens one must-select-provider issue while no provider is enabled and closes it once any
        /// is.
        /// </summary>
        private void ValidateProviderSelected()
        {
            if (!HasProviderEnabled)
            {
                if (_noProviderIssue == null)
                {
                    _noProviderIssue = _notifier.CreateCommitIssue(
                        CommitIssue.MustSelectAuthnProvider, StoreTypes.Settings);
                }
            }
            else
            {
                if (_noProviderIssue != null)
                {
                    _noProviderIssue.Close();
                    _noProviderIssue = null;
                }
            }
        }

        private void ValidateLdapSettings()
        {
            // An enabled LDAP provider needs a non-empty URL with no error; disabling the provider
            // closes the issue whatever the URL.
            if (IsLdapProviderEnabled && (_ldapUrlError != null || string.IsNullOrEmpty(_ldapUrl)))
            {
                if (_ldapUrlIssue == null)
                {
                    _ldapUrlIssue = _notifier.CreateCommitIssue(
                        CommitIssue.MustSetLdapUrl, StoreTypes.Settings);
                }
            }
            else
            {
                if (_ldapUrlIssue != null)
                {
                    _ldapUrlIssue.Close();
                    _ldapUrlIssue = null;
                }
            }
        }

        /// <summary>
        /// Builds one summary entry per enabled provider in the order file, Windows, LDAP, OIDC,
        /// picks the format string by entry count and publishes the matching provider flags to the
        /// summary store.
        /// </summary>
        private void UpdateSummary()
        {
            var usersSummary = new List<string>();
            var enabledProviders = ConfigurationSummaryEnabledProviders.None;
            if (IsFileProviderEnabled)
            {
                usersSummary.Add(Resources.AuthenticationSummaryUsersFile);
                enabledProviders |= ConfigurationSummaryEnabledProviders.File;
            }
            if (IsWindowsProviderEnabled)
            {
                // The Windows entry follows the current mode, so WindowsMode changes must call
                // this to keep the text in step.
                switch (_windowsMode)
                {
                    case WindowsAuthnMode.All:
                    default:
                        usersSummary.Add(Resources.AuthenticationSummaryUsersWindowsAll);
                        break;
                    case WindowsAuthnMode.SingleDomain:
                        usersSummary.Add(Resources.AuthenticationSummaryUsersWindowsDomain);
                        break;
                    case WindowsAuthnMode.LocalOnly:
                        usersSummary.Add(Resources.AuthenticationSummaryUsersWindowsLocal);
                        break;
                }
                enabledProviders |= ConfigurationSummaryEnabledProviders.Windows;
            }
            if (IsLdapProviderEnabled)
            {
                usersSummary.Add(Resources.AuthenticationSummaryUsersLdap);
                enabledProviders |= ConfigurationSummaryEnabledProviders.Ldap;
            }
            if (IsOidcAuthEnabled)
            {
                usersSummary.Add(Resources.AuthenticationSummaryUsersOidc);
                enabledProviders |= ConfigurationSummaryEnabledProviders.Oidc;
            }

            // Example: file and LDAP enabled give two entries and the two-user format; with four
            // providers at most, the default branch is only reached by count 4.
            switch (usersSummary.Count)
            {
                case 0:
                    ConfigurationSummary = Resources.NoAuthenticationProvidersSummary;
                    break;

                case 1:
                    ConfigurationSummary = string.Format(Resources.AuthenticationSummary_Users, usersSummary[0]);
                    break;

                case 2:
                    ConfigurationSummary = string.Format(Resources.AuthenticationSummary_Users_Users, usersSummary[0], usersSummary[1]);
                    break;

                case 3:
                    ConfigurationSummary = string.Format(Resources.AuthenticationSummary_Users_Users_Users, usersSummary[0], usersSummary[1], usersSummary[2]);
                    break;

                case 4:
                default:
                    ConfigurationSummary = string.Format(Resources.AuthenticationSummary_Users_Users_Users_Users, usersSummary[0], usersSummary[1], usersSummary[2], usersSummary[3]);
                    break;
            }
            // The flags are combined with OR, so the summary store gets every enabled provider at
            // once, or None.
            _summaryStore.EnabledAuthenticationProviders = enabledProviders;
        }

        #endregion Implementation
    }
}
