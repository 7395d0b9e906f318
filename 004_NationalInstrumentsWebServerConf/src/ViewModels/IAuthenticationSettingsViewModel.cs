/*
 * Sets out the authentication settings a view edits: which providers are on, the admin password
 * with its confirmation, the server users, and the Windows domain settings.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The authentication settings: providers, admin password, Windows and LDAP settings.
    /// </summary>
    public interface IAuthenticationSettingsViewModel : IConfigurationSummaryItem, INotifyPropertyChanged
    {
        bool IsFileProviderEnabled { get; set; }

        bool IsLdapProviderEnabled { get; set; }

        bool IsWindowsProviderEnabled { get; set; }

        /// <summary>
        /// AdminPassword and ConfirmAdminPassword are separate settable values, so a view can bind
        /// two entry fields.
        /// </summary>
        string AdminPassword { get; set; }

        string ConfirmAdminPassword { get; set; }

        ICommand ChangeAdminPasswordCommand { get; }

        ObservableCollection<string> ServerUsers { get; }

        /// <summary>
        /// IsMachineInDomain and MachineDomain are read-only and describe the machine;
        /// RequiredDomain is the editable setting.
        /// </summary>
        bool IsMachineInDomain { get; }

        string MachineDomain { get; }

        WindowsAuthnMode WindowsMode { get; set; }

        string RequiredDomain { get; set; }
    }
}
