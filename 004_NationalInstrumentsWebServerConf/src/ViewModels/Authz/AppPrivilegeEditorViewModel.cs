/*
 * Edits role membership across one or more selected app privileges at once, showing each store
 * role as a PrincipalViewModel whose tri-state IsGranted sums up that role's membership over the
 * whole selection. InitEditor loads the privileges and works out each principal's starting state.
 * After that, changing a principal's IsGranted runs RolePropertyChanged, which adds or removes the
 * role in every privilege, normalizes built-in roles, and recomputes principals whose membership
 * changed as a side effect. The principal list follows the store's Roles through
 * CollectionChanged. The handler is detached around programmatic IsGranted writes so they do not
 * re-enter the edit logic.
 */
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    public class AppPrivilegeEditorViewModel : ViewModel, IAppPrivilegeEditorViewModel
    {
        private string _newRoleName;
        private int _numPrivileges;

        private readonly IRoleStoreViewModel _roleStore;

        private readonly ObservableSortedList<IRoleViewModel, PrincipalViewModel> _roles;

        private readonly List<IAppPrivilegeViewModel> _privileges;

        public AppPrivilegeEditorViewModel(IRoleStoreViewModel roleStore)
        {
            _roleStore = roleStore;

            _privileges = new List<IAppPrivilegeViewModel>();
            AddRoleCommand = new RelayCommand(DoAddRole, CanAddRole);

            // Principals built here are not yet subscribed to RolePropertyChanged; InitEditor
            // attaches the handler to each one as it processes a privilege.
            var principalDict = roleStore.Roles.Keys.ToDictionary(r => r, r => new PrincipalViewModel(r));
            _roles = new ObservableSortedList<IRoleViewModel, PrincipalViewModel>(principalDict, new RoleViewModelComparer());
            Roles = new ReadOnlyObservableSortedList<IRoleViewModel, PrincipalViewModel>(_roles);

            roleStore.Roles.CollectionChanged += StoreRolesCollectionChanged;
        }

        public ICommand AddRoleCommand { get; }

        /// <summary>
        /// Has no setter of its own, so the PrivilegeCount setter raises its change notification.
        /// </summary>
        public bool IsEditingMultiplePrivileges => PrivilegeCount > 1;

        public string NewRoleName
        {
            get { return _newRoleName; }
            set
            {
                if (_newRoleName != value)
                {
                    _newRoleName = value;
                    OnPropertyChanged(nameof(NewRoleName));
                }
            }
        }

        public int PrivilegeCount
        {
            get { return _numPrivileges; }
            private set
            {
                if (_numPrivileges != value)
                {
                    _numPrivileges = value;
                    OnPropertyChanged(nameof(PrivilegeCount));
                    OnPropertyChanged(nameof(IsEditingMultiplePrivileges));
                }
            }
        }

        public ReadOnlyObservableSortedList<IRoleViewModel, PrincipalViewModel> Roles { get; }

        public void InitEditor(IEnumerable<IAppPrivilegeViewModel> privileges)
        {
            List<IAppPrivilegeViewModel> requireUserPrivileges = null;

            // The same list is reused on every call; clearing it makes
            // UpdatePrincipalForAddedPrivilege see a count of zero for the first privilege and
            // reset state left by a previous call.
            _privileges.Clear();
            foreach (var privilege in privileges)
            {
                foreach (var principal in _roles.Values)
                {
                    // Detaching before the update keeps the IsGranted writes below from triggering
                    // edits, and pairing -= with += leaves exactly one subscription even on
                    // repeated InitEditor calls.
                    principal.PropertyChanged -= RolePropertyChanged;

                    // For example, a role in privileges A and B but not C ends as true with
                    // InitialPrivileges {A} after A, true with {A, B} after B, and null with
                    // HasPrivilegeSubset set after C.
                    UpdatePrincipalForAddedPrivilege(principal, privilege, privilege.Roles.Contains(principal.Principal));

                    principal.PropertyChanged += RolePropertyChanged;
                }

                // Added only after the inner loop, because UpdatePrincipalForAddedPrivilege checks
                // the list's count to detect the first privilege.
                _privileges.Add(privilege);
                if (privilege.RequireUser)
                {
                    requireUserPrivileges = requireUserPrivileges ?? new List<IAppPrivilegeViewModel>();
                    requireUserPrivileges.Add(privilege);
                }
            }
            PrivilegeCount = _privileges.Count;

            var everyone = _roles[_roleStore.EveryoneRole];

            // Mixed selection, where some privileges require a user and others do not: Everyone
            // can be granted only partially, and its description counts or names the privileges
            // that block it.
            if (requireUserPrivileges != null && requireUserPrivileges.Count != _privileges.Count)
            {
                everyone.CanGrant = true;
                everyone.CanOnlyGrantPartially = true;
                everyone.SetDisabledPrivileges(requireUserPrivileges, false);
            }
            else
            {
                //Either all privileges require users or none do. If none do, everyone can be a member.
                everyone.CanGrant = !_privileges[0].RequireUser;
                everyone.CanOnlyGrantPartially = false;
                // When every privilege requires a user, true makes the description say the role
                // cannot be granted to any of them; when none do, the list is null and the
                // description is cleared.
                everyone.SetDisabledPrivileges(requireUserPrivileges, true);
            }
        }

        /// <summary>
        /// Folds one privilege into a principal's running state: the first privilege sets IsGranted
        /// outright, and any later privilege that disagrees turns it into null.
        /// </summary>
        private void UpdatePrincipalForAddedPrivilege(PrincipalViewModel principal, IAppPrivilegeViewModel privilege,
                                                      bool granted)
        {
            if (_privileges.Count == 0)
            {
                //This is the first privilege. Don't add its members to the Principals, as they may be added back in a later privilege.
                principal.IsGranted = granted;
                principal.HasPrivilegeSubset = false;
                principal.InitialPrivileges.Clear();
            }
            else if (principal.IsGranted != granted)
            {
                //If our tristate value isn't consistent with the member state of this role, make it a tri-state value (`null` => true/false/both).
                principal.IsGranted = null;
                // Once null, later privileges cannot change it back, because null never equals
                // true or false in the comparison above.
                principal.HasPrivilegeSubset = true;
            }

            if (granted)
            {
                // InitialPrivileges is what RolePropertyChanged falls back to when IsGranted is
                // null, so each privilege keeps its original membership.
                principal.InitialPrivileges.Add(privilege);
            }
        }

        private bool CanAddRole()
        {
            return !string.IsNullOrWhiteSpace(_newRoleName);
        }

        private void DoAddRole()
        {
            // AddRole returns null when the name already exists, so the existing role is looked up
            // instead.
            var newRole = _roleStore.AddRole(_newRoleName) ?? _roleStore.RoleLookup[_newRoleName];
            // Setting IsGranted below fires RolePropertyChanged, which adds the role to every
            // edited privilege and removes built-in roles from them.
            var newRolePrincipal = _roles[newRole];

            //Newly added role becomes a member of all privileges.
            newRolePrincipal.IsGranted = true;
            NewRoleName = string.Empty;
        }

        /// <summary>
        /// Keeps each privilege either holding one built-in role alone or only non-built-in roles,
        /// and never empty. For example, granting a normal role to a privilege holding only a
        /// built-in role removes the built-in role, while granting a built-in role removes every
        /// other role. Every role removed or added is recorded in modifiedRoles.
        /// </summary>
        private void NormalizeRoles(IAppPrivilegeViewModel privilege, ISet<IRoleViewModel> modifiedRoles,
                                    IRoleViewModel addedBuiltInRole, bool removeBuiltInRoles)
        {
            //If we added a new builtin role, then remove everything else.
            if (addedBuiltInRole != null)
            {
                // The index is taken once up front; removing from the back leaves all lower
                // indexes unshifted, so it still points at the role being kept.
                var builtInRoleIndex = privilege.Roles.IndexOf(addedBuiltInRole);

                //Remove roles from back-to-front. This greatly reduces copying.
                for (var i = privilege.Roles.Count - 1; i >= 0; --i)
                {
                    if (i == builtInRoleIndex)
                        continue;

                    var removed = privilege.Roles[i];
                    privilege.RemoveRole(removed);
                    modifiedRoles.Add(removed);
                }
            }
            //Otherwise, if a normal (not built-in) role was granted, remove all built-in roles.
            else if (removeBuiltInRoles)
            {
                for (var i = privilege.Roles.Count - 1; i >= 0; --i)
                {
                    var role = privilege.Roles[i];
                    if (!role.IsBuiltIn)
                        continue;

                    privilege.RemoveRole(role);
                    modifiedRoles.Add(role);
                }
            }

            //If roles is reduced to zero (we removed core), then add admin again.
            if (privilege.Roles.Count == 0)
            {
                // Reached when removing a role emptied the privilege; Admins is put back and
                // recorded so its principal is refreshed too.
                var adminRole = _roleStore.AdminsRole;
                privilege.AddRole(adminRole);
                modifiedRoles.Add(adminRole);
            }
        }

        /// <summary>
        /// For each role whose membership changed, recomputes IsGranted across all edited
        /// privileges: true or false if consistent, null if mixed. Roles without a principal are
        /// skipped.
        /// </summary>
        private void UpdatePrincipalsAfterNormalization(ISet<IRoleViewModel> modifiedRoles)
        {
            foreach (var role in modifiedRoles)
            {
                if (!_roles.TryGetValue(role, out PrincipalViewModel principal))
                    continue;

                //If roles changed membership in privileges, update the principal, and make it enabled/disabled/tri-state.
                var first = true;
                principal.PropertyChanged -= RolePropertyChanged;

                foreach (var privilege in _privileges)
                {
                    var inPrivilege = privilege.Roles.Contains(role);
                    if (first)
                    {
                        first = false;
                        principal.IsGranted = inPrivilege;
                    }
                    else if (principal.IsGranted != inPrivilege)
                    {
                        principal.IsGranted = null;
                        // A mix has been found, so the remaining privileges cannot change the
                        // result.
                        break;
                    }
                }

                principal.PropertyChanged += RolePropertyChanged;
            }
        }

        /// <summary>
        /// Store items arrive as key/value pairs whose key is the role. A Replace runs both the add
        /// and the remove branch.
        /// </summary>
        private void StoreRolesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (KeyValuePair<IRoleViewModel, IRoleViewModel> kvp in e.NewItems)
                {
                    var newPrincipal = new PrincipalViewModel(kvp.Key);
                    // New principals are subscribed at once so a role added mid-edit, as in
                    // DoAddRole, can be toggled before the next InitEditor.
                    newPrincipal.PropertyChanged += RolePropertyChanged;

                    _roles.Add(kvp.Key, newPrincipal);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (KeyValuePair<IRoleViewModel, IRoleViewModel> kvp in e.OldItems)
                {
                    var removeIndex = _roles.IndexOfKey(kvp.Key);
                    //This should never be negative, but check it for sanity.
                    if (removeIndex >= 0)
                    {
                        _roles.Values[removeIndex].PropertyChanged -= RolePropertyChanged;
                        _roles.RemoveAt(removeIndex);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                //Unhook all in-case of a bug causing Reset actions to not clear all items.
                foreach (var role in _roles.Values)
                {
                    role.PropertyChanged -= RolePropertyChanged;
                }

                _roles.Clear();
            }
        }

        /// <summary>
        /// Reacts only to IsGranted changes; other principal properties, such as CanGrant or
        /// DisabledDescription, are ignored.
        /// </summary>
        private void RolePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var principal = sender as PrincipalViewModel;
            if (principal == null || e.PropertyName != nameof(PrincipalViewModel.IsGranted))
                return;

            var modifiedRoles = new HashSet<IRoleViewModel>();
            bool removeBuiltInRoles;
            IRoleViewModel builtInRole;
            // A built-in role is passed on as the role to keep alone; a normal role instead asks
            // NormalizeRoles to strip built-in roles.
            if (principal.Principal.IsBuiltIn)
            {
                builtInRole = principal.Principal;
                removeBuiltInRoles = false;
            }
            else
            {
                builtInRole = null;
                removeBuiltInRoles = true;
            }

            //First add the principal for all enabled (or already-enabled) privileges, and remove from disabled.
            foreach (var privilege in _privileges)
            {
                // Null restores original membership per privilege: with InitialPrivileges {A}, the
                // role is kept in A and removed from B.
                if (principal.IsGranted ?? principal.InitialPrivileges.Contains(privilege))
                {
                    // Everyone is not added itself; Users is added and normalized as the sole
                    // built-in role, which also removes Everyone, so Everyone's principal must be
                    // recomputed.
                    if (privilege.RequireUser && builtInRole != null && builtInRole.BuiltInType == BuiltInRoleType.Everyone)
                    {
                        //If we require users, and the principal is the everyone role, then add the users role as well.
                        //Note that the everyone role is now a user...
                        var users = _roleStore.UsersRole;
                        privilege.AddRole(users);
                        modifiedRoles.Add(users);

                        //We modified everyone to be a user, so we will need to update its principal state.
                        modifiedRoles.Add(builtInRole);
                        NormalizeRoles(privilege, modifiedRoles, users, removeBuiltInRoles);
                    }
                    else
                    {
                        //Otherwise, just add the role normally.
                        privilege.AddRole(principal.Principal);
                        NormalizeRoles(privilege, modifiedRoles, builtInRole, removeBuiltInRoles);
                    }
                }
                else
                {
                    // A removal passes no built-in role and no stripping, so only the
                    // empty-privilege fallback in NormalizeRoles can apply.
                    privilege.RemoveRole(principal.Principal);
                    NormalizeRoles(privilege, modifiedRoles, null, false);
                }
            }

            UpdatePrincipalsAfterNormalization(modifiedRoles);
        }
    }
}
