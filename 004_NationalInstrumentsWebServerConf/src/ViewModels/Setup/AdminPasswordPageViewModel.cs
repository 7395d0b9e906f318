/*
 * Collects a password and its confirmation for the built-in "admin" user. On finishing, it makes
 * that user the only mapping on the admins role and passes both strings to the authentication
 * settings. Each edit re-enables moving forward and recomputes whether the page can be passed,
 * while ValidateNext turns blank or mismatched input into a blocking error.
 */
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class AdminPasswordPageViewModel : PageViewModel
    {
        private readonly IAuthenticationSettingsViewModel _vm;
        private readonly IRoleViewModel _adminsRole;
        private string _password;
        private string _confirm;

        public AdminPasswordPageViewModel(IAuthenticationSettingsViewModel vm, IRoleViewModel adminsRole)
            : base(Resources.AdminPasswordPage)
        {
            _vm = vm;
            _adminsRole = adminsRole;
        }


        public string AdminPassword
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged(nameof(AdminPassword));
                    // Any edit lifts a block left by a failed validation; ValidateNext decides
                    // again on the next attempt to move on.
                    CanMoveNext = true;
                    UpdateNavigation();
                }
            }
        }


        public string ConfirmAdminPassword
        {
            get { return _confirm; }
            set
            {
                if (_confirm != value)
                {
                    _confirm = value;
                    OnPropertyChanged(nameof(ConfirmAdminPassword));
                    CanMoveNext = true;
                    UpdateNavigation();
                }
            }
        }


        public override void Activating()
        {
            UpdateNavigation();

            if (CanMoveNext)
                SetValidationResult(null);
        }


        public override void ValidateNext()
        {
            if (string.IsNullOrEmpty(_password))
            {
                SetValidationResult(Resources.PasswordCannotBeBlankError);
            }
            else if (_password != _confirm)
            {
                SetValidationResult(Resources.PasswordsDoNotMatchError);
            }
            else
            {
                SetValidationResult(null);
            }
        }


        public override Task FinishingAsync()
        {
            // Clearing first leaves the single "admin" user mapping as the role's content, and
            // both strings are copied into the settings before the change command executes.
            _adminsRole.ClearMappingsCommand.Execute(null);
            _adminsRole.AddMapping(new Models.Authz.Mapping(Models.Authz.MappingType.User, "admin"));
            _vm.AdminPassword = _password;
            _vm.ConfirmAdminPassword = _confirm;
            _vm.ChangeAdminPasswordCommand.Execute(null);

            return Task.CompletedTask;
        }


        private void UpdateNavigation()
        {
            // Passable only when a nonempty password equals its confirmation: "abc"/"abc" passes,
            // but ""/"" or "abc"/"abd" does not.
            CanNavigatePast = !string.IsNullOrEmpty(_password) && _password == _confirm;
        }
    }
}
