using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class HtPrivStoreTests
    {
        private const string Ns = "xmlns='urn:com:ni:web:privilege'";

        [Fact]
        public async Task Commit_WritesSortedLinesOfDefinedPrivileges_AndTheRoutesConf()
        {
            var folder = new AuthzConfigFolder();
            folder.Write("conf/htpriv.d/app.xml", $"<application {Ns} name='app'><description xml:lang='en'>App</description>",
                "<privileges><privilege id='read' allowDevices='true'><role id='everyone'/></privilege>",
                "<privilege id='write'><role id='admins'/></privilege></privileges>",
                "<routes><directory path='/app/data' privilege='read'/><directory path='/' privilege='write'/></routes></application>");
            // Add-ons are read from every *.xml in htpriv.d/app/.
            Directory.CreateDirectory(folder["conf/htpriv.d/app"]);
            folder.Write("conf/htpriv.d/app/more.xml", $"<applicationAddon {Ns} application='app'>",
                "<privileges><privilege id='extra'><role id='users'/></privilege></privileges></applicationAddon>");
            // The role list is unsorted, and "gone" is a privilege the definition does not have.
            var file = folder.Write("conf/htpriv.d/app.htpriv", "write:users admins", "gone:admins");
            var store = folder.PrivStore("app");

            Assert.Empty(store.Load());
            Assert.Equal("App", store.Description);
            await store.CommitAsync();

            // Role lists are sorted and undefined privileges dropped. Defined privileges missing
            // from the file are appended with their XML roles, add-on last. With allowDevices,
            // "read" gets the ": :*" suffix.
            Assert.Equal(new[] { "write:admins users", "read:everyone: :*", "extra:users" }, File.ReadAllLines(file));
            // The "/" route becomes ${HTDOCS_PATH} and comes first, with the browser section.
            // Deeper routes follow, each in its own block.
            Assert.Equal(new[]
            {
                "# Auto-generated conf file for app", "# Changes to this file will be lost when regenerated", "",
                "<Directory \"${HTDOCS_PATH}\">", "  Use NIAuthnEnableBrowsers", "  Use NIAuthnRequirePrivilege app write", "</Directory>",
                "", "<Directory \"${HTDOCS_PATH}/app/data\">", "  Use NIAuthnRequirePrivilege app read", "</Directory>",
            }, File.ReadAllLines(folder["conf/conf.d/app.conf"]));

            await store.CommitDefaultsAsync();
            // Defaults come from the XML alone, in definition order, add-on last.
            Assert.Equal(new[] { "read:everyone: :*", "write:admins", "extra:users" }, File.ReadAllLines(file));
        }

        [Fact]
        public async Task BrokenDefinition_IsReported_AndDisabledStore_IsNeverWritten()
        {
            var folder = new AuthzConfigFolder();
            folder.Write("conf/htpriv.d/bad.xml", $"<application {Ns}><bogus/></application>");
            // A root with no name and an unknown element gives one error that names the store.
            var error = Assert.Single(folder.PrivStore("bad").Load());
            Assert.Equal(string.Format(Resources.PrivilegeXmlFileLoadError_Name, "bad"), error.Message);

            folder.Write("conf/htpriv.d/off.xml", $"<application {Ns} disabled='true'><privileges><privilege id='p'/></privileges></application>");
            var file = folder.Write("conf/htpriv.d/off.htpriv", "p:users");
            var store = folder.PrivStore("off");
            // ToArray runs the whole load; IsDisabled is read only after it.
            store.Load().ToArray();
            Assert.True(store.IsDisabled);

            await store.CommitAsync();
            // A disabled store keeps its .htpriv as it was and writes no routes conf.
            Assert.Equal(new[] { "p:users" }, File.ReadAllLines(file));
            Assert.False(File.Exists(folder["conf/conf.d/off.conf"]));
        }
    }
}
