using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings
{
    /// <summary>
    ///   Represents either a Window user or group name or SID mapping.
    /// </summary>
    internal class WindowsObjectMappingViewModel : RoleMappingViewModel
    {
        private readonly bool _newMapping;
        private readonly IAuthenticationSettingsViewModel _authn;
        private readonly IWindowsObjectFactory _factory;
        private readonly IApplicationNotifier _notifier;
        private readonly IRoleViewModel _role;

        private ICommitIssueHandle _emptyNameIssue;
        private bool _isDefaultValue;
        private string _name;
        private WindowsObject _object;

        #region Constructors

        /// <summary>
        ///   Initialize a new instance of the <see cref="WindowsObjectMappingViewModel"/> class that
        ///   represents as existing mapping.
        /// </summary>
        /// <param name="mapping">
        ///   The database entity that contains mapping information.
        /// </param>
        /// <param name="role">
        ///   An interface used to add new mappings.
        /// </param>
        /// <param name="authn">
        ///   The shared authentication settings view-model.
        /// </param>
        /// <param name="factory">
        ///   The Window object factory to use when attempting to lookup the object.
        /// </param>
        /// <param name="notifier">
        ///   The application notifier that should be attached to this view-model.
        /// </param>
        public WindowsObjectMappingViewModel(
            Mapping mapping,
            IRoleViewModel role,
            IAuthenticationSettingsViewModel authn,
            IWindowsObjectFactory factory,
            IApplicationNotifier notifier)
            : base(mapping, null)
        {
            _role = role;
            _authn = authn;
            _factory = factory;
            _isDefaultValue = true;
            _notifier = notifier;

            // The handler is never unsubscribed, even in Dispose, so the authentication view-model
            // keeps this instance referenced for as long as it lives.
            _authn.PropertyChanged += AuthnPropertyChanged;

            if (mapping.MappingType == MappingType.WindowsGroupName)
            {
                _name = mapping.MappingArg;
                UpdateWarning();
            }
            else if (mapping.MappingType == MappingType.WindowsGroup
                  || mapping.MappingType == MappingType.WindowsUser)
            {
                // User and group mappings store a SID, which is resolved here so that a readable
                // name and the link status can be shown.
                UpdateObject(mapping.MappingArg);
            }
            else
            {
                string argName = nameof(mapping);
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    "Mapping type {0} is not valid for Windows object mappings",
                    mapping.MappingType);
                throw new ArgumentException(message, argName);
            }

            BrowseCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(DoBrowse);
        }

        /// <summary>
        ///   Initialize a new instance of the <see cref="WindowsObjectMappingViewModel"/> class that
        ///   represents a new mapping.
        /// </summary>
        /// <param name="type">
        ///   Indicators whether mapping will represent a user or group mapping.
        /// </param>
        /// <param name="role">
        ///   An interface used to add new mappings.
        /// </param>
        /// <param name="authn">
        ///   The shared authentication settings view-model.
        /// </param>
        /// <param name="factory">
        ///   The Window object factory to use when attempting to lookup the object.
        /// </param>
        public WindowsObjectMappingViewModel(
            MappingType type,
            IRoleViewModel role,
            IAuthenticationSettingsViewModel authn,
            IWindowsObjectFactory factory)
            : base(type)
        {
            _role = role;
            _authn = authn;
            _factory = factory;

            _newMapping = true;
            _isDefaultValue = true;

            _authn.PropertyChanged += AuthnPropertyChanged;

            BrowseCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(DoBrowse);
            UpdateWarning();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///   Gets the command to browse for a Windows user or group.
        /// </summary>
        public ICommand BrowseCommand { get; }

        /// <summary>
        ///   Gets a value indicating whether the name can be entered by the administrator.
        /// </summary>
        /// <remarks>
        ///   If <code>true</code>, it indicates that the use is allows to enter a string
        ///   representing the user or group name rather than just linking to an existing one.  If
        ///   <code>false</code>, then only linking is allowed.
        /// </remarks>
        public bool CanEnterName => _newMapping || _object == null;

        /// <summary>
        ///   Gets a value indicating whether the mapping has been linked to an object.
        /// </summary>
        public bool HasObject => _object != null;

        /// <summary>
        ///   Gets a value indicating whether the mapping is linked to an object that cannot be
        ///   retrieved.
        /// </summary>
        public bool IsObjectMissing => _object != null
            && _object.ObjectType == WindowsObjectType.NotSet;

        /// <inheritdoc />
        public override bool IsValid => _object != null || !string.IsNullOrWhiteSpace(_name);

        /// <inheritdoc />
        public override bool HasErrors => !_isDefaultValue && !IsValid;

        /// <summary>
        ///   Gets a string indicating the status when no linked to an object or not pointing to an
        ///   existing object.
        /// </summary>
        public string LinkedStatus
        {
            get
            {
                if (_object == null)
                {
                    return null;
                }

                switch (_object.ObjectType)
                {
                    case WindowsObjectType.Group:
                        return Resources.WindowsMappingLinkedToGroup;

                    case WindowsObjectType.User:
                        return Resources.WindowsMappingLinkedToUser;

                    default:
                        // An object that can no longer be found has no type of its own, so the
                        // stored mapping type decides whether it is described as a user or as a
                        // group.
                        bool isUser = MappingType == MappingType.WindowsUser;
                        return isUser
                            ? Resources.WindowsMappingUnlinkedFromUser
                            : Resources.WindowsMappingUnlinkedFromGroup;
                }
            }
        }

        /// <summary>
        ///   Gets or sets the user or group name used in mapping or empty string if a browse
        ///   operation was executed.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    // Typing a name drops any linked object and turns the row into a name mapping,
                    // which also makes CanEnterName true again.
                    _object = null;

                    // After the first edit, an empty name is reported as an error; before it, a
                    // blank new row shows no error.
                    _isDefaultValue = false;
                    MappingType = MappingType.WindowsGroupName;
                    MappingArg = value;

                    base.OnPropertyChanged(nameof(Name));
                    base.OnPropertyChanged(nameof(CanEnterName));
                    base.OnPropertyChanged(nameof(HasObject));
                    base.OnPropertyChanged(nameof(IsObjectMissing));
                    base.OnPropertyChanged(nameof(IsValid));
                    base.OnPropertyChanged(nameof(LinkedStatus));

                    // The notifier is null for new rows, so only existing mappings mark the role
                    // store as modified and track commit issues.
                    _notifier?.OnModelChanged(StoreTypes.Roles, false);
                    UpdateIssue();
                    UpdateWarning();
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public override void Clear()
        {
            // Setting Name clears _isDefaultValue, so it is restored afterwards to hide the
            // empty-name error, and ErrorsChanged is raised so the view drops the error it was
            // showing.
            Name = string.Empty;
            _isDefaultValue = true;
            OnErrorsChanged(nameof(Name));
        }

        /// <inheritdoc />
        public override Mapping CreateMapping()
        {
            // A typed name is resolved at save time; if it names an existing user or group it is
            // saved as a SID mapping of that type, otherwise the name mapping from the base class
            // is kept as is.
            if (MappingType == MappingType.WindowsGroupName)
            {
                WindowsObject newItem = _factory.GetObjectFromName(MappingArg);
                if (newItem != null)
                {
                    switch (newItem.ObjectType)
                    {
                        case WindowsObjectType.Group:
                            return new Mapping(MappingType.WindowsGroup, newItem.Sid);

                        case WindowsObjectType.User:
                            return new Mapping(MappingType.WindowsUser, newItem.Sid);
                    }
                }
            }

            return base.CreateMapping();
        }

        /// <inheritdoc />
        public override void Dispose() => _emptyNameIssue?.Dispose();

        /// <inheritdoc />
        public override IEnumerable GetErrors(string propertyName)
        {
            if (HasErrors && propertyName == nameof(Name))
            {
                yield return Resources.WindowsMappingInvalid;
            }
        }

        #endregion Methods

        #region Private Methods

        private void AuthnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IAuthenticationSettingsViewModel.IsWindowsProviderEnabled))
            {
                UpdateWarning();
            }
        }

        private void DoBrowse()
        {
            if (!_authn.IsWindowsProviderEnabled)
            {
                bool continueAnyway = false;
                RoleStoreMessages.ShowWindowsProviderDisabledPrompt.Send(
                    (bool result) => continueAnyway = result,
                    null);

                if (!continueAnyway)
                {
                    return;
                }
            }

            bool includeLocal, includeDomain, restrictToJoinedDomain;
            switch (_authn.WindowsMode)
            {
                case WindowsAuthnMode.All:
                    includeLocal = true;
                    includeDomain = true;
                    restrictToJoinedDomain = false;
                    break;

                case WindowsAuthnMode.SingleDomain:
                    // Local accounts are offered only when the machine is not in a domain.
                    includeLocal = !_authn.IsMachineInDomain;
                    includeDomain = true;
                    restrictToJoinedDomain = _authn.RequiredDomain == _authn.MachineDomain;
                    break;

                case WindowsAuthnMode.LocalOnly:
                    includeLocal = true;
                    includeDomain = false;
                    restrictToJoinedDomain = false;
                    break;

                default:
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "Invalid mode {0} configured for Windows authentication",
                        _authn.WindowsMode);
                    throw new InvalidOperationException(message);
            }

            // A notifier is passed only by the existing-mapping constructor, so a new mapping row
            // (no notifier) may pick several accounts and hands them to the role, while an
            // existing row links exactly one account to itself.
            bool allowMultiSelect = _notifier == null;

            string[] sids = null;
            RoleStoreMessages.BrowseForWindowObjects.Send(
                allowMultiSelect,
                includeLocal,
                includeDomain,
                restrictToJoinedDomain,
                (string[] selected) => sids = selected,
                null);

            // A cancelled or empty selection leaves sids null or empty, and nothing is changed.
            if (sids?.Length > 0)
            {
                if (allowMultiSelect)
                {
                    var mappings = new Mapping[sids.Length];
                    for (int i = 0; i < sids.Length; ++i)
                    {
                        WindowsObject selectedItem = _factory.GetObjectFromSid(sids[i]);
                        // Any object type other than User, including a missing or unresolved
                        // object, is stored as a group mapping.
                        MappingType mappingType = selectedItem.ObjectType == WindowsObjectType.User
                            ? MappingType.WindowsUser
                            : MappingType.WindowsGroup;

                        mappings[i] = new Mapping(mappingType, selectedItem.Sid);
                    }

                    _role.AddNewMappings(mappings);
                }
                else
                {
                    // UpdateObject replaces the typed name with "DOMAIN\name", or with the raw SID
                    // when the account cannot be resolved, so Name is raised below even though its
                    // setter was not used.
                    UpdateObject(sids[0]);

                    _isDefaultValue = false;
                    // The mapping is stored by SID rather than by name, which lets it survive
                    // renames of the account.
                    MappingType = _object.ObjectType == WindowsObjectType.User
                        ? MappingType.WindowsUser
                        : MappingType.WindowsGroup;

                    MappingArg = _object.Sid;

                    base.OnPropertyChanged(nameof(CanEnterName));
                    base.OnPropertyChanged(nameof(Name));
                    base.OnPropertyChanged(nameof(HasObject));
                    base.OnPropertyChanged(nameof(IsObjectMissing));
                    base.OnPropertyChanged(nameof(IsValid));
                    base.OnPropertyChanged(nameof(LinkedStatus));

                    // Browsing clears the default state, so an earlier validation error on Name
                    // must be re-evaluated.
                    OnErrorsChanged(nameof(Name));

                    _notifier?.OnModelChanged(StoreTypes.Roles, false);
                    UpdateIssue();
                }
            }
        }

        /// <summary>
        /// Keeps at most one "must provide mapping" commit issue open: it is opened when the
        /// mapping becomes invalid and closed once it is valid again. With no notifier, no issue is
        /// ever created.
        /// </summary>
        private void UpdateIssue()
        {
            if (IsValid && _emptyNameIssue != null)
            {
                _emptyNameIssue.Close();
                _emptyNameIssue = null;
            }
            else if (!IsValid && _emptyNameIssue == null)
            {
                _emptyNameIssue = _notifier?.CreateCommitIssue(
                    CommitIssue.MustProvideGroupMapping,
                    StoreTypes.Roles);
            }
        }

        private void UpdateObject(string sid)
        {
            _object = _factory.GetObjectFromSid(sid);

            // Only resolved users and groups have a domain and name to show; an unresolved SID is
            // shown as is.
            if (_object.ObjectType == WindowsObjectType.Group
             || _object.ObjectType == WindowsObjectType.User)
            {
                _name = _object.Domain + "\\" + _object.Name;
            }
            else
            {
                _name = _object.Sid;
            }

            UpdateWarning();
        }

        /// <summary>
        /// Order of precedence: a disabled Windows provider outranks everything; an unlinked name
        /// is warned about only for existing mappings; then a linked account that can no longer be
        /// found shows its unlinked status.
        /// </summary>
        private void UpdateWarning()
        {
            bool hasNotifier = _notifier != null;
            if (!_authn.IsWindowsProviderEnabled)
            {
                Warning = Resources.WindowsAuthNotEnabledWarning;
            }
            else if (hasNotifier && !HasObject)
            {
                Warning = Resources.WindowsMappingUnlinkedWarning;
            }
            else if (IsObjectMissing)
            {
                // LinkedStatus returns the "unlinked from user/group" text here, because
                // ObjectType is NotSet.
                Warning = LinkedStatus;
            }
            else
            {
                Warning = null;
            }
        }

        #endregion Private Methods
    }
}
