using System;
using System.IO;
using System.Linq;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace Security.Tests.ServerConfiguration
{
    /// <summary>
    /// A temporary configuration folder (conf/, conf/htpriv.d, conf/conf.d, config/, htpasswd.exe
    /// linked to the htpasswd program) and its user, role and privilege stores, made as AppModel
    /// makes them.
    /// </summary>
    internal sealed class AuthzConfigFolder
    {
        public AuthzConfigFolder()
        {
            // A fresh GUID-named folder per instance, so tests never share stores.
            Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this["conf/htpriv.d"]);
            Directory.CreateDirectory(this["conf/conf.d"]);
            Directory.CreateDirectory(this["config"]);
            // This needs `ln` and `which`, so it runs only where htpasswd is on PATH.
            // HtPasswdEditor then runs the real program under the name the store expects.
            TlsCertificateTests.Run("ln", $"-s \"{TlsCertificateTests.Run("which", "htpasswd").Trim()}\" \"{this["htpasswd.exe"]}\"");
        }

        public string Root { get; }

        public string this[string relativePath] => Path.Combine(Root, relativePath);

        public string Write(string relativePath, params string[] lines)
        {
            File.WriteAllLines(this[relativePath], lines);
            return this[relativePath];
        }

        /// <summary>
        /// The live .htpasswd must exist (false: a missing file throws on read). The third argument
        /// opens the .defaults file read-only.
        /// </summary>
        public HtUserStore UserStore() => new HtUserStore(new ConfFile(this["conf/.htpasswd"], false),
            new HtPasswdEditor(this["htpasswd.exe"]), new ConfFile(this["conf/.htpasswd.defaults"], false, true));

        /// <summary>
        /// Only the admins export json may be missing; it is written on commit.
        /// </summary>
        public HtRoleStore RoleStore() => new HtRoleStore(new ConfFile(this["conf/.htroles"], false),
            new ConfFile(this["conf/.htroles.defaults"], false, true),
            new ConfFile(this["config/systemlink-security-admins.json"], true, false), new WindowsObjectFactory());

        /// <summary>
        /// The store of htpriv.d/name.xml, with its add-ons in htpriv.d/name/ and its routes conf.
        /// </summary>
        public HtPrivStore PrivStore(string name)
        {
            var htPriv = this[$"conf/htpriv.d/{name}.htpriv"];
            // With no htpriv.d/name folder, addons is null rather than empty.
            var addons = Directory.Exists(this["conf/htpriv.d/" + name])
                ? Directory.GetFiles(this["conf/htpriv.d/" + name], "*.xml").Select(p => (IConfFile)new ConfFile(p, false))
                : null;
            // Whether the .htpriv may be missing is fixed here, when the store is built, not when
            // it is read. The routes conf may always be missing.
            return new HtPrivStore(name, new ConfFile(htPriv, !File.Exists(htPriv)),
                new ConfFile(this[$"conf/htpriv.d/{name}.xml"], false), addons,
                new ConfFile(this[$"conf/conf.d/{name}.conf"], true));
        }
    }
}
