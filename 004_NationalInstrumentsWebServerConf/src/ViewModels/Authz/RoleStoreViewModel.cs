/*
 * Wraps the role store for the UI: one RoleViewModel per stored role, kept in a sorted observable
 * list and an Id-keyed dictionary, with adds and deletes mirrored into the store's Roles. Each
 * role's RoleDeleted and PropertyChanged events are subscribed, so a deletion or a warning change
 * updates the collections and the combined HasWarnings flag. Each add or delete is reported to the
 * notifier, and Dispose disposes every role view model.
 */
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    internal class RoleStoreViewModel : ViewModel, IRoleStoreViewModel, IDisposable
    {
        private bool _hasWarnings;
        private string _newRoleName;
        private IRoleViewModel _selectedRole;

        private readonly IRoleMappingViewModelFactory _factory;
        private readonly IApplicationNotifier _notifier;
        private readonly IRoleStore _store;

        /// <summary>
        /// _roles, _roleDict and _store.Roles are changed together on each add and delete so all
        /// three stay in step.
        /// </summary>
        private readonly ObservableSortedList<IRoleViewModel> _roles;
        private readonly Dictionary<string, IRoleViewModel> _roleDict;

        public RoleStoreViewModel(IRoleStore store, IRoleMappingViewModelFactory factory, IApplicationNotifier notifier)
        {
            _store = store;
            _factory = factory;
            _notifier = notifier;

            _roles = new ObservableSortedList<IRoleViewModel>(new RoleViewModelComparer());

            Roles = new ReadOnlyObservableSortedList<IRoleViewModel>(_roles);
            AddRoleCommand = new RelayCommand(DoAddRole, CanAddRole);

            _roleDict = new Dictionary<string, IRoleViewModel>();
            foreach (var role in _store.Roles.Values)
            {
                var vm = new RoleViewModel(role, _factory, _notifier);
                _roles.Add(vm);
                _roleDict.Add(vm.Id, vm);

                // Writes the field directly, so no change notification is raised during
                // construction.
                _hasWarnings |= vm.HasWarnings;

                vm.RoleDeleted += OnRoleDeleted;
                vm.PropertyChanged += OnRolePropertyChanged;
            }

            // First role in sort order, or null when the store has no roles.
            _selectedRole = Roles.Keys.FirstOrDefault();
        }

        public ReadOnlyObservableSortedList<IRoleViewModel> Roles { get; }

        public string NewRoleName
        {
            get { return _newRoleName; }
            set
            {
                if (value == _newRoleName) return;

                _newRoleName = value;
                OnPropertyChanged(nameof(NewRoleName));
            }
        }

        public IReadOnlyDictionary<string, IRoleViewModel> RoleLookup => _roleDict;

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if the store's built-in role has no
        /// view model; the same holds for EveryoneRole and UsersRole.
        /// </summary>
        public IRoleViewModel AdminsRole => _roleDict[_store.AdminsRole.Id];

        public IRoleViewModel EveryoneRole => _roleDict[_store.EveryoneRole.Id];

        public bool HasWarnings
        {
            get { return _hasWarnings; }
            private set
            {
                if (_hasWarnings != value)
                {
                    _hasWarnings = value;
                    OnPropertyChanged(nameof(HasWarnings));
                }
            }
        }

        public IRoleViewModel UsersRole => _roleDict[_store.UsersRole.Id];

        public ICommand AddRoleCommand { get; }

        /// <summary>
        /// Returns null for an existing name, so callers must handle that. Unlike CanAddRole, it
        /// does not reject names containing ':'.
        /// </summary>
        public IRoleViewModel AddRole(string name)
        {
            //If the role exists, skip it.
            if (_roleDict.ContainsKey(name)) return null;

            var role = new Role(name, string.Empty, null, BuiltInRoleType.None, canHaveMappings: true);
            var vm = new RoleViewModel(role, _factory, _notifier);
            _roles.Add(vm);
            _roleDict.Add(role.Id, vm);
            _store.Roles.Add(role.Id, role);
            HasWarnings |= vm.HasWarnings;

            vm.RoleDeleted += OnRoleDeleted;
            vm.PropertyChanged += OnRolePropertyChanged;

            // Opens the new role's mappings so it can be configured right away.
            vm.IsShowingMappings = true;

            _notifier.OnModelChanged(StoreTypes.Roles, false);

            return vm;
        }

        private bool CanAddRole()
        {
            // The add command is disabled for blank names, duplicates and names containing ':'.
            return !string.IsNullOrWhiteSpace(NewRoleName) &&
                   !_roleDict.ContainsKey(NewRoleName) &&
                   !NewRoleName.Contains(':');
        }

        private void DoAddRole()
        {
            // CanAddRole has already ruled out a duplicate, so AddRole returns a view model here
            // rather than null.
            AddRole(NewRoleName).IsEditingDescription = true;
            NewRoleName = null;
        }

        private void OnRoleDeleted(object sender, EventArgs e)
        {
            var role = sender as IRoleViewModel;
            if (role == null) return;

            _roles.Remove(role);
            _roleDict.Remove(role.Id);
            _store.Roles.Remove(role.Id);

            // Unhooked before Dispose so this store no longer reacts to the removed role.
            role.RoleDeleted -= OnRoleDeleted;
            role.PropertyChanged -= OnRolePropertyChanged;

            // Only a role that had warnings can change the combined flag, so others skip the
            // rescan.
            if (role.HasWarnings)
            {
                UpdateWarnings();
            }

            role.Dispose();

            _notifier.OnModelChanged(StoreTypes.Roles, false);
        }

        private void OnRolePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IRoleViewModel.HasWarnings))
            {
                UpdateWarnings();
            }
        }

        public void Dispose()
        {
            foreach (var role in _roles)
            {
                // _roles enumerates key/value pairs, so Key is the role view model.
                role.Key.Dispose();
            }
        }

        private void UpdateWarnings()
        {
            // Rescans every role, so one role clearing its warnings does not clear the flag while
            // another still has some.
            HasWarnings = _roles.Values.Any(r => r.HasWarnings);
        }
    }
}
