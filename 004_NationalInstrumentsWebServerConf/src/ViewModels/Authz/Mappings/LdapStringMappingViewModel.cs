using System.Collections;
using System.ComponentModel;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings
{
	/// <summary> A view model for viewing or editing a role mapping based on a single kind of arg. Suitable for mapping that take one string value, including LDAP Groups and Users. </summary>
	internal sealed class LdapStringMappingViewModel : RoleMappingViewModel
	{
		/// <summary> Initializes a new instance of the <see cref="LdapStringMappingViewModel"/> class backed by the specified <see cref="Mapping"/>. </summary>
		/// <param name="mapping">The backing mapping.</param>
		/// <param name="authn">Authentication settings view model.</param>
		/// <param name="notifier">A notification service in which to report issues.</param>
		public LdapStringMappingViewModel(Mapping mapping, IAuthenticationSettingsViewModel authn, IApplicationNotifier notifier)
			: base(mapping)
		{
			// The commit issue is only opened or closed when Name changes, not when the view model
			// is constructed.
			_notifier = notifier;
			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			UpdateWarning();
		}

		/// <summary> Initializes a new instance of the <see cref="LdapStringMappingViewModel"/> class to be used as a creator. </summary>
		/// <param name="type">The mapping type to create.</param>
		/// <param name="authn">Authentication settings view model.</param>
		public LdapStringMappingViewModel(MappingType type, IAuthenticationSettingsViewModel authn)
			: base(type)
		{
			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			UpdateWarning();
		}

		/// <inheritdoc />
		public override bool IsValid => !string.IsNullOrWhiteSpace(MappingArg);

		/// <inheritdoc />
		public override bool HasErrors => !_isDefaultValue && !IsValid;

		/// <summary> Gets or sets the name component of the mapping. </summary>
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

					// The issue follows IsValid, not HasErrors, so it opens even while the error
					// display is suppressed.
					if (IsValid && _emptyArgIssue != null)
					{
						_emptyArgIssue.Close();
						_emptyArgIssue = null;
					}
					else if (!IsValid && _emptyArgIssue == null)
					{
						// LdapUser gets the user issue, and every other type gets the group issue.
						var issueType = MappingType == MappingType.LdapUser ? CommitIssue.MustProvideLdapUserMapping : CommitIssue.MustProvideLdapGroupMapping;
						_emptyArgIssue = _notifier?.CreateCommitIssue(issueType, StoreTypes.Roles);
					}
				}
			}
		}

		/// <inheritdoc />
		public override void Clear()
		{
			Name = string.Empty;
			// The Name setter marked the field as edited. Resetting the flag afterwards hides the
			// error for the cleared creator.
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

		/// <summary> Called when the authentication settings view model raises property changed. </summary>
		private void AuthnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IAuthenticationSettingsViewModel.IsLdapProviderEnabled))
			{
				UpdateWarning();
			}
		}

		/// <summary> Updates <see cref="Warning"/> for whether the LDAP provider is enabled. </summary>
		private void UpdateWarning()
		{
			Warning = _authn.IsLdapProviderEnabled ? null : Resources.LdapNotEnabledWarning;
		}

		private bool _isDefaultValue = true;
		private ICommitIssueHandle _emptyArgIssue;
		private readonly IApplicationNotifier _notifier;
		private readonly IAuthenticationSettingsViewModel _authn;
	}
}
