/*
 * Exercises the configuration tool's view models end to end over a freshly built test folder.
 * Every test starts with Load, which prepares the folder, links the openssl found on PATH and its
 * modules directory into it, builds the configuration object and loads the main window view model.
 * A test then changes properties or runs commands, saves through CommitAsyncCommand with every
 * store type, and reads back what landed on disk: server.conf defines, .htpasswd, .htroles,
 * privilege files and summary.json. Messages meant for views are caught by handlers this class
 * registers on Messenger.Default, and Dispose removes those handlers and disposes the
 * configuration object.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;
using Xunit;
using Cfg = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    /// <summary>
    /// Tests in this collection run one at a time; Messenger.Default is a single static instance,
    /// so a handler one test registered could otherwise receive messages sent by another test
    /// running in parallel.
    /// </summary>
    [CollectionDefinition(nameof(ViewModelTests), DisableParallelization = true)]
    public sealed class ViewModelCollection
    {
    }

    /// <summary>
    /// The view models as ServerConfiguration.Load builds them over the test folder; the views' messages are
    /// answered by handlers on Messenger.Default.
    /// </summary>
    [Collection(nameof(ViewModelTests))]
    public sealed class ViewModelTests : IDisposable
    {
        /// <summary>
        /// Set by Load; Text and Conf read relative to it, so neither may be used before Load has
        /// run.
        /// </summary>
        private string _root;
        /// <summary>
        /// Null until Load reaches it, which is why Dispose uses the null-conditional call when a
        /// test fails early.
        /// </summary>
        private Cfg _cfg;

        private async Task<IMainWindowViewModel> Load()
        {
            _root = await AppModelTests.CompleteFolder();
            // openssl version -m prints the modules directory inside double quotes, so the piece
            // after the first quote is the path itself; output without a quote makes the index
            // throw.
            var modules = TlsCertificateTests.Run("openssl", "version -m").Split('"')[1];
            // which prints the path with a trailing newline, and Trim removes it before the path
            // is quoted into the ln arguments; the link gets the name openssl.exe inside the test
            // root.
            TlsCertificateTests.Run("ln", $"-s \"{TlsCertificateTests.Run("which", "openssl").Trim()}\" \"{Path.Combine(_root, "openssl.exe")}\"");
            // The modules directory is linked into the root under the name providers, next to the
            // openssl.exe link.
            TlsCertificateTests.Run("ln", $"-s \"{modules}\" \"{Path.Combine(_root, "providers")}\"");
            // Both links must exist before the configuration object is built over the root.
            _cfg = new Cfg(_root);
            return _cfg.Load();
        }

        private string Text(string relativePath) => File.ReadAllText(Path.Combine(_root, relativePath));

        public void Dispose()
        {
            // Runs after every test, including one that never called Load.
            _cfg?.Dispose();
            // Drops every handler this instance registered, whatever message type or token it
            // used, so none outlives its test.
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// Reread on every access, so each assertion sees the file as it is after the latest Save
        /// or reset.
        /// </summary>
        private string Conf => Text("conf/defines.d/server.conf");

        /// <summary>
        /// StoreTypes.All is the command parameter, so one call commits every settings store.
        /// </summary>
        private Task Save(IMainWindowViewModel vm) => vm.CommitAsyncCommand.ExecuteAsync(StoreTypes.All);

        [Fact]
        public async Task MainWindow_SaveWritesTheProviderAndAdmin_ResetRestoresTheDefaults()
        {
            // With the file provider off, no authentication provider is selected, and the commit
            // issue text names that. Turning it back on and changing the admin password through
            // the command clears the issue.
            var vm = await Load();
            var authn = vm.AuthenticationSettings;
            authn.IsFileProviderEnabled = false;
            Assert.Equal(Resources.IssueMustSelectAuthProvider, vm.CommitIssueText);
            authn.IsFileProviderEnabled = true;
            authn.AdminPassword = authn.ConfirmAdminPassword = "secret";
            authn.ChangeAdminPasswordCommand.Execute(null);
            Assert.Equal(string.Empty, vm.CommitIssueText);

            await Save(vm);
            Assert.Contains("Define AUTHN_FILE_ENABLED", Conf);
            Assert.Contains("Define SERVER_CONFIGURED", Conf);
            // The admin line of the seeded password file must have been rewritten by the save;
            // Single also fails if the file holds no admin line or more than one.
            Assert.NotEqual(TestConfigurationFolder.Users[0], File.ReadAllLines(Path.Combine(_root, "conf/.htpasswd")).Single(l => l.StartsWith("admin:")));
            var summary = Text("config/summary.json");
            Assert.Matches("\"state\":\\s*\"Configured\"", summary);
            Assert.Matches("\"providers\":\\s*\\[\\s*\"File\"\\s*\\]", summary);

            var wizardShown = false;
            // The flag is set only when the wizard message carries this same main view model.
            Messenger.Default.Register<MainViewModelMessages.ShowPresetWizard>(this, MainViewModelMessages.Token, m => wizardShown = m.Content == vm);
            // Resetting with true is expected to show the preset wizard and to copy each .defaults
            // file back over its live file.
            await vm.ResetToDefaultSettingsAsync(true);
            Assert.True(wizardShown);
            Assert.Equal(Text("conf/defines.d/server.conf.defaults"), Conf);
            Assert.Equal(Text("conf/.htpasswd.defaults"), Text("conf/.htpasswd"));
        }

        [Fact]
        public async Task RemoteAccess_WithoutTls_IsSavedAsInsecure()
        {
            var vm = await Load();
            // Remote connections are allowed without TLS, so the listen address becomes the
            // wildcard and both the summary file and the on-screen summary report the remote state
            // as insecure.
            vm.RemoteSettings.AreRemoteConnectionsAllowed = true;
            await Save(vm);
            Assert.Contains("Define LISTEN_ADDRESS *", Conf);
            Assert.Matches("\"status\":\\s*\"Insecure\"", Text("config/summary.json"));
            Assert.Equal(Resources.RemoteSettingsSummaryRemoteInsecure, vm.RemoteSettings.ConfigurationSummary);
        }

        [Fact]
        public async Task TrustedOrigins_AreRequired_ThenSaved()
        {
            var vm = await Load();
            // Trusted-origin mode starts with an empty last origin entry, so the commit is blocked
            // and its command cannot execute until that entry is filled.
            vm.RemoteSettings.CorsMode = CorsMode.EnableTrustedOrigins;
            Assert.Equal(Resources.IssueMustEnterAnOrigin, vm.CommitIssueText);
            Assert.False(vm.CommitAsyncCommand.CanExecute(StoreTypes.All));
            vm.RemoteSettings.TrustedOrigins.Last().Value = "http://a.test";
            Assert.Equal(string.Empty, vm.CommitIssueText);
            await Save(vm);
            Assert.Contains("Define CORS_ENABLED", Conf);
            Assert.Contains("Define CORS_TRUSTED_ORIGINS http://a.test", Conf);
            Assert.Matches("\"cors\":\\s*\"TrustedOrigins\"", Text("config/summary.json"));
        }

        [Fact]
        public async Task PreferredHost_IsValidated()
        {
            var vm = await Load();
            var remote = vm.RemoteSettings;
            // Host validation is checked with remote connections allowed. Each bad value must
            // raise exactly one error: an underscore gets its own message, and a space gets the
            // general invalid-name one.
            remote.AreRemoteConnectionsAllowed = true;
            remote.CurrentServerHost = "bad_host";
            Assert.Equal(Resources.PreferredHostNameUnderscoresError, remote.GetErrors(nameof(remote.CurrentServerHost)).Cast<string>().Single());
            Assert.Equal(Resources.IssueInvalidHostName, vm.CommitIssueText);
            remote.CurrentServerHost = "two words";
            Assert.Equal(Resources.PreferredHostNameInvalidError, remote.GetErrors(nameof(remote.CurrentServerHost)).Cast<string>().Single());
            Assert.Equal(Resources.IssueInvalidHostName, vm.CommitIssueText);
            remote.CurrentServerHost = "host.test";
            // A valid name clears both the property's errors and the main window's commit issue.
            Assert.False(remote.HasErrors);
            Assert.Equal(string.Empty, vm.CommitIssueText);
        }

        [Fact]
        public async Task ServerControl_EnablesTheServer_ControlFailsWithoutAService()
        {
            var vm = await Load();
            // Enabling the server also hides the server-disabled banner, and the summary file then
            // records the server as enabled.
            vm.EnableServerCommand.Execute(null);
            Assert.True(vm.ServerControl.IsServerEnabled);
            Assert.False(vm.ShowServerDisabled);
            await Save(vm);
            Assert.Matches("\"server\":\\s*\\{\\s*\"enabled\":\\s*true", Text("config/summary.json"));
            // The test folder has no real service to control, so starting wraps the failure in an
            // exception with the unavailable-service message.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => vm.ServerControl.StartServerCommand.ExecuteAsync(null));
            Assert.Equal(Resources.ServerControlUnavailableError, error.Message);
            // The missing name is refused before a controller is built: Mono's finalizer would dispose a half-built
            // one and end the process (the test host's legacy exception policy hides that, hence the exception's type).
            Assert.IsType<ArgumentNullException>(error.InnerException.InnerException);
            // The forced collection and the finalizer wait make finalizers for objects left behind
            // by the failed start run within this test, not during a later one.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        [Fact]
        public async Task LoadErrors_AndSummary_ListWhatWasLoaded()
        {
            var vm = await Load();
            // Exactly one load error about the firewall name carries a resolution, and exactly two
            // load errors carry one in all.
            Assert.Equal(new[] { Resources.UnableToLoadFirewallResolution }, vm.LoadErrors.Errors.Where(e => e.HasResolution && e.Description == Resources.UnableToLoadFirewallNameError).Select(e => e.Resolution));
            Assert.Equal(2, vm.LoadErrors.Errors.Count(e => e.HasResolution));
            IConfigurationErrorsViewModel shown = null;
            Messenger.Default.Register<MainViewModelMessages.ShowConfigurationErrors>(this, MainViewModelMessages.Token, m => shown = m.Content);
            // The command must send the same errors view model, not a copy, through the default
            // messenger.
            vm.ViewLoadErrorsCommand.Execute(null);
            Assert.Same(vm.LoadErrors, shown);

            var rows = vm.ConfigurationSummary.Rows;
            // The summary rows come in a fixed order: authentication, TLS, remote, then server
            // control.
            Assert.Equal(new[] { Resources.AuthenticationSettingsCategory, Resources.TlsSettingsCategory, Resources.RemoteSettingsCategory, Resources.ServerControlCategory },
                rows.Select(r => r.ConfigurationCategory));
            // The server-control row reads disabled because nothing in this test enabled the
            // server.
            Assert.Equal(Resources.ServerSummaryDisabled, rows[3].ConfigurationSummary);
        }

        [Fact]
        public async Task Roles_LdapGroupMapping_IsRequiredThenSaved()
        {
            var vm = await Load();
            // A new mapping cannot be added until a mapping type is chosen and its name is filled
            // in.
            var role = vm.RoleStore.AddRole("operators");
            Assert.False(role.AddMappingCommand.CanExecute(null));
            role.SelectedMappingType = MappingType.LdapGroup;
            ((LdapStringMappingViewModel)role.NewMapping).Name = "cn=x";
            role.AddMappingCommand.Execute(null);
            var mapping = (LdapStringMappingViewModel)role.Mappings.Single();
            // Emptying the name of a mapping already in the list raises the missing-group issue
            // until a name is entered again.
            mapping.Name = "";
            Assert.Equal(Resources.IssueMustProvideGroupMapping, vm.CommitIssueText);
            mapping.Name = "cn=ops,dc=test";
            await Save(vm);
            // Each role mapping is stored as one line in the form r:role:ldap-group:name.
            Assert.Contains("r:operators:ldap-group:cn=ops,dc=test", File.ReadAllLines(Path.Combine(_root, "conf/.htroles")));
        }

        [Fact]
        public async Task Privileges_SetAllToAdmins_IsSaved()
        {
            var vm = await Load();
            vm.Applications.Single(a => a.Name == "app").SetAllToAdminsCommand.Execute(null);
            await Save(vm);
            // Setting every privilege of the application to admins leaves one line in its
            // privilege file, read:admins.
            Assert.Equal(new[] { "read:admins" }, File.ReadAllLines(Path.Combine(_root, "conf/htpriv.d/app.htpriv")));
        }

        [Fact]
        public async Task Tls_SelfSigned_IsGeneratedAndSaved()
        {
            var vm = await Load();
            vm.TlsSettings.Mode = TlsMode.SelfSigned;
            ((TlsSettingsViewModel)vm.TlsSettings).ShouldTrustSelfSigned = false;
            await vm.TlsSettings.GenerateSelfSignedCertAsyncCommand.ExecuteAsync(false);
            await Save(vm);
            Assert.Contains("Define TLS_ENABLED", Conf);
            // After generation, the certificate and key paths written to server.conf must not be
            // empty quotes.
            Assert.DoesNotContain("Define TLS_CERTIFICATE_PATH \"\"", Conf);
            Assert.DoesNotContain("Define TLS_KEY_PATH \"\"", Conf);
            Assert.Matches("\"https\":\\s*\\{\\s*\"enabled\":\\s*true", Text("config/summary.json"));
        }

        [Fact]
        public async Task Authentication_DomainAndLocal_AndAnApiKey()
        {
            var vm = await Load();
            vm.AuthenticationSettings.WindowsMode = WindowsAuthnMode.DomainAndLocal;
            var authn = (AuthenticationSettingsViewModel)vm.AuthenticationSettings;
            // The key is generated for the user bob, and after saving, exactly one stored key is
            // found for that user.
            authn.ApiKeyUser = "bob";
            await authn.GenerateApiKeyAsyncCommand.ExecuteAsync(null);
            Assert.False(string.IsNullOrEmpty(authn.GeneratedApiKey));
            await Save(vm);
            Assert.Equal(1, await ((AuthenticationSettingsViewModel)vm.AuthenticationSettings).CheckApiKeysAsync("bob"));
        }

        [Fact]
        public async Task Wizard_HelpFlow_RecommendsSecureRemote_AndAPresetLeavesTheHelpPages()
        {
            var wizard = (await Load()).CreateSetupWizard(false);
            var presets = (SelectPresetPageViewModel)wizard.Pages[0];
            // Choosing the help preset leads through the client access, network type and data
            // protection pages. Picking remote, private and HTTPS there must end on a
            // recommendation of the secure remote preset.
            presets.Preset = PresetType.Help;
            wizard.NextPageCommand.Execute(null);
            ((ClientAccessPageViewModel)wizard.SelectedPage).SelectRemoteCommand.Execute(null);
            ((NetworkTypePageViewModel)wizard.SelectedPage).SelectPrivateCommand.Execute(null);
            ((DataProtectionPageViewModel)wizard.SelectedPage).SelectHttpsCommand.Execute(null);
            Assert.Equal(PresetType.SecureRemote, ((PresetRecommendationPageViewModel)wizard.SelectedPage).Preset);

            // Going back to the presets page and choosing simple local must skip every help page.
            wizard.ChangeToPageCommand.Execute(presets);
            presets.Preset = PresetType.SimpleLocal;
            wizard.NextPageCommand.Execute(null);
            Assert.IsNotType<ClientAccessPageViewModel>(wizard.SelectedPage);
            Assert.Null(wizard.SelectedPage as PresetHelpPageViewModel);
        }

        [Fact]
        public async Task Wizard_SimpleLocal_WritesTheConfigurationThenRestarts()
        {
            var wizard = (await Load()).CreateSetupWizard(false);
            ((SelectPresetPageViewModel)wizard.Pages[0]).Preset = PresetType.SimpleLocal;
            // The loop is capped at 20 steps, so a wizard that never reaches its last page stops
            // the loop instead of hanging the test. The admin password and its confirmation are
            // filled in whenever the authentication page is current.
            for (var step = 0; step < 20 && wizard.SelectedPage != wizard.Pages.Last(); step++)
            {
                if (wizard.SelectedPage is SelectAuthenticationPageViewModel providers)
                {
                    providers.AdminPassword = providers.ConfirmAdminPassword = "secret";
                }

                wizard.MoveToNextPage(false);
            }

            // The wizard enables the server and restarts it after writing; here the service is the dummy, whose
            // control fails, so the files are written and the wizard stays open.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => wizard.FinishAsyncCommand.ExecuteAsync(null));
            Assert.Equal(Resources.ServerControlUnavailableError, error.Message);
            // The password file's admin line must have been rewritten before the restart failed,
            // and server.conf must already be marked configured.
            Assert.NotEqual(TestConfigurationFolder.Users[0], File.ReadAllLines(Path.Combine(_root, "conf/.htpasswd")).Single(l => l.StartsWith("admin:")));
            Assert.Contains("Define SERVER_CONFIGURED", Conf);
        }
    }
}
