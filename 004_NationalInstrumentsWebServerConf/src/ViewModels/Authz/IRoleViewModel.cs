/*
 * Sets out one role: its identity and built-in type, an editable description, and its list of
 * mappings. A pending NewMapping of the SelectedMappingType is how the UI builds a mapping before
 * adding it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// A role with its description and mappings.
    /// </summary>
    public interface IRoleViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Implementers expose RoleDeleted so holders of the role can drop it, for example from
        /// sorted role lists.
        /// </summary>
        event EventHandler RoleDeleted;

        string Name { get; }

        string Id { get; }

        BuiltInRoleType BuiltInType { get; }

        string RoleTypeDescription { get; }

        string Description { get; set; }

        bool HasWarnings { get; }

        bool IsDescriptionEditable { get; }

        bool IsEditable { get; }

        bool IsBuiltIn { get; }

        bool IsEditingDescription { get; set; }

        bool IsShowingMappings { get; set; }

        IReadOnlyList<IRoleMappingViewModel> Mappings { get; }

        /// <summary>
        /// Settable, so the UI can switch which kind of mapping NewMapping builds.
        /// </summary>
        MappingType SelectedMappingType { get; set; }

        IRoleMappingViewModel NewMapping { get; }

        ICommand AddMappingCommand { get; }

        ICommand ClearMappingsCommand { get; }

        ICommand DeleteRoleCommand { get; }

        void AddMapping(Mapping mapping);

        /// <summary>
        /// Takes mappings as params, so a call can pass any number of them, including none.
        /// </summary>
        void AddNewMappings(params Mapping[] mappings);

        void RemoveMapping(IRoleMappingViewModel mapping);
    }
}
