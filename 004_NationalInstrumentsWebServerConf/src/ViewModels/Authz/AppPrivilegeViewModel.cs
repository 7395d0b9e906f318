using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using System.Collections.Generic;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Wraps a Privilege model and mirrors its role ids as sorted role view models, always keeping
    /// at least one role.
    /// </summary>
    public sealed class AppPrivilegeViewModel : ViewModel, IAppPrivilegeViewModel
    {
        private bool _editorOpen;
        private bool _selected;

        private readonly Privilege _model;
        private readonly IApplicationNotifier _notifier;
        private readonly IRoleStoreViewModel _roleStore;

        //Keep the list of roles sorted for nice display.
        private readonly ObservableSortedList<IRoleViewModel> _roles;

        public AppPrivilegeViewModel(Privilege privilege, IRoleStoreViewModel roleStore,
                                     IAppPrivilegeEditorViewModel editor, IApplicationNotifier notifier)
        {
            _model = privilege;
            _notifier = notifier;
            _roleStore = roleStore;
            Editor = editor;

            _roles = new ObservableSortedList<IRoleViewModel>(new RoleViewModelComparer());

            List<string> missingRoles = null;
            // Role ids that are not in the store are removed from the passed Privilege model
            // itself, not just skipped.
            foreach (var role in privilege.Roles)
            {
                if (roleStore.RoleLookup.TryGetValue(role, out var roleVm))
                {
                    _roles.Add(roleVm);
                }
                else
                {
                    //Purge bad data. Defer removal until iteration finished, then.
                    missingRoles = missingRoles ?? new List<string>();
                    missingRoles.Add(role);
                }
            }

            //remove bad entries
            if (missingRoles != null)
            {
                // Removal is deferred to this loop because changing the collection during the
                // foreach above would throw.
                foreach (var badRole in missingRoles)
                {
                    privilege.Roles.Remove(badRole);
                }
            }

            // This can raise OnModelChanged while the object is still being constructed.
            AddAdminsIfNeeded();

            Roles = new ReadOnlyObservableSortedList<IRoleViewModel>(_roles);

            //Attach observers _after_ constructing so we add silently.
            foreach (var role in _roles.Keys)
            {
                role.RoleDeleted += OnRoleDeleted;
            }
        }

        #region IAppPrivilegeViewModel Members

        public void AddRole(IRoleViewModel role)
        {
            // A false result means the id is already present. Returning early avoids a duplicate
            // view entry, a second RoleDeleted subscription and a spurious change notification.
            if (!_model.Roles.Add(role.Id)) return;

            _roles.Add(role);
            role.RoleDeleted += OnRoleDeleted;

            _notifier.OnModelChanged(StoreTypes.Privileges, false);
        }

        public void RemoveRole(IRoleViewModel role)
        {
            if (!_model.Roles.Remove(role.Id)) return;

            _roles.Remove(role);
            role.RoleDeleted -= OnRoleDeleted;

            _notifier.OnModelChanged(StoreTypes.Privileges, false);
        }

        /// <summary>
        /// Default role ids that are missing from the store are skipped; if none remain,
        /// administrators are added.
        /// </summary>
        public void ResetToDefaults()
        {
            _model.Roles.Clear();
            _roles.Clear();
            foreach (var role in _model.Defaults.Roles)
            {
                if (_roleStore.RoleLookup.TryGetValue(role, out var defaultRole))
                {
                    _model.Roles.Add(defaultRole.Id);
                    _roles.Add(defaultRole);
                }
            }

            // Fail safe - make sure we didn't remove _all_ roles/administrators
            AddAdminsIfNeeded();

            _notifier.OnModelChanged(StoreTypes.Privileges, false);
        }

        #endregion IAppPrivilegeViewModel Members

        private void AddAdminsIfNeeded()
        {
            //If the privilege has no roles at all, force admins to have this privilege.
            if (_roles.Count == 0)
            {
                var adminRole = _roleStore.AdminsRole;
                _model.Roles.Add(adminRole.Id);
                _roles.Add(adminRole);
                _notifier.OnModelChanged(StoreTypes.Privileges, false);
            }
        }

        #region Event Handlers

        /// <summary>
        /// If the deleted role was the last one, administrators take its place.
        /// </summary>
        private void OnRoleDeleted(object sender, System.EventArgs e)
        {
            RemoveRole((IRoleViewModel) sender);
            AddAdminsIfNeeded();
        }
        #endregion

        #region IAppPrivilegeViewModel properties

        //Model-based Members
        public string Id => _model.Id;

        //This description should never change.
        public string Description => _model.Description;

        public IAppPrivilegeEditorViewModel Editor { get; }
        public bool RequireUser => _model.RequireUser;

        //Viewmodel wrapper
        public ReadOnlyObservableSortedList<IRoleViewModel> Roles { get; }

        public bool IsSelected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsEditorOpen
        {
            get { return _editorOpen; }
            set
            {
                if (_editorOpen != value)
                {
                    _editorOpen = value;
                    OnPropertyChanged(nameof(IsEditorOpen));
                }
            }
        }
        #endregion
    }
}
