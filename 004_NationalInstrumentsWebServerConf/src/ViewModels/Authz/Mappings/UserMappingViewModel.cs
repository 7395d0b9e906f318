using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings
{
	/// <summary> A view model for viewing or editing a role mapping to a specific user. </summary>
	internal sealed class UserMappingViewModel : RoleMappingViewModel
	{
		/// <summary> Initializes a new instance of the <see cref="UserMappingViewModel"/> class to be used as a creator. </summary>
		/// <param name="role">The role to which this mapping will belong.</param>
		/// <param name="authn">Authentication settings view model.</param>
		public UserMappingViewModel(IRoleViewModel role, IAuthenticationSettingsViewModel authn)
			: base(MappingType.User)
		{
			_role = role;
			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			_authn.ServerUsers.CollectionChanged += ValidUsersChanged;
			// Creators are always editable.
			CanEdit = true;
			UpdateWarning();
		}

		/// <summary> Initializes a new instance of the <see cref="UserMappingViewModel"/> class backed by the specified <see cref="Mapping"/>. </summary>
		public UserMappingViewModel(Mapping mapping, IRoleViewModel role, IAuthenticationSettingsViewModel authn, IApplicationNotifier notifier)
			: this(mapping, role, authn, notifier, CheckIfAdmin(mapping, role))
		{
		}

		/// <summary> Initializes a new instance of the <see cref="UserMappingViewModel"/> class. </summary>
		/// <param name="mapping">The backing mapping instance.</param>
		/// <param name="role">The role to which this mapping will belong.</param>
		/// <param name="authn">Authentication settings view model.</param>
		/// <param name="notifier">A notification service in which to report issues.</param>
		/// <param name="isAdmin">Whether this mapping is configured so that a client authorized only because of the mapping gets full admin privileges current and future (e.g. the mapping is to a file provider user named "admin").</param>
		private UserMappingViewModel(Mapping mapping, IRoleViewModel role, IAuthenticationSettingsViewModel authn, IApplicationNotifier notifier, bool isAdmin)
			: base(mapping, isAdmin ? Resources.AdminUserMappingDescription : null)
		{
			_notifier = notifier;
			_role = role;
			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			_authn.ServerUsers.CollectionChanged += ValidUsersChanged;
			UpdateWarning();
			// CanEdit is get-only, so this is fixed for the lifetime of the view model. The admin
			// mapping can then never be removed through RemoveMappingCommand.
			CanEdit = !isAdmin;
		}

		/// <inheritdoc />
		public override bool CanEdit { get; }

		/// <inheritdoc />
		public override bool IsValid => !string.IsNullOrWhiteSpace(MappingArg);

		/// <inheritdoc />
		public override bool HasErrors => !_isDefaultValue && !IsValid;

		/// <summary> Gets or sets the user name of the mapping. </summary>
		public string Name
		{
			get => MappingArg;

			set
			{
				if (MappingArg != value)
				{
					MappingArg = value;
					_isDefaultValue = false;
					OnPropertyChanged(nameof(Name));

					_notifier?.OnModelChanged(StoreTypes.Roles, false);

					if (IsValid && _emptyArgIssue != null)
					{
						_emptyArgIssue.Close();
						_emptyArgIssue = null;
					}
					else if (!IsValid && _emptyArgIssue == null)
					{
						// Only a blank name opens an issue. A name that is missing from
						// ServerUsers only produces a warning.
						_emptyArgIssue = _notifier?.CreateCommitIssue(CommitIssue.MustProvideUserMapping, StoreTypes.Roles);
					}

					// The name is checked against ServerUsers again, so a rename can set or clear
					// the missing-user warning.
					UpdateWarning();
				}
			}
		}

		/// <inheritdoc />
		public override void Clear()
		{
			Name = string.Empty;
			_isDefaultValue = true;
			OnErrorsChanged(nameof(Name));
		}

		/// <inheritdoc />
		public override IEnumerable GetErrors(string propertyName)
		{
			if (HasErrors && propertyName == nameof(Name))
			{
				yield return Resources.MappingValueInvalid;
			}
		}

		/// <inheritdoc />
		public override void Dispose() => _emptyArgIssue?.Dispose();

		/// <summary> Determines if a user mapping is "admin" to the "Admins" role. This should be a special case where possible--the mapping is not editable and does not typically appear as an existing users, and the "admin" file provider account cannot be disabled. </summary>
		private static bool CheckIfAdmin(Mapping mapping, IRoleViewModel role)
		{
			// The match is exact and case-sensitive, and applies only on the Admins role. For
			// example "admin" matches but "Admin" does not, and "admin" on Users does not.
			return role.BuiltInType == BuiltInRoleType.Admins
				&& mapping.MappingArg == "admin";
		}

		/// <summary> Called when the authentication settings view model raises property changed. </summary>
		private void AuthnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the file provider flag matters here. Changes to ServerUsers arrive through the
			// collection subscription.
			if (e.PropertyName == nameof(IAuthenticationSettingsViewModel.IsFileProviderEnabled))
			{
				UpdateWarning();
			}
		}

		/// <summary> Updates <see cref="Warning"/> for whether the given username is part of the file provider or the file provider is enabled at all. </summary>
		private void UpdateWarning()
		{
			// A disabled file provider takes precedence over a missing user. A blank name gets no
			// warning because the empty-name error already covers it.
			if (!_authn.IsFileProviderEnabled)
			{
				Warning = Resources.FileUsersNotEnabledWarning;
			}
			else if (string.IsNullOrWhiteSpace(MappingArg) || _authn.ServerUsers.Contains(MappingArg))
			{
				Warning = null;
			}
			else
			{
				// A name that is not in ServerUsers gets this warning with the name filled in.
				Warning = string.Format(Resources.FileUserMissingWarning_User, MappingArg);
			}
		}

		/// <summary> Called when the ServerUsers collection changes, to re-evaluate warnings. </summary>
		private void ValidUsersChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Any change to ServerUsers, including adding the missing user, re-evaluates the
			// warning.
			UpdateWarning();
		}

		private readonly IRoleViewModel _role;
		private bool _isDefaultValue = true;
		private ICommitIssueHandle _emptyArgIssue;
		private readonly IApplicationNotifier _notifier;
		private readonly IAuthenticationSettingsViewModel _authn;
	}
}
