/*
 * Tests the role store over a .htroles file of description lines (d:id:text) and mapping lines
 * (r:id:type:value). Load returns warnings with line numbers. Commit comments out rejected lines,
 * each below its resolution text, and rewrites mappings and descriptions in its own order. It also
 * exports the admins role's LDAP mappings as Super User policies to a JSON file. Committing
 * defaults copies the .defaults file back and empties that export.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class HtRoleStoreTests
    {
        [Fact]
        public async Task Load_ReportsBadLines_AndCommit_RewritesRolesAndExportsAdmins()
        {
            var folder = new AuthzConfigFolder();
            var file = folder.Write("conf/.htroles", "# roles", "d:operators:Operators", "r:operators:ldap-group:cn=ops,dc=test",
                "r:users:user:bob", "r:operators:bogus:x", "x:y", "r:admins:user:admin", "r:admins:ldap-group:cn=admins,dc=test",
                "r:admins:ldap-attribute:dn=cn=admin,dc=test");
            var store = folder.RoleStore();

            // Expected order: line warnings as they occur, then the description-placement warning,
            // then a line-0 warning for the missing configuration summary.
            var errors = store.Load().Select(e => e.LineNumber + ":" + e.Message);
            Assert.Equal(new[]
            {
                "4:" + string.Format(Resources.RoleCannotHaveMappingsWarning_ID, "users"),
                "5:" + string.Format(Resources.RoleMappingEntryHasUnknownTypeWarning_ID_Type, "operators", "bogus"),
                "6:" + string.Format(Resources.InvalidRoleFileEntryTypeWarning_Type, "x"),
                "2:" + string.Format(Resources.RoleDescriptionAboveMappingWarning_ID, "operators"),
                "0:" + Resources.ConfigurationSummaryMissingWarning,
            }, errors);

            await store.CommitAsync();
            // Admins' mappings come out as ldap-group, ldap-attribute, user, not in file order,
            // and the operators description moves after all mappings.
            Assert.Equal(new[]
            {
                "# roles", "r:operators:ldap-group:cn=ops,dc=test",
                "#" + Resources.RoleCannotHaveMappingsResolution, "#r:users:user:bob",
                "#" + Resources.UnknownRoleMappingTypeResolution, "#r:operators:bogus:x",
                "#" + Resources.InvalidRoleFileEntryTypeResolution, "#x:y",
                "r:admins:ldap-group:cn=admins,dc=test", "r:admins:ldap-attribute:dn=cn=admin,dc=test", "r:admins:user:admin", "d:operators:Operators",
            }, File.ReadAllLines(file));
            // Only admins' LDAP mappings are exported, not user:admin; an ldap-attribute value
            // such as dn=cn=admin,dc=test splits at its first '=' into selector key dn and value
            // cn=admin,dc=test.
            var mappings = JObject.Parse(File.ReadAllText(folder["config/systemlink-security-admins.json"]))["authMappings"];
            Assert.True(JToken.DeepEquals(JArray.Parse(
                "[{type:'ldap-group',selector:{selectorKey:'group',selectorValue:'cn=admins,dc=test'},policy:'Super User'}," +
                "{type:'ldap-attribute',selector:{selectorKey:'dn',selectorValue:'cn=admin,dc=test'},policy:'Super User'}]"), mappings), mappings.ToString());
        }

        [Fact]
        public async Task MappingAdded_ToARoleWhoseOnlyMappingLineWasRejected_IsWritten()
        {
            var folder = new AuthzConfigFolder();
            // The role's only mapping line is rejected at load, so operators exists only through
            // its description; a mapping added to it later must still be written.
            var file = folder.Write("conf/.htroles", "r:operators:ldap-attribute:bad", "d:operators:Operators");
            var store = folder.RoleStore();
            store.Load();

            store.Roles["operators"].Mappings.Add(new Mapping(MappingType.LdapGroup, "cn=ops"));
            await store.CommitAsync();
            Assert.Contains("r:operators:ldap-group:cn=ops", File.ReadAllLines(file));
        }

        [Fact]
        public async Task CommitDefaults_RestoresTheRoles_AndEmptiesTheExport()
        {
            var folder = new AuthzConfigFolder();
            // The live file and its .defaults differ; restoring defaults must replace the file's
            // lines and leave the export with an empty authMappings array.
            folder.Write("conf/.htroles", "r:admins:ldap-group:cn=admins");
            folder.Write("conf/.htroles.defaults", "r:admins:user:admin");
            var store = folder.RoleStore();
            store.Load();

            await store.CommitDefaultsAsync();
            Assert.Equal(new[] { "r:admins:user:admin" }, File.ReadAllLines(folder["conf/.htroles"]));
            Assert.Empty(JObject.Parse(File.ReadAllText(folder["config/systemlink-security-admins.json"]))["authMappings"]);
        }
    }
}
