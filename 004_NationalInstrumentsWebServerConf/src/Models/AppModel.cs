/*
 * Builds and owns every configuration store of the web server, loads them in one pass and commits
 * selected groups of them. The constructor wires file-backed role, user, settings and summary
 * stores, plus several stores that read and write through the shared SettingsStore. If the service
 * cannot be created, a placeholder carrying a parse error takes its place. Load rebuilds the
 * privilege stores from the privilege directory on every call and joins all load errors. Both
 * commit methods start the selected commits together and refuse when the model is read-only;
 * Dispose releases the file cleaner and API key store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models.Database;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Services;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    internal sealed class AppModel : IAppModel
    {
        private readonly IApiKeyStore _apiKeyStore;
        private readonly AppPaths _paths;
        /// <summary>
        /// Cleaned at the start of every Load and shared with the certificate manager.
        /// </summary>
        private readonly DisposableFileCleaner _cleaner;
        /// <summary>
        /// Rebuilt from disk and sorted by Description on every Load.
        /// </summary>
        private readonly List<IPrivilegeStore> _privStores;

        private static IServerSettingsStore CreateSettingsStore(AppPaths paths, bool readOnly)
        {
            var stores = Directory.GetFiles(paths.SettingsStoreDir, "*.conf")
                .Select(f =>
                {
                    var defaultsFile = f + ".defaults";
                    var defaults = File.Exists(defaultsFile) ? new ConfFile(defaultsFile, false, readOnly) : null;
                    return new ConfDefinesStore(new ConfFile(f, false, readOnly), defaults);
                });
            return new AggregateSettingsStore(stores);
        }

        public AppModel(AppPaths paths, bool readOnly, ICertificateGenerator generator,
            IUserEditor userEditor, ISystemFirewallRule firewall, string serviceName)
        {
            // SettingsStore must exist before the authentication, TLS, remote and property stores
            // that wrap it. TlsStore must exist before the certificate manager that takes it, so
            // this order matters.
            _cleaner = new DisposableFileCleaner();
            var csStore = new ConfFile(paths.ConfigurationSummaryStore, true, readOnly);
            // The defaults files receive true where the working files receive readOnly, so they
            // open read-only in every mode.
            var roleDefaults = new ConfFile(paths.RoleStore + ".defaults", false, true);
            var userDefaults = new ConfFile(paths.UserStore + ".defaults", false, true);

            _paths = paths;
            IsReadOnly = readOnly;
            FirewallRule = firewall;
            WindowsObjectFactory = new WindowsObjectFactory();
            RoleStore = new HtRoleStore(new ConfFile(paths.RoleStore, false, readOnly), roleDefaults,
                new ConfFile(paths.SystemLinkAdminsRoleStore, true, false), WindowsObjectFactory);
            ConfigurationSummaryStore = new JsonConfigurationSummaryStore(csStore);
            SettingsStore = CreateSettingsStore(paths, readOnly);
            _apiKeyStore = new DatabaseApiKeyStore(new ServerDataContextFactory(readOnly, paths.DataStore));
            UserStore = new HtUserStore(new ConfFile(paths.UserStore, false, readOnly), userEditor, userDefaults);
            AuthenticationStore = new SettingsBackedAuthenticationStore(SettingsStore);
            TlsStore = new SettingsBackedTlsStore(SettingsStore);
            RemoteStore = new SettingsBackedRemoteStore(SettingsStore);
            ServerProperties = new SettingsBackedServerPropertyStore(SettingsStore);
            CertificateManager = new ServerCertificateManager(paths, generator,
                new X509CertificateReader(paths, generator), new WindowsCertificateStore(), TlsStore, _cleaner);
            NetworkProperties = new SystemNetworkProperties();

            _privStores = new List<IPrivilegeStore>();
            // If the service cannot be created, construction still succeeds: the failure is kept
            // inside the placeholder as an HtParseException with a resolution message.
            try
            {
                WebServerService = new WindowsService(serviceName, ConfigurationSummaryStore);
            }
            catch (Exception ex)
            {
                WebServerService = new DummySystemService(new HtParseException(Resources.UnableToLoadServiceNameError,
                    ex, Resources.UnableToLoadServiceNameResolution));
            }
        }

        public bool IsReadOnly { get; }
        public IApiKeyStore ApiKeyStore => _apiKeyStore;
        public IServerSettingsStore SettingsStore { get; }
        public IServerPropertyStore ServerProperties { get; }
        public IConfigurationSummaryStore ConfigurationSummaryStore { get; }
        public IRoleStore RoleStore { get; }
        public IAuthenticationStore AuthenticationStore { get; }
        public ICertificateManager CertificateManager { get; }
        public INetworkProperties NetworkProperties { get; }
        public ITlsStore TlsStore { get; }
        public IRemoteSettingsStore RemoteStore { get; }
        public ISystemFirewallRule FirewallRule { get; }
        public ISystemService WebServerService { get; }
        public IUserStore UserStore { get; }
        public IWindowsObjectFactory WindowsObjectFactory { get; }
        public IEnumerable<IPrivilegeStore> PrivilegeStores => _privStores;
        

        /// <summary>
        /// Each store's Load is called in sequence here, settings first; only joining the error
        /// sequences is deferred.
        /// </summary>
        public IEnumerable<ILoadError> Load()
        {
            _cleaner.Clean();

            var errors = SettingsStore.Load();
            errors = errors.Concat(ConfigurationSummaryStore.Load());
            errors = errors.Concat(CertificateManager.Load());
            errors = errors.Concat(RoleStore.Load());

            _privStores.Clear();
            // Each *.xml definition removes its matching .htpriv path from this set, so what
            // remains are .htpriv files with no definition. The match uses the default ordinal,
            // case-sensitive comparer on full paths.
            var priv = new HashSet<string>(Directory.GetFiles(_paths.PrivStoreDir, "*.htpriv"));
            foreach (var privFile in Directory.GetFiles(_paths.PrivStoreDir, "*.xml"))
            {
                // Example: a.xml, a.htpriv and b.htpriv give store "a" from both "a" files, and
                // store "b" from b.htpriv alone in the loop below. A c.xml with no c.htpriv passes
                // htPrivMissing = true for c.htpriv.
                var privName = Path.GetFileNameWithoutExtension(privFile);
                var htPriv = Path.Combine(_paths.PrivStoreDir, privName + ".htpriv");

                // consider the default priv file as removed from the startup priv files
                var htPrivMissing = !priv.Remove(htPriv);

                IEnumerable<IConfFile> startupPrivs = null;
                var privPath = Path.Combine(_paths.PrivStoreDir, privName);
                // An optional subdirectory named after the privilege holds its startup XML files;
                // startupPrivs stays null when it is absent.
                if (Directory.Exists(privPath))
                    startupPrivs = Directory.GetFiles(privPath, "*.xml")
                        .Select(p => new ConfFile(p, false, IsReadOnly));
                // Each definition-backed store also gets "<name>.conf" from AppSettingsStoreDir,
                // opened with the same flag as for a missing .htpriv.
                var store = new HtPrivStore(privName, new ConfFile(htPriv, htPrivMissing, IsReadOnly),
                    new ConfFile(privFile, false, IsReadOnly), startupPrivs,
                    new ConfFile(Path.Combine(_paths.AppSettingsStoreDir, privName + ".conf"), true, IsReadOnly));
                errors = errors.Concat(store.Load());
                _privStores.Add(store);
            }
            // Leftover .htpriv files get stores with no definition and no startup files.
            foreach (var htPriv in priv)
            {
                var store = new HtPrivStore(Path.GetFileNameWithoutExtension(htPriv),
                    new ConfFile(htPriv, false, IsReadOnly), null, null);
                errors = errors.Concat(store.Load());
                _privStores.Add(store);
            }
            _privStores.Sort((x, y) => x.Description.CompareTo(y.Description));

            errors = errors.Concat(ApiKeyStore.Load());
            errors = errors.Concat(UserStore.Load());
            errors = errors.Concat(FirewallRule.Load());
            errors = errors.Concat(WebServerService.Load());
            
            return errors;
        }

        /// <summary>
        /// A read-only model returns a faulted task instead of throwing, so callers see the error
        /// when awaiting. With no matching flag set, the list stays empty and WhenAll returns an
        /// already completed task; Settings|Roles, for example, yields three tasks.
        /// </summary>
        public System.Threading.Tasks.Task CommitAsync(StoreTypes stores)
        {
            if (IsReadOnly)
                return
                    System.Threading.Tasks.Task.FromException(
                        new InvalidOperationException(Resources.ModifyingReadOnlyConfigurationException));

            // The privilege tasks seed the list that the other flags append to.
            var tasks = stores.HasFlag(StoreTypes.Privileges)
                ? PrivilegeStores.Select(store => store.CommitAsync()).ToList()
                : new List<System.Threading.Tasks.Task>();
            if (stores.HasFlag(StoreTypes.Settings))
            {
                tasks.Add(SettingsStore.CommitAsync());
                tasks.Add(ConfigurationSummaryStore.CommitAsync());
            }
            if (stores.HasFlag(StoreTypes.Certificates))
            {
                tasks.Add(CertificateManager.CommitAsync());
            }

            if (stores.HasFlag(StoreTypes.Roles))
            {
                tasks.Add(RoleStore.CommitAsync());
            }

            if (stores.HasFlag(StoreTypes.Users))
            {
                tasks.Add(ApiKeyStore.CommitAsync());
                tasks.Add(UserStore.CommitAsync());
            }

            if (stores.HasFlag(StoreTypes.SystemSettings))
            {
                tasks.Add(FirewallRule.CommitAsync());
                tasks.Add(WebServerService.CommitAsync());
            }
            
            return System.Threading.Tasks.Task.WhenAll(tasks);
        }

        /// <summary>
        /// resetAuthzSettings adds the privilege, role, API key and user stores. Settings, summary,
        /// certificates, firewall and service are reset in either case.
        /// </summary>
        public System.Threading.Tasks.Task CommitDefaultServerSettingsAsync(bool resetAuthzSettings)
        {
            if (IsReadOnly)
                return
                    System.Threading.Tasks.Task.FromException(
                        new InvalidOperationException(Resources.ModifyingReadOnlyConfigurationException));

            List<System.Threading.Tasks.Task> tasks;
            if (resetAuthzSettings)
            {
                tasks = PrivilegeStores.Select(store => store.CommitDefaultsAsync()).ToList();
                tasks.Add(RoleStore.CommitDefaultsAsync());
                tasks.Add(ApiKeyStore.CommitDefaultsAsync());
                tasks.Add(UserStore.CommitDefaultsAsync());
            }
            else
            {
                tasks = new List<System.Threading.Tasks.Task>();
                
            }
            tasks.Add(SettingsStore.CommitDefaultsAsync());
            tasks.Add(ConfigurationSummaryStore.CommitDefaultsAsync());
            tasks.Add(CertificateManager.CommitDefaultsAsync());
            tasks.Add(FirewallRule.CommitDefaultsAsync());
            tasks.Add(WebServerService.CommitDefaultsAsync());

            return System.Threading.Tasks.Task.WhenAll(tasks);
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposing is always true here since only Dispose calls this.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cleaner.Dispose();
                _apiKeyStore.Dispose();
            }
        }

        #endregion
    }
}
