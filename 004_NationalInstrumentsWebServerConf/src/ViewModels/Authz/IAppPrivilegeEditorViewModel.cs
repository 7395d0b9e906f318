/*
 * Sets out the editor that works on several privileges at once: InitEditor hands it the
 * privileges, and Roles and AddRoleCommand then act on them as a group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Edits the roles of the selected privileges together.
    /// </summary>
    public interface IAppPrivilegeEditorViewModel : INotifyPropertyChanged
    {
        ICommand AddRoleCommand { get; }

        string NewRoleName { get; set; }

        /// <summary>
        /// Keys are roles and values are PrincipalViewModel entries, kept in key order.
        /// </summary>
        ReadOnlyObservableSortedList<IRoleViewModel, PrincipalViewModel> Roles { get; }

        void InitEditor(IEnumerable<IAppPrivilegeViewModel> privileges);
    }
}
