using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using System.Collections.Generic;
using System.Diagnostics;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// In the debugger, shows the granted state and role id instead of the type name.
    /// </summary>
    [DebuggerDisplay("{DebuggerString,nq}")]
    public class PrincipalViewModel : ViewModel
    {
        private bool _canGrant;
        private bool? _granted;
        private bool _hasSubset;
        private bool _onlySubset;
        private string _disabledDescription;

        /// <summary>
        /// A new principal starts as grantable, not granted and not partial.
        /// </summary>
        public PrincipalViewModel(IRoleViewModel principal)
        {
            _canGrant = true;
            _granted = false;
            _onlySubset = false;
            Principal = principal;
            InitialPrivileges = new HashSet<IAppPrivilegeViewModel>();
        }

        /// <summary>
        /// True if the principal can be granted membership in the selected privileges, otherwise false.
        /// </summary>
        /// <remarks>Setting CanGrant to false is recommended only if it is guaranteed <see cref="IsGranted"/> will
        /// be false for all uses.</remarks>
        public bool CanGrant
        {
            get { return _canGrant; }
            set
            {
                if (_canGrant != value)
                {
                    _canGrant = value;
                    OnPropertyChanged(nameof(CanGrant));
                }
            }
        }

        /// <summary>
        /// Returns true if the selected set of privileges do not allow for
        /// <see cref="IsGranted"/> to be true.
        /// </summary>
        public bool CanOnlyGrantPartially
        {
            get { return _onlySubset; }
            set
            {
                if (_onlySubset != value)
                {
                    _onlySubset = value;
                    OnPropertyChanged(nameof(CanOnlyGrantPartially));
                }
            }
        }

        /// <summary>
        /// When set, provides string fragment regarding what privileges prevent the principal from being
        /// granted membership and why.
        /// </summary>
        public string DisabledDescription
        {
            get { return _disabledDescription; }
            private set
            {
                if (_disabledDescription != value)
                {
                    _disabledDescription = value;
                    OnPropertyChanged(nameof(DisabledDescription));
                }
            }
        }

        /// <summary>
        /// Returns true if only a subset of selected privileges have this role as members.
        /// </summary>
        public bool HasPrivilegeSubset
        {
            get { return _hasSubset; }
            set
            {
                if (_hasSubset != value)
                {
                    _hasSubset = value;
                    OnPropertyChanged(nameof(HasPrivilegeSubset));
                }
            }
        }

        /// <summary>
        /// If true, all privileges will re-add this privilege when editor changes are saved.
        /// If false, it is removed from all privileges when editor changes are saved.
        /// If null, the privilege is in a state where it is a member of some privileges but not others,
        /// and may be updated to either true or false.
        /// 
        /// A tristate boolean is used both for final output, and to store joined state throughout processing.
        /// </summary>
        public bool? IsGranted
        {
            get { return _granted; }
            set
            {
                if (_granted != value)
                {
                    _granted = value;
                    OnPropertyChanged(nameof(IsGranted));
                }
            }
        }

        /// <summary>
        /// Indicates which privileges initially had this role as a member. Seperate set from
        /// IsGranted to reduce allocations during UI interaction.
        /// </summary>
        public HashSet<IAppPrivilegeViewModel> InitialPrivileges { get; }

        /// <summary>
        /// The role acting as the reference point for the tri-state bool.
        /// </summary>
        public IRoleViewModel Principal { get; }

        /// <summary>
        /// Sets the note explaining why the role cannot be granted. A null or empty collection
        /// clears it. One privilege is named in the note. Several privileges give the general note
        /// when isAllPrivileges is set, and otherwise the count, for example 2.
        /// </summary>
        public void SetDisabledPrivileges(IReadOnlyCollection<IAppPrivilegeViewModel> privileges, bool isAllPrivileges)
        {
            if (privileges == null || privileges.Count == 0)
            {
                DisabledDescription = null;
                return;
            }

            if (privileges.Count == 1)
            {
                // Enumerable.First is used because IReadOnlyCollection has no indexer.
                DisabledDescription = string.Format(Resources.CannotBeGrantedNote_Role_Privilege, Principal.Id, System.Linq.Enumerable.First(privileges).Description);
            }
            else if (isAllPrivileges)
            {
                DisabledDescription = string.Format(Resources.CannotBeGrantedAnyNote_Role, Principal.Id);
            }
            else
            {
                DisabledDescription = string.Format(Resources.CannotBeGrantedNote_Role_Count, Principal.Id, privileges.Count);
            }
        }

        private string DebuggerString => $"Granted = {_granted}, Principal = {Principal.Id}";
    }
}
