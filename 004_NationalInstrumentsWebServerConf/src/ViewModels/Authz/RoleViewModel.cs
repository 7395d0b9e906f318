/*
 * Wraps a Role model for editing: the constructor asks the factory for one editor view model per
 * existing mapping and keeps _mappings in the same order as _role.Mappings, so an index in one
 * list addresses the matching entry in the other. Creator editors for new mappings are cached per
 * MappingType and are cleared after each add. HasWarnings is the OR of every editor's HasWarning,
 * kept current through the editors' PropertyChanged events. Each change to the role's data is
 * reported to the notifier as a Roles store change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
	/// <summary> A view model for role data. </summary>
	public sealed class RoleViewModel : ViewModel, IRoleViewModel
	{
		/// <summary> Initializes a new instance of the <see cref="RoleViewModel"/> class backed by the specified <see cref="Role"/>. </summary>
		public RoleViewModel(Role r, IRoleMappingViewModelFactory factory, IApplicationNotifier notifier)
		{
			_role = r;
			_factory = factory;
			_mappings = new ObservableCollection<IRoleMappingViewModel>();
			// Consumers get a read-only view over _mappings, so they see adds and removes but
			// cannot change the list themselves.
			Mappings = new ReadOnlyObservableCollection<IRoleMappingViewModel>(_mappings);
			_notifier = notifier;
			AddMappingCommand = new RelayCommand(DoAddMapping, CanAddMapping);
			ClearMappingsCommand = new RelayCommand(DoClearMappings, () => IsEditable);
			DeleteRoleCommand = new RelayCommand(OnRoleDeleted, () => IsRemovable);

			// For roles that cannot have mappings, no editors are built and the creator cache
			// stays null; Dispose checks for that.
			if (r.CanHaveMappings)
			{
				_newMappings = new Dictionary<MappingType, IRoleMappingViewModel>();

				foreach (var mapping in r.Mappings)
				{
					var mappingVm = _factory.CreateMappingEditor(mapping, this);
					_mappings.Add(mappingVm);
					// Sets the field rather than HasWarnings, so no PropertyChanged is raised
					// during construction; the OR makes it true if any loaded mapping starts with
					// a warning.
					_hasWarnings |= mappingVm.HasWarning;
					mappingVm.MappingRemoved += OnMappingRemoved;
					mappingVm.PropertyChanged += OnMappingPropertyChanged;
				}
			}
		}

		/// <summary> Provides a description of each <see cref="NationalInstruments.Web.ServerConfiguration.Models.Authz.BuiltInRoleType"/> mapping type. </summary>
		private static readonly IReadOnlyDictionary<BuiltInRoleType, string> TypeDescriptions = new Dictionary<BuiltInRoleType, string>
		{
			[BuiltInRoleType.Admins] = Resources.AdminsMappingDescription,
			[BuiltInRoleType.Everyone] = Resources.EveryoneMappingDescription,
			[BuiltInRoleType.None] = Resources.CustomRoleMappingDescription,
			[BuiltInRoleType.Users] = Resources.UsersMappingDescription
		};

		/// <inheritdoc />
		public event EventHandler RoleDeleted;

		/// <inheritdoc />
		public string Name => _role.Id;

		/// <inheritdoc />
		public string Id => _role.Id;

		/// <inheritdoc />
		public BuiltInRoleType BuiltInType => _role.BuiltIn;

		/// <inheritdoc />
		public string RoleTypeDescription => TypeDescriptions[_role.BuiltIn];

		/// <inheritdoc />
		public string Description
		{
			get
			{
				return _role.Description;
			}

			set
			{
				if (_role.Description != value)
				{
					_role.Description = value;
					_notifier.OnModelChanged(StoreTypes.Roles, false);
					OnPropertyChanged(nameof(Description));
				}
			}
		}

		/// <inheritdoc />
		public bool HasWarnings
		{
			get
			{
				return _hasWarnings;
			}

			private set
			{
				if (_hasWarnings != value)
				{
					_hasWarnings = value;
					OnPropertyChanged(nameof(HasWarnings));
				}
			}
		}

		/// <inheritdoc />
		public bool IsDescriptionEditable => _role.BuiltIn == BuiltInRoleType.None;

		/// <inheritdoc />
		public bool IsEditable => _role.CanHaveMappings;

		/// <inheritdoc />
		public bool IsBuiltIn => _role.BuiltIn != BuiltInRoleType.None;

		/// <inheritdoc />
		public bool IsEditingDescription
		{
			get
			{
				return _editingDescription;
			}

			set
			{
				if (_editingDescription != value)
				{
					_editingDescription = value;
					OnPropertyChanged(nameof(IsEditingDescription));
				}
			}
		}

		/// <inheritdoc />
		public bool IsRemovable => !IsBuiltIn;

		/// <inheritdoc />
		public bool IsShowingMappings
		{
			get
			{
				return _showMappings;
			}

			set
			{
				if (_showMappings != value)
				{
					_showMappings = value;
					OnPropertyChanged(nameof(IsShowingMappings));
				}
			}
		}

		/// <inheritdoc />
		public IReadOnlyList<IRoleMappingViewModel> Mappings { get; }

		/// <inheritdoc />
		public MappingType SelectedMappingType
		{
			get
			{
				return _selectedMappingType;
			}

			set
			{
				if (_selectedMappingType != value)
				{
					_selectedMappingType = value;
					OnPropertyChanged(nameof(SelectedMappingType));

					// Creators are cached per type, so switching from LdapUser to User and back to
					// LdapUser returns the same LdapUser creator with whatever was typed into it.
					if (!_newMappings.TryGetValue(value, out var newMapping))
					{
						_newMappings[value] = newMapping = _factory.CreateMappingCreator(value, this);
					}

					NewMapping = newMapping;
				}
			}
		}

		/// <inheritdoc />
		public IRoleMappingViewModel NewMapping
		{
			get
			{
				// Lazily builds a creator for the current type (the enum's default until a type is
				// selected); for roles without mappings this returns null.
				if (_newMapping == null && _role.CanHaveMappings)
				{
					_newMappings[_selectedMappingType] = _newMapping = _factory.CreateMappingCreator(_selectedMappingType, this);
				}

				return _newMapping;
			}

			private set
			{
				if (_newMapping != value)
				{
					_newMapping = value;
					OnPropertyChanged(nameof(NewMapping));
				}
			}
		}

		/// <inheritdoc />
		public ICommand AddMappingCommand { get; }

		/// <inheritdoc />
		public ICommand ClearMappingsCommand { get; }

		/// <inheritdoc />
		public ICommand DeleteRoleCommand { get; }

		/// <inheritdoc />
		public void AddMapping(Mapping mapping)
		{
			// Roles whose model cannot hold mappings reject every add.
			if (!IsEditable)
			{
				throw new InvalidOperationException();
			}

			var mappingVm = _factory.CreateMappingEditor(mapping, this);
			// The model and the view model are appended together so both lists keep the same
			// indices, which RemoveMapping relies on.
			_role.Mappings.Add(mapping);
			_mappings.Add(mappingVm);
			mappingVm.MappingRemoved += OnMappingRemoved;
			mappingVm.PropertyChanged += OnMappingPropertyChanged;
			// The OR can only raise the flag, so adding a mapping never clears an existing
			// warning.
			HasWarnings |= mappingVm.HasWarning;
			_notifier.OnModelChanged(StoreTypes.Roles, false);
		}

		/// <inheritdoc />
		public void AddNewMappings(params Mapping[] mappings)
		{
			if (!IsEditable)
			{
				throw new InvalidOperationException();
			}

			foreach (var m in mappings)
			{
				AddMapping(m);
			}

			// Every cached creator is reset, not only the selected one.
			foreach (var mapping in _newMappings.Values)
			{
				mapping.Clear();
			}
		}

		/// <inheritdoc />
		public void RemoveMapping(IRoleMappingViewModel mapping)
		{
			if (mapping == null)
			{
				return;
			}

			// The index found in _mappings is used for both lists, which works only while they
			// stay in step.
			var index = _mappings.IndexOf(mapping);
			_role.Mappings.RemoveAt(index);
			_mappings.RemoveAt(index);
			mapping.MappingRemoved -= OnMappingRemoved;
			mapping.PropertyChanged -= OnMappingPropertyChanged;

			// Only a removed mapping that had a warning can change the aggregate, so a full rescan
			// is done only then.
			if (mapping.HasWarning)
			{
				UpdateWarnings();
			}

			// Disposing lets the editor release its commit-issue handle, as the editors' Dispose
			// overrides do.
			mapping.Dispose();
			_notifier.OnModelChanged(StoreTypes.Roles, false);
		}

		/// <summary> Adds a new mapping using the current mapping creator. </summary>
		private void DoAddMapping()
		{
			// CreateMapping builds a new Mapping, so the role does not share the creator's backing
			// instance; the creators are then reset for the next entry.
			AddMapping(_newMapping.CreateMapping());
			foreach (var mapping in _newMappings.Values)
			{
				mapping.Clear();
			}
		}

		/// <summary> Whether a new mapping can be added. Checks if <see cref="IsEditable"/> is true and the user creator is valid to be a mapping. </summary>
		private bool CanAddMapping() => IsEditable && NewMapping.IsValid;

		/// <summary> Called when a mapping's properties changes. </summary>
		private void OnMappingPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only HasWarning changes affect the aggregate; any other property is ignored.
			if (e.PropertyName == nameof(IRoleMappingViewModel.HasWarning))
			{
				UpdateWarnings();
			}
		}

		/// <summary> Called when a mapping is removed by the user. </summary>
		private void OnMappingRemoved(object sender, EventArgs e)
		{
			// Removal requests from senders that are not mapping view models are ignored.
			if (sender is IRoleMappingViewModel mapping)
			{
				RemoveMapping(mapping);
			}
		}

		/// <summary> Clears the mappings of a custom role. </summary>
		private void DoClearMappings()
		{
			// Handlers are detached and editors disposed before the lists are cleared, so
			// discarded editors no longer call back into this role.
			foreach (var mapping in _mappings)
			{
				mapping.MappingRemoved -= OnMappingRemoved;
				mapping.PropertyChanged -= OnMappingPropertyChanged;
				mapping.Dispose();
			}

			// No mappings remain, so the flag can be cleared directly without a rescan.
			HasWarnings = false;
			_mappings.Clear();
			_role.Mappings.Clear();
			_notifier.OnModelChanged(StoreTypes.Roles, false);
		}

		/// <summary>
		/// This only raises RoleDeleted; this class does not remove the role itself.
		/// </summary>
		private void OnRoleDeleted() => RoleDeleted?.Invoke(this, EventArgs.Empty);

		/// <inheritdoc />
		public void Dispose()
		{
			// Cached creators are not in _mappings, so both sets are disposed separately.
			foreach (var mapping in _mappings)
			{
				mapping.Dispose();
			}

			if (_newMappings != null)
			{
				foreach (var mapping in _newMappings)
				{
					mapping.Value.Dispose();
				}
			}
		}

		/// <summary> Updates <see cref="HasWarnings"/> based on the contained mappings. </summary>
		private void UpdateWarnings()
		{
			// Rescans every editor, so the flag drops to false once the last warning is gone.
			HasWarnings = _mappings.Any(m => m.HasWarning);
		}

		private bool _hasWarnings;
		private bool _editingDescription;
		private IRoleMappingViewModel _newMapping;
		private MappingType _selectedMappingType;
		private bool _showMappings;
		private readonly IRoleMappingViewModelFactory _factory;
		private readonly ObservableCollection<IRoleMappingViewModel> _mappings;
		/// <summary>
		/// Null for roles that cannot have mappings.
		/// </summary>
		private readonly Dictionary<MappingType, IRoleMappingViewModel> _newMappings;
		private readonly IApplicationNotifier _notifier;
		private readonly Role _role;
	}
}
