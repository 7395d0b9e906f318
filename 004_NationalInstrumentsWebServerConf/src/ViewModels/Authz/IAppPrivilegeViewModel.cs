/*
 * Sets out one privilege row. It has an id and description, a sorted read-only list of the roles
 * that hold it, and a selection flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// One privilege of an application and the roles that hold it.
    /// </summary>
    public interface IAppPrivilegeViewModel : INotifyPropertyChanged
    {
        string Id { get; }

        string Description { get; }

        IAppPrivilegeEditorViewModel Editor { get; }

        bool RequireUser { get; }

        /// <summary>
        /// The list is read-only to callers; AddRole, RemoveRole and ResetToDefaults are the
        /// members given for changing it.
        /// </summary>
        ReadOnlyObservableSortedList<IRoleViewModel> Roles { get; }

        bool IsSelected { get; set; }

        bool IsEditorOpen { get; set; }

        void AddRole(IRoleViewModel role);

        void RemoveRole(IRoleViewModel role);

        void ResetToDefaults();
    }
}
