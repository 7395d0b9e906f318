/*
 * Gathers one server's configuration stores, certificate manager, network facts, firewall rule,
 * web server service and Windows object factory behind one disposable interface, so callers load,
 * save and reset them together. Load reports problems as a list of load errors rather than
 * throwing them. CommitAsync takes a StoreTypes combination that picks which groups are written.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Services;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// All configuration stores of one server, loaded, saved and reset as one unit.
    /// </summary>
    public interface IAppModel : IDisposable
    {
        bool IsReadOnly { get; }

        IApiKeyStore ApiKeyStore { get; }

        IServerSettingsStore SettingsStore { get; }

        IServerPropertyStore ServerProperties { get; }

        IConfigurationSummaryStore ConfigurationSummaryStore { get; }

        IRoleStore RoleStore { get; }

        IAuthenticationStore AuthenticationStore { get; }

        ICertificateManager CertificateManager { get; }

        INetworkProperties NetworkProperties { get; }

        ITlsStore TlsStore { get; }

        IRemoteSettingsStore RemoteStore { get; }

        ISystemFirewallRule FirewallRule { get; }

        ISystemService WebServerService { get; }

        IUserStore UserStore { get; }

        IWindowsObjectFactory WindowsObjectFactory { get; }

        IEnumerable<IPrivilegeStore> PrivilegeStores { get; }

        /// <summary>
        /// Loads every store and returns all load errors.
        /// </summary>
        IEnumerable<ILoadError> Load();

        /// <summary>
        /// The stores argument is a flag set: Settings | Users is 1 + 8 = 9 and selects those two
        /// groups, while All is 63 and selects every group.
        /// </summary>
        Task CommitAsync(StoreTypes stores);

        Task CommitDefaultServerSettingsAsync(bool resetAuthzSettings);
    }
}
