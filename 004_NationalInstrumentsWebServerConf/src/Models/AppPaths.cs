// ReSharper disable MemberCanBePrivate.Global
namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Holds the file and directory locations. AppModel scans SettingsStoreDir for *.conf and
    /// PrivStoreDir for *.xml and *.htpriv. It reads RoleStore and UserStore next to their
    /// ".defaults" siblings, and DefaultsManager copies DataStore from DataStore + ".defaults".
    /// </summary>
    public sealed class AppPaths
    {
        public string AppSettingsStoreDir { get; set; }
        public string CertStoreDir { get; set; }
        public string ConfigurationSummaryStore  { get; set; }
        public string DataStore { get; set; }
        public string SettingsStoreDir { get; set; }
        public string KeyStoreDir { get; set; }
        public string PrivStoreDir { get; set; }
        public string RoleStore { get; set; }
        public string SystemLinkAdminsRoleStore { get; set; }
        public string RootCertificateStore { get; set; }
        public string ServerDir { get; set; }
        public string UserStore { get; set; }
    }
}
// ReSharper restore MemberCanBePrivate.Global
