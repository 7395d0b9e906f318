using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.SharedModels;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using System;
using System.IO;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// A web server configuration API.
    /// </summary>
    /// <seealso cref="IServerConfiguration" />
    public sealed class ServerConfiguration : IServerConfiguration
    {
        private const string HtPasswdExecutableName = "htpasswd.exe";
        private const string OpenSslExecutableName = "openssl.exe";
        private const string ServerExecutableName = "httpd.exe";
        private AppModel _model;
        private MainWindowViewModel _viewModel;

        /// <inheritdoc/>
        public bool IsReadOnly { get; }

        /// <inheritdoc/>
        public AppPaths Paths { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConfiguration" /> class.
        /// </summary>
        /// <param name="basePath">The server base path.</param>
        /// <param name="readOnly">
        /// A value indicating whether the configuration is opened in "read-only" mode. If <see langword="true" />, the configuration cannot
        /// be modified.
        /// </param>
        public ServerConfiguration(string basePath = null, bool readOnly = false)
        {
            IsReadOnly = readOnly;

            // Get settings from the registry if they weren't passed in.
            string dataPath;
            string configurationPath;
            // When no base path is given, all three paths come from the registry, and a missing
            // key or a non-string value throws InvalidOperationException from this constructor.
            // When a base path is given, data and config sit directly under it.
            if (basePath == null)
            {
                using (var globalConfig = new GlobalServerConfiguration())
                {
                    basePath = globalConfig.ReadPath();
                    configurationPath = globalConfig.ReadConfigurationPath();
                    dataPath = globalConfig.ReadDataPath();
                }
            }
            else
            {
                basePath = Path.GetFullPath(basePath);
                dataPath = Path.Combine(basePath, "data");
                configurationPath = Path.Combine(basePath, "config");
            }

            // Path gives back a relative path, but we need the full path to pass to the configuration program.
            basePath = Path.GetFullPath(basePath);
            var configurationDirectory = Path.Combine(basePath, "conf");
            var certPath = Path.Combine(basePath, "certs");

            // Every store is derived from three roots. For example, with basePath "C:\srv",
            // UserStore is "C:\srv\conf\.htpasswd", KeyStoreDir is "C:\srv\certs\keys" and
            // DataStore is "C:\srv\data\data.sqlite".
            Paths = new AppPaths
            {
                AppSettingsStoreDir = Path.Combine(configurationDirectory, "conf.d"),
                CertStoreDir = certPath,
                ConfigurationSummaryStore = Path.Combine(configurationPath, JsonConfigurationSummary.SummaryFileName),
                DataStore = Path.Combine(dataPath, "data.sqlite"),
                KeyStoreDir = Path.Combine(certPath, "keys"),
                PrivStoreDir = Path.Combine(configurationDirectory, "htpriv.d"),
                RoleStore = Path.Combine(configurationDirectory, ".htroles"),
                SystemLinkAdminsRoleStore = Path.Combine(configurationPath, "systemlink-security-admins.json"),
                RootCertificateStore = Path.Combine(configurationPath, "root.cer"),
                SettingsStoreDir = Path.Combine(configurationDirectory, "defines.d"),
                ServerDir = basePath,
                UserStore = Path.Combine(configurationDirectory, ".htpasswd")
            };
        }

        /// <summary>
        /// Loads the configuration.
        /// </summary>
        /// <param name="noCreate">
        /// A value indicating whether the configuration will be loaded without creating a
        /// <see cref="IMainWindowViewModel" />. If this is <see langword="false" />, this function must be called from the main UI thread.
        /// </param>
        /// <returns>
        /// A <see cref="IMainWindowViewModel" /> that can be used to display the configuration user interface and control the
        /// configuration's lifetime. If <paramref name="noCreate" /> is <see langword="true" />, this will be <see langword="null" />.
        /// </returns>
        public IMainWindowViewModel Load(bool noCreate = false)
        {
            // The model and view model are built at most once. Later calls return the view model
            // from the first successful build.
            if (_model == null)
            {
                // The openssl and htpasswd executables are expected directly in ServerDir, beside
                // httpd.exe.
                var openSslWrapper = new OpenSslCertificateGenerator(new OpenSslProcess(Path.Combine(Paths.ServerDir, OpenSslExecutableName)));
                var editorWrapper = new HtPasswdEditor(Path.Combine(Paths.ServerDir, HtPasswdExecutableName));
                ISystemFirewallRule firewallWrapper;
                string windowsServiceName;
                using (var globalConfig = new GlobalServerConfiguration())
                {
                    // A firewall problem must not stop loading. Any failure, including reading the
                    // rule name from the registry, becomes a DummyFirewallRule that carries the
                    // error and its resolution.
                    try
                    {
                        firewallWrapper = CreateFirewallWrapper(globalConfig.ReadFirewallRuleName());
                    }
                    catch (Exception exception)
                    {
                        firewallWrapper = new DummyFirewallRule(new HtParseException(Resources.UnableToLoadFirewallNameError, exception, Resources.UnableToLoadFirewallResolution, null));
                    }

                    // Only InvalidOperationException (missing key or non-string value) maps to "no
                    // service". Any other exception escapes Load.
                    try
                    {
                        windowsServiceName = globalConfig.ReadWindowsServiceName();
                    }
                    catch (InvalidOperationException)
                    {
                        windowsServiceName = null;
                    }
                }

                _model = new AppModel(Paths, IsReadOnly, openSslWrapper, editorWrapper, firewallWrapper, windowsServiceName);
            }

            if (_viewModel == null && !noCreate)
            {
                try
                {
                    _viewModel = new MainWindowViewModel(_model);
                }
                catch (Exception)
                {
                    // We must dispose the model manually if the view model constructor throws.
                    _model.Dispose();
                    // Cleared so that Dispose does not dispose the same model a second time.
                    _model = null;
                    throw;
                }
            }

            return _viewModel;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // The view model is disposed before the model it was built on. Both are null if Load
            // never built them.
            _viewModel?.Dispose();
            _model?.Dispose();
        }

        /// <summary>
        /// Returns the existing rule. If the lookup reports FileNotFoundException, it creates a
        /// rule for httpd.exe in ServerDir. Any other failure, including during creation, is
        /// returned as a DummyFirewallRule instead of being thrown.
        /// </summary>
        private ISystemFirewallRule CreateFirewallWrapper(string firewallName)
        {
            try
            {
                var firewall = new WindowsFirewall();
                try
                {
                    return firewall.GetRule(firewallName);
                }
                catch (FileNotFoundException)
                {
                    return firewall.CreateRule(firewallName, Path.Combine(Paths.ServerDir, ServerExecutableName));
                }
            }
            catch (Exception ex)
            {
                return new DummyFirewallRule(new HtParseException(Resources.UnableToLoadFirewall, ex, Resources.UnableToLoadFirewallResolution, null));
            }
        }
    }
}
