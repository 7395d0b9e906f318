/*
 * Lets the user pick the file-based provider, Windows sign-in, or both, and folds an embedded
 * admin-password page into this one. While the file provider is selected, password edits,
 * navigation, validation and finishing are delegated to that embedded page. Otherwise the page
 * only requires Windows sign-in to be chosen. It also raises ShowDomainWarning whenever the
 * settings' Windows mode changes.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class SelectAuthenticationPageViewModel : PageViewModel
    {
        private readonly AdminPasswordPageViewModel _adminPasswordPage;
        private readonly IAuthenticationSettingsViewModel _data;

        private bool _fileProviderEnabled;
        private bool _windowsProviderEnabled;


        public SelectAuthenticationPageViewModel(IAuthenticationSettingsViewModel data, IRoleViewModel adminsRole)
            : base(Resources.SelectAuthenticationPage)
        {
            _data = data;
            _adminPasswordPage = new AdminPasswordPageViewModel(data, adminsRole);
            // Starts with the file provider on and Windows off, so navigation initially follows
            // the embedded password page.
            _fileProviderEnabled = true;
            _adminPasswordPage.IsEnabled = true;
            _windowsProviderEnabled = false;

            _adminPasswordPage.PropertyChanged += AdminPasswordPagePropertyChanged;
            _data.PropertyChanged += DataPropertyChanged;
        }


        public bool IsFileProviderEnabled
        {
            get { return _fileProviderEnabled; }
            set
            {
                if (_fileProviderEnabled != value)
                {
                    // Changing either choice lifts a block left by an earlier failed validation.
                    CanMoveNext = true;
                    _fileProviderEnabled = value;
                    OnPropertyChanged(nameof(IsFileProviderEnabled));
                    UpdateNavigation();
                }
            }
        }


        public string AdminPassword
        {
            get { return _adminPasswordPage.AdminPassword; }
            set { _adminPasswordPage.AdminPassword = value; }
        }

        public string ConfirmAdminPassword
        {
            get { return _adminPasswordPage.ConfirmAdminPassword; }
            set { _adminPasswordPage.ConfirmAdminPassword = value; }
        }


        public bool ShowDomainWarning => _data.IsMachineInDomain && _data.WindowsMode != WindowsAuthnMode.LocalOnly;


        public bool IsWindowsProviderEnabled
        {
            get { return _windowsProviderEnabled; }
            set
            {
                if (_windowsProviderEnabled != value)
                {
                    CanMoveNext = true;
                    _windowsProviderEnabled = value;
                    OnPropertyChanged(nameof(IsWindowsProviderEnabled));
                    UpdateNavigation();
                }
            }
        }


        public override void Activating()
        {
            // The embedded page is activated first so its CanNavigatePast is current before
            // UpdateNavigation copies it.
            _adminPasswordPage.Activating();
            UpdateNavigation();

            if (CanMoveNext)
                SetValidationResult(null);
        }

        public override Task FinishingAsync()
        {
            // The admin user and password are applied only when the file provider is selected.
            return IsFileProviderEnabled ? _adminPasswordPage.FinishingAsync() : Task.CompletedTask;
        }


        public override void ValidateNext()
        {
            if (_fileProviderEnabled)
            {
                _adminPasswordPage.ValidateNext();
                SetValidationResult(_adminPasswordPage.ValidationError);
            }
            else
            {
                // With neither provider selected, moving on is blocked with the provider-required
                // error.
                SetValidationResult(_windowsProviderEnabled ? null : Resources.AuthenticationPageProviderRequiredError);
            }
        }


        private void AdminPasswordPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Password-page events are ignored while the file provider is off, since navigation
            // then depends only on the Windows choice.
            if (!_fileProviderEnabled)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(_adminPasswordPage.AdminPassword):
                case nameof(_adminPasswordPage.ConfirmAdminPassword):
                    CanMoveNext = true;
                    // Re-raised under the same name so bindings to this page's forwarding
                    // properties refresh.
                    OnPropertyChanged(e.PropertyName);
                    break;

                case nameof(_adminPasswordPage.CanNavigatePast):
                    UpdateNavigation();
                    break;
            }
        }

        private void DataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IAuthenticationSettingsViewModel.WindowsMode))
            {
                OnPropertyChanged(nameof(ShowDomainWarning));
            }
        }

        private void UpdateNavigation()
        {
            // File on with passwords "a" and "b" cannot be passed; file off with Windows on can.
            if (_fileProviderEnabled)
                CanNavigatePast = _adminPasswordPage.CanNavigatePast;
            else
                CanNavigatePast = _windowsProviderEnabled;
        }
    }
}
