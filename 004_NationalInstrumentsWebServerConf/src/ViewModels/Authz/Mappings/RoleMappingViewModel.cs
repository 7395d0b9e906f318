using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings
{
	/// <summary> A base view model for all implementations of role mapping editors. </summary>
	internal abstract class RoleMappingViewModel : ViewModel, IRoleMappingViewModel
	{
		/// <summary> Provides description strings for each mapping type. </summary>
		private static readonly IReadOnlyDictionary<MappingType, string> MappingTypeStrings = new Dictionary<MappingType, string>
		{
			[MappingType.User] = Resources.UserMappingName,
			[MappingType.WindowsGroup] = Resources.WindowsGroupMappingName,
			[MappingType.WindowsGroupName] = Resources.WindowsGroupMappingName,
			[MappingType.WindowsUser] = Resources.WindowsUserMappingName,
			[MappingType.LdapGroup] = Resources.LdapGroupMappingName,
			[MappingType.LdapAttribute] = Resources.LdapAttributeMappingName,
			[MappingType.LdapUser] = Resources.LdapUserMappingName,
		};

		private string _mappingTypeString;
		private string _warning;
		private readonly Mapping _mapping;

		/// <inheritdoc />
		public abstract bool IsValid { get; }

		/// <inheritdoc />
		public abstract bool HasErrors { get; }

		/// <inheritdoc />
		public abstract IEnumerable GetErrors(string propertyName);

		/// <inheritdoc />
		public abstract void Clear();

		/// <summary> Initializes a new instance of the <see cref="RoleMappingViewModel"/> class. Intended to backup a pre-existing mapping instance to display and potentially modify. </summary>
		/// <param name="mapping">The pre-existing mapping instance.</param>
		/// <param name="mappingTypeString">If not null, the value to display instead of the string derived from the mapping type. </param>
		public RoleMappingViewModel(Mapping mapping, string mappingTypeString = null)
		{
			_mapping = mapping;
			// The override lets a subclass show its own label. For example, the Admins "admin"
			// user shows the admin description instead of the type name.
			_mappingTypeString = mappingTypeString ?? MappingTypeStrings[mapping.MappingType];
			// CanEdit is read inside the lambda when the command is queried, so a subclass that
			// sets CanEdit after this constructor still takes effect. Creators never get a remove
			// command.
			RemoveMappingCommand = new RelayCommand(OnMappingRemoved, () => CanEdit);
		}

		/// <summary> Initializes a new instance of the <see cref="RoleMappingViewModel"/> class. Intended to be an editor of a new, invalid mapping. </summary>
		/// <param name="type">The mapping type to create.</param>
		public RoleMappingViewModel(MappingType type)
		{
			// A creator starts with an empty arg.
			_mapping = new Mapping(type, string.Empty);
			_mappingTypeString = MappingTypeStrings[type];
		}

		/// <inheritdoc />
		public event EventHandler MappingRemoved;

		/// <inheritdoc />
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		/// <inheritdoc />
		public virtual bool CanEdit => true;

		/// <inheritdoc />
		public bool HasWarning => !string.IsNullOrEmpty(_warning);

		/// <inheritdoc />
		public MappingType MappingType
		{
			get
			{
				return _mapping.MappingType;
			}

			protected set
			{
				_mapping.MappingType = value;
				// Changing the type also changes the display string and raises its change event.
				MappingTypeString = MappingTypeStrings[value];
			}
		}

		/// <inheritdoc />
		public string MappingTypeString
		{
			get
			{
				return _mappingTypeString;
			}

			private set
			{
				if (_mappingTypeString != value)
				{
					_mappingTypeString = value;
					OnPropertyChanged(nameof(MappingTypeString));
				}
			}
		}

		/// <inheritdoc />
		public string MappingArg
		{
			get
			{
				return _mapping.MappingArg;
			}

			protected set
			{
				// No change event is raised here; subclasses raise their own for the property that
				// wraps this one.
				_mapping.MappingArg = value;
			}
		}

		/// <inheritdoc />
		public ICommand RemoveMappingCommand { get; }

		/// <inheritdoc />
		public string Warning
		{
			get
			{
				return _warning;
			}

			protected set
			{
				if (_warning != value)
				{
					_warning = value;
					OnPropertyChanged(nameof(Warning));
					// HasWarning is derived from Warning. RoleViewModel listens for HasWarning to
					// recompute its aggregate, so both events must be raised.
					OnPropertyChanged(nameof(HasWarning));
				}
			}
		}

		/// <inheritdoc />
		public virtual Mapping CreateMapping()
		{
			// A copy is returned so the creator can be cleared and reused without altering the
			// mapping that was added.
			return new Mapping(_mapping.MappingType, _mapping.MappingArg);
		}

		/// <inheritdoc />
		public virtual void Dispose()
		{
		}

		/// <summary> Raises the <see cref="MappingRemoved"/> event. </summary>
		protected virtual void OnMappingRemoved() => MappingRemoved?.Invoke(this, EventArgs.Empty);

		/// <summary> Raises the <see cref="ErrorsChanged"/> event. </summary>
		/// <param name="propertyName">The property that changed.</param>
		protected virtual void OnErrorsChanged(string propertyName) => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
	}
}
