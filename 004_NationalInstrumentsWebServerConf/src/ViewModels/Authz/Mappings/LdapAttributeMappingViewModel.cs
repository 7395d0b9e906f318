using System.Collections;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings
{
	/// <summary> A view model for viewing or editing a role mapping to an LDAP attribute. </summary>
	internal class LdapAttributeMappingViewModel : RoleMappingViewModel
	{
		/// <summary> Initializes a new instance of the <see cref="LdapAttributeMappingViewModel"/> class backed by the specified <see cref="Mapping"/>. </summary>
		/// <param name="mapping">The existing mapping instance.</param>
		/// <param name="authn">The authentication settings view model.</param>
		/// <param name="notifier">A notification service in which to report issues.</param>
		public LdapAttributeMappingViewModel(Mapping mapping, IAuthenticationSettingsViewModel authn, IApplicationNotifier notifier)
			: base(mapping, null)
		{
			_notifier = notifier;
			// MappingArg is stored as "name=value" and is split at the first '='. For example
			// "dept=eng=x" gives name "dept" and value "eng=x".
			var arg = mapping.MappingArg;
			var index = arg.IndexOf('=');

			if (index < 0)
			{
				_name = arg;
				_value = string.Empty;
				// An arg with no '=' becomes the name with an empty value, and it is rewritten as
				// "name=" in the model. That rewrite also reports a model change.
				UpdateMapping();
			}
			else
			{
				_name = arg.Substring(0, index);
				_value = arg.Substring(index + 1);
			}

			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			UpdateWarning();
		}

		/// <summary> Initializes a new instance of the <see cref="LdapAttributeMappingViewModel"/> class to be used as a creator. </summary>
		public LdapAttributeMappingViewModel(IAuthenticationSettingsViewModel authn)
			: base(MappingType.LdapAttribute)
		{
			// Creators have no notifier, so they never report model changes or commit issues.
			_name = _value = string.Empty;
			_authn = authn;
			_authn.PropertyChanged += AuthnPropertyChanged;
			UpdateMapping();
			UpdateWarning();
		}

		/// <inheritdoc />
		public override bool IsValid => !string.IsNullOrWhiteSpace(_name) && !_name.Any(x => char.IsWhiteSpace(x) || x == '=');

		/// <inheritdoc />
		public override bool HasErrors => !_isDefaultValue && !IsValid;

		/// <summary> Gets or sets the attribute name. </summary>
		public string Name
		{
			get => _name;

			set
			{
				if (_name != value)
				{
					_name = value;
					// The flag is cleared before UpdateCommitIssue because HasErrors depends on
					// it.
					_isDefaultValue = false;
					UpdateMapping();
					UpdateCommitIssue();
					OnPropertyChanged(nameof(Name)); 
					OnPropertyChanged(nameof(IsValid));
				}
			}
		}

		/// <summary> Gets or sets the attribute value. This can be left empty to role all members with the specified attribute name regardless of value. </summary>
		public string Value
		{
			get => _value;

			set
			{
				if (_value != value)
				{
					_value = value;
					_isDefaultValue = false;
					UpdateMapping();
					UpdateCommitIssue();
					OnPropertyChanged(nameof(Value));
					// The error is shown on Name. Editing Value clears the default flag, so a
					// blank name may now need to show its error.
					OnErrorsChanged(nameof(Name));
				}
			}
		}

		/// <inheritdoc />
		public override void Clear()
		{
			Name = string.Empty;
			Value = string.Empty;
			// The setters above mark the fields as edited. Resetting the flag afterwards hides the
			// error again, and ErrorsChanged makes bindings query it again.
			_isDefaultValue = true;
			OnErrorsChanged(nameof(Name));
		}

		/// <summary> Updates the mapping arg to be the value of name combined with value </summary>
		private void UpdateMapping()
		{
			// For example, name "dept" with an empty value gives "dept=".
			MappingArg = _name + "=" + _value;
			_notifier?.OnModelChanged(StoreTypes.Roles, false);
		}

		/// <summary> Updates any diagnostic issues for whether the attribute name is invalid. </summary>
		private void UpdateCommitIssue()
		{
			// The issue handle is kept open exactly while HasErrors is true.
			if (!HasErrors && _invalidAttributeIssue != null)
			{
				_invalidAttributeIssue.Close();
				_invalidAttributeIssue = null;
			}
			else if (HasErrors && _invalidAttributeIssue == null)
			{
				_invalidAttributeIssue = _notifier?.CreateCommitIssue(CommitIssue.InvalidLdapAttributeName, StoreTypes.Roles);
			}
		}

		/// <inheritdoc />
		public override IEnumerable GetErrors(string propertyName)
		{
			if (HasErrors && propertyName == nameof(Name))
			{
				yield return Resources.LdapAttributeMappingInvalid;
			}
		}

		/// <inheritdoc />
		public override void Dispose() => _invalidAttributeIssue?.Dispose();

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

		private string _name;
		private string _value;
		private bool _isDefaultValue = true;
		private ICommitIssueHandle _invalidAttributeIssue;
		private readonly IApplicationNotifier _notifier;
		private readonly IAuthenticationSettingsViewModel _authn;
	}
}
