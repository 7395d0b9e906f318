using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    internal sealed class AppAuthorizationViewModel : ViewModel, IAppAuthorizationViewModel
    {
        private bool _ignorePrivilegeChanges;
        private AuthzState _state;
        private bool _showPrivileges;

        private readonly IAppPrivilegeEditorViewModel _editor;
        private readonly List<AppPrivilegeViewModel> _privileges;
        private readonly IPrivilegeStore _privModel;
        private readonly IDictionary<string, Privilege> _modelLookup;
        private readonly IMainWindowViewModel _configuration;
        private readonly IRoleStoreViewModel _roleStore;
        private readonly Uri _serverUri;

        public event EventHandler EditingSelectedPrivileges;

        public AppAuthorizationViewModel(IPrivilegeStore privModel,
            IRoleStoreViewModel roleStore, IAppPrivilegeEditorViewModel editor, IApplicationNotifier notifier, IMainWindowViewModel configuration)
        {
            _configuration = configuration;
            _privModel = privModel;
            _roleStore = roleStore;
            _editor = editor;
            _privileges = new List<AppPrivilegeViewModel>();
            Privileges = new ReadOnlyCollection<AppPrivilegeViewModel>(_privileges);
            _modelLookup = new Dictionary<string, Privilege>();

            CopyServerUriCommand = new RelayCommand(DoCopyServerUri);
            LaunchBrowserCommand 
                = new RelayCommand(LaunchBrowser, () => _configuration.ServerControl.IsServerRunning);
            ResetToDefaultsCommand = new RelayCommand(DoResetToDefaults);
            SetAllToAdminsCommand = new RelayCommand(DoSetAllToAdmins);
            SetAllToEveryoneCommand = new RelayCommand(DoSetAllToEveryone);

            foreach (var priv in _privModel.Privileges)
            {
                var vm = new AppPrivilegeViewModel(priv, roleStore, _editor, notifier);
                vm.PropertyChanged += PrivilegePropertyChanged;
                vm.Roles.CollectionChanged += PrivilegeCollectionChanged;
                _privileges.Add(vm);
                // Privilege ids are used as keys. A duplicate id overwrites the earlier entry in
                // the lookup but still adds a second view model.
                _modelLookup[priv.Id] = priv;
            }

            _serverUri = _configuration.TlsSettings.BuildServerUri().Uri;

            // Must follow filling _privileges, since the state is derived from their roles. The
            // list opens expanded only when the access is mixed.
            DetermineAuthzState();
            _showPrivileges = _state == AuthzState.Mixed;
        }

        #region Notifications

        private void DoCopyServerUri()
        {
            // https://msdn.microsoft.com/en-us/library/system.windows.clipboard.settext(v=vs.110).aspx
            // "When SetText is passed a null or empty string, it will execute successfully, and clear
            // the Clipboard of existing data."
            Clipboard.SetText(Link);
        }

        private void LaunchBrowser()
        {
            ShellHelpers.ShellExecuteFile(Link, "open", ShellExecuteShow.Show);
        }

        #endregion

        #region Property changed handlers

        private void DetermineAuthzState()
        {
            IRoleViewModel role = null;
            foreach (var priv in _privileges)
            {
                // Any privilege with zero roles or several roles makes the state Mixed at once.
                if (priv.Roles.Count != 1)
                {
                    State = AuthzState.Mixed;
                    return;
                }
                else if (role == null)
                {
                    role = priv.Roles[0];
                }
                else if (role != priv.Roles[0])
                {
                    State = AuthzState.Mixed;
                    return;
                }
            }
            // With no privileges at all, role stays null and the state is reported as Mixed.
            if (role == null)
            {
                State = AuthzState.Mixed;
            }
            else if (role == _roleStore.AdminsRole)
            {
                State = AuthzState.AdminsOnly;
            }
            else if (role == _roleStore.EveryoneRole)
            {
                State = AuthzState.Everyone;
            }
            else
            {
                State = AuthzState.Mixed;
            }
        }

        private void DoResetToDefaults()
        {
            // The flag suppresses a state recomputation on every role collection change during the
            // bulk reset; the state is computed once afterwards.
            _ignorePrivilegeChanges = true;

            // Reset all priveleges to their default roles.
            foreach (var priv in _privileges)
            {
                priv.ResetToDefaults();
            }

            _ignorePrivilegeChanges = false;

            DetermineAuthzState();
            IsShowingPrivileges = true;
        }

        /// <summary>
        /// Changes global access restrictions to only include the 'Admins' role
        /// for all privileges of this application.
        /// </summary>
        private void DoSetAllToAdmins()
        {
            _ignorePrivilegeChanges = true;

            // The editor is loaded with every privilege, and granting a role through it applies to
            // all of them. The state is set directly rather than recomputed.
            _editor.InitEditor(_privileges);
            _editor.Roles[_roleStore.AdminsRole].IsGranted = true;
            State = AuthzState.AdminsOnly;

            _ignorePrivilegeChanges = false;
        }

        /// <summary>
        /// Changes global access restrictions to only include the 'Everyone' role
        /// for all privileges of this application.
        /// </summary>
        private void DoSetAllToEveryone()
        {
            _ignorePrivilegeChanges = true;

            _editor.InitEditor(_privileges);
            _editor.Roles[_roleStore.EveryoneRole].IsGranted = true;

            // Privileges marked RequireUser presumably cannot be given to Everyone, so the result
            // is Mixed and the list is shown.
            if (_privileges.Any(p => p.RequireUser))
            {
                State = AuthzState.Mixed;
                IsShowingPrivileges = true;
            }
            else
            {
                State = AuthzState.Everyone;
            }

            _ignorePrivilegeChanges = false;
        }

        private void PrivilegeCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_ignorePrivilegeChanges)
            {
                DetermineAuthzState();
            }
        }

        private void PrivilegePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var priv = (AppPrivilegeViewModel)sender;
            // Opening the editor on a selected row edits the whole selection through the event
            // handler. An unselected row loads the editor with only itself.
            if (e.PropertyName == "IsEditorOpen" && priv.IsEditorOpen)
            {
                if (priv.IsSelected)
                {
                    EditingSelectedPrivileges?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    _editor.InitEditor(new[] { priv });
                }
            }
        }
        #endregion

        #region IAppAuthorizationViewModel Implementation

        /// <summary>
        /// Command for copying the server URI for this application to the clipboard.
        /// </summary>
        public ICommand CopyServerUriCommand { get; }

        /// <summary>
        /// Command for opening this application in a browser window.
        /// </summary>
        public ICommand LaunchBrowserCommand { get; }

        /// <summary>
        /// Command for restoring authorization settings to their defaults for
        /// this application.
        /// </summary>
        public ICommand ResetToDefaultsCommand { get; }

        /// <summary>
        /// Command for converting the Global Access Privileges for this application
        /// to enable the 'Admins' role.
        /// </summary>
        public ICommand SetAllToAdminsCommand { get; }

        /// <summary>
        /// Command for converting the Global Access Privileges for this application
        /// to enable the 'Everyone' role.
        /// </summary>
        public ICommand SetAllToEveryoneCommand { get; }

        /// <summary>
        /// Visibility for the privilege list which is used to granularly
        /// define which roles can access which parts of an application.
        /// </summary>
        public bool IsShowingPrivileges
        {
            get
            {
                return _showPrivileges;
            }
            set
            {
                if (_showPrivileges != value)
                {
                    _showPrivileges = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the description of this application.
        /// </summary>
        public string Description => _privModel.Description;

        /// <summary>
        /// Indicates whether or not the Privilege Level can be further customized
        /// by the user.
        /// </summary>
        public bool HasConfiguredPrivileges => (Privileges.Count > 0);

        /// <summary>
        /// Gets the name of the application being configured.
        /// </summary>
        public string Name => _privModel.Name;

        /// <summary>
        /// State of the global access level for this application.
        /// </summary>
        public AuthzState State
        {
            get
            {
                return _state;
            }
            set
            {
                if (value != _state)
                {
                    _state = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// URI that clients should navigate to in order to use
        /// the application being configured.
        /// </summary>
        public string Link => new Uri(_serverUri, _privModel.Link).ToString();

        /// <summary>
        /// Visibility of the URI link.
        /// </summary>
        public bool LinkVisible => !string.IsNullOrEmpty(_privModel.Link);

        /// <summary>
        /// Further details about this application.
        /// </summary>
        public string LongDescription => _privModel.LongDescription;

        /// <summary>
        /// Visibility of further details
        /// </summary>
        public bool LongDescriptionVisible => !string.IsNullOrEmpty(_privModel.LongDescription);

        /// <summary>
        /// Gets the privileges available on this application. If there are no
        /// privileges, all clients are implicitly authorized to the entire
        /// application
        /// </summary>
        public IReadOnlyList<IAppPrivilegeViewModel> Privileges { get; }

        /// <summary>
        /// Sets the selection of all the privileges to the provided value.
        /// </summary>
        public void SelectAllPrivileges(bool selected)
        {
            foreach (var priv in _privileges)
            {
                priv.IsSelected = selected;
            }
        }
        #endregion
    }
}
