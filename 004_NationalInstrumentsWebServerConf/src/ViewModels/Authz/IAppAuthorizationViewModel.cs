/*
 * Sets out what a view binds to for one application's authorization: descriptive text and an
 * optional link, an overall AuthzState, and its per-privilege view models. It also carries
 * commands that act on all privileges at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// The privileges of one application.
    /// </summary>
    public interface IAppAuthorizationViewModel : INotifyPropertyChanged
    {
        event EventHandler EditingSelectedPrivileges;

        ICommand CopyServerUriCommand { get; }

        ICommand LaunchBrowserCommand { get; }

        ICommand ResetToDefaultsCommand { get; }

        ICommand SetAllToAdminsCommand { get; }

        ICommand SetAllToEveryoneCommand { get; }

        bool IsShowingPrivileges { get; set; }

        string Description { get; }

        bool HasConfiguredPrivileges { get; }

        string Name { get; }

        /// <summary>
        /// State can be read and written, and AuthzState also has Mixed for a per-privilege mix.
        /// </summary>
        AuthzState State { get; set; }

        string Link { get; }

        bool LinkVisible { get; }

        string LongDescription { get; }

        bool LongDescriptionVisible { get; }

        IReadOnlyList<IAppPrivilegeViewModel> Privileges { get; }

        /// <summary>
        /// Takes one flag for every entry of Privileges, each of which has an IsSelected of its
        /// own.
        /// </summary>
        void SelectAllPrivileges(bool selected);
    }
}
