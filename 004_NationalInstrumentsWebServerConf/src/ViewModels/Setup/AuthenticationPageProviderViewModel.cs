/*
 * Assembles the authentication part of the setup wizard from three pages: a provider-selection
 * page, an admin-password page and an admin-users page. All three write to the same settings and
 * admins role. A chosen preset decides which pages are enabled and seeds the settings, while
 * changes made on the selection page are pushed into the settings and page states as they happen.
 * After either path the summary is rebuilt so each entry describes an enabled provider and links
 * to the page where it can be changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    internal class AuthenticationPageProviderViewModel : ViewModel, IPageProviderViewModel
    {
        private readonly AdminPasswordPageViewModel _passwordPage;
        private readonly SelectAuthenticationPageViewModel _providersPage;
        private readonly AdminUsersPageViewModel _usersPage;
        private readonly ObservableCollection<SummaryEntry> _summary;


        public AuthenticationPageProviderViewModel(IAuthenticationSettingsViewModel data, IRoleStoreViewModel roles, IWindowsObjectFactory factory)
        {
            PageData = data;

            IRoleViewModel admins = roles.AdminsRole;

            _summary = new ObservableCollection<SummaryEntry>();
            _passwordPage = new AdminPasswordPageViewModel(data, admins);
            _providersPage = new SelectAuthenticationPageViewModel(data, admins);
            _usersPage = new AdminUsersPageViewModel(admins, factory);

            // Only the selection page is observed; its checkbox changes drive the settings, the
            // users page and the summary.
            _providersPage.PropertyChanged += OnProviderPagePropertyChanged;

            Pages = new IPageViewModel[] { _providersPage, _passwordPage, _usersPage };
        }


        public IAuthenticationSettingsViewModel PageData { get; }

        public IEnumerable<SummaryEntry> FinishSummary => _summary;

        public IEnumerable<IPageViewModel> Pages { get; }


        public void ConfigureCustomMode()
        {
            PageData.IsFileProviderEnabled = false;
            PageData.IsWindowsProviderEnabled = true;
            // Custom mode starts with Windows sign-in only, covering domain accounts as well when
            // the machine is joined to a domain.
            PageData.WindowsMode = PageData.IsMachineInDomain ? WindowsAuthnMode.DomainAndLocal : WindowsAuthnMode.LocalOnly;
        }

        public void SelectPreset(PresetType preset)
        {
            PageData.WindowsMode = PageData.IsMachineInDomain ? WindowsAuthnMode.DomainAndLocal : WindowsAuthnMode.LocalOnly;

            switch (preset)
            {
                case PresetType.Help:
                    _providersPage.IsEnabled = false;
                    _passwordPage.IsEnabled = false;
                    _usersPage.IsEnabled = false;
                    break;

                case PresetType.SecureRemote:
                case PresetType.SimpleLocal:
                    _providersPage.IsEnabled = true;
                    PageData.IsFileProviderEnabled = _providersPage.IsFileProviderEnabled;
                    _passwordPage.IsEnabled = false;
                    // The chained assignment writes the selection page's Windows choice to both
                    // the settings and the users page, so the users page is enabled only when
                    // Windows sign-in is chosen.
                    _usersPage.IsEnabled = PageData.IsWindowsProviderEnabled = _providersPage.IsWindowsProviderEnabled;
                    break;

                case PresetType.PublicNetwork:
                    _providersPage.IsEnabled = true;
                    PageData.IsFileProviderEnabled = _providersPage.IsFileProviderEnabled;
                    _passwordPage.IsEnabled = false;
                    _usersPage.IsEnabled = PageData.IsWindowsProviderEnabled = _providersPage.IsWindowsProviderEnabled;
                    // Overrides the domain-dependent mode set at the top, so this preset accepts
                    // local Windows accounts only.
                    PageData.WindowsMode = WindowsAuthnMode.LocalOnly;
                    break;

                case PresetType.InsecureRemote:
                    _providersPage.IsEnabled = false;
                    _passwordPage.IsEnabled = PageData.IsFileProviderEnabled = true;
                    _usersPage.IsEnabled = PageData.IsWindowsProviderEnabled = false;
                    break;
            }

            // Stops the users page from wiping the "admin" mapping that the selection page adds
            // while its file provider is on.
            _usersPage.ShouldClearMappings = !_providersPage.IsFileProviderEnabled;
            UpdateSummary();
        }


        private void OnProviderPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When a preset has disabled the selection page, its leftover checkbox values must not
            // overwrite what the preset set.
            if (!_providersPage.IsEnabled)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(_providersPage.IsFileProviderEnabled):
                    PageData.IsFileProviderEnabled = _providersPage.IsFileProviderEnabled;
                    _usersPage.ShouldClearMappings = !_providersPage.IsFileProviderEnabled;
                    UpdateSummary();
                    break;

                case nameof(_providersPage.IsWindowsProviderEnabled):
                    _usersPage.IsEnabled = PageData.IsWindowsProviderEnabled = _providersPage.IsWindowsProviderEnabled;
                    UpdateSummary();
                    break;
            }
        }

        private void UpdateSummary()
        {
            _summary.Clear();

            // Each entry links to the selection page while it is enabled and otherwise to the
            // dedicated page. Under InsecureRemote, for example, the selection page is disabled,
            // so the file-provider entry links to the password page.
            if (PageData.IsFileProviderEnabled)
            {
                _summary.Add(new SummaryEntry(
                    Resources.AuthenticationPageSummaryAdminUser, 
                    _providersPage.IsEnabled ? _providersPage : (IPageViewModel)_passwordPage));
            }

            if (PageData.IsWindowsProviderEnabled)
            {
                IPageViewModel page = _providersPage.IsEnabled ? _providersPage : (IPageViewModel)_usersPage;

                // Every mode other than LocalOnly gets the domain wording.
                if (PageData.WindowsMode == WindowsAuthnMode.LocalOnly)
                {
                    _summary.Add(new SummaryEntry(Resources.AuthenticationPageSummaryLocalWindows, page));
                }
                else
                {
                    _summary.Add(new SummaryEntry(Resources.AuthenticationPageSummaryDomainWindows, page));
                }
            }
        }
    }
}
