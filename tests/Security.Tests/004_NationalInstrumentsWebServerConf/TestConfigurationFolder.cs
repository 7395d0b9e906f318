using System;
using System.Collections.Generic;
using System.IO;
using NationalInstruments.Web.ServerConfiguration.Models;
using Configuration = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    /// <summary>
    /// Builds a temporary configuration folder laid out as <c>ServerConfiguration(basePath)</c> lays it out:
    /// conf/defines.d/server.conf, conf/.htroles, conf/.htpasswd (each with its .defaults), conf/htpriv.d,
    /// certs/keys, config and data.
    /// Later tests add what they need here.
    /// </summary>
    internal static class TestConfigurationFolder
    {
        public static readonly string[] ServerDefines =
        {
            "# Authentication",
            "Define AUTHN_FILE_ENABLED",
            "UnDefine AUTHN_LDAP_ENABLED",
            "UnDefine AUTHN_WINDOWS_ENABLED",
            "UnDefine AUTHN_WINDOWS_UPN",
            "Define AUTHN_CACHE_WINDOWS",
            "UnDefine AUTH_OIDC_ENABLED",
            "Define AUTHN_LDAP_URL \"\"",
            "Define AUTHN_LDAP_BIND_DN \"\"",
            "Define AUTHN_LDAP_BIND_PASSWORD \"\"",
            "Define AUTHN_WINDOWS_DOMAIN \"\"",
            "Define AUTHN_CACHE_TIMEOUT 300",
            "",
            "# TLS",
            "UnDefine TLS_ENABLED",
            "UnDefine TLS_FORWARD",
            "UnDefine TLS_STRICT_TRANSPORT_SECURITY_ENABLED",
            "Define TLS_CERTIFICATE_PATH \"\"",
            "Define TLS_KEY_PATH \"\"",
            "Define HTTP_PORT 80",
            "Define HTTPS_PORT 443",
            "Define SERVER_NAME localhost",
            "",
            "# Remote access",
            "Define LISTEN_ADDRESS 127.0.0.1",
            "UnDefine CORS_ENABLED",
            "Define CORS_TRUSTED_ORIGINS \"\"",
            "Define CUSTOM_SERVER_HOST \"\"",
            "UnDefine SERVER_CONFIGURED",
        };

        public static readonly string[] Roles = { "d:users:Users of the server" };

        public static readonly string[] Users = { "admin:$2y$05$tFN9SVnKFSfa2NmPxhMJG.Q3.Ve.lVdbDlFA402VZwwlo813vXIy2" };

        /// <summary>
        /// Creates a new folder and returns its full path.
        /// </summary>
        public static string Create()
        {
            var root = Path.Combine(Path.GetTempPath(), "srvconf-" + Guid.NewGuid().ToString("N"));
            foreach (var dir in new[] { "conf/defines.d", "conf/htpriv.d", "certs/keys", "config", "data" })
            {
                Directory.CreateDirectory(Path.Combine(root, dir));
            }

            var paths = Paths(root);
            WriteWithDefaults(Path.Combine(paths.SettingsStoreDir, "server.conf"), ServerDefines);
            WriteWithDefaults(paths.RoleStore, Roles);
            WriteWithDefaults(paths.UserStore, Users);
            return root;
        }

        /// <summary>
        /// The paths <c>ServerConfiguration</c> derives from a base path.
        /// </summary>
        public static AppPaths Paths(string root) => new Configuration(root).Paths;

        /// <summary>
        /// Writes a file and its .defaults sibling with the same lines.
        /// </summary>
        public static void WriteWithDefaults(string path, IEnumerable<string> lines)
        {
            File.WriteAllLines(path, lines);
            File.Copy(path, path + ".defaults", true);
        }
    }
}
