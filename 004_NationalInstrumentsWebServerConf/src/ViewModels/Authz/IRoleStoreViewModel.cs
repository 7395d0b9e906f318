/*
 * Sets out the store of roles: a sorted list for display, a lookup by id, the three built-in
 * roles, and the means to add a role by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// The roles of the role store, sorted, with lookup by id.
    /// </summary>
    public interface IRoleStoreViewModel : INotifyPropertyChanged, IDisposable
    {
        ReadOnlyObservableSortedList<IRoleViewModel> Roles { get; }

        string NewRoleName { get; set; }

        /// <summary>
        /// The key is a string; per the summary above, it is the role id.
        /// </summary>
        IReadOnlyDictionary<string, IRoleViewModel> RoleLookup { get; }

        IRoleViewModel AdminsRole { get; }

        IRoleViewModel EveryoneRole { get; }

        IRoleViewModel UsersRole { get; }

        bool HasWarnings { get; }

        ICommand AddRoleCommand { get; }

        /// <summary>
        /// Returns the role view model it creates from the given name.
        /// </summary>
        IRoleViewModel AddRole(string name);
    }
}
