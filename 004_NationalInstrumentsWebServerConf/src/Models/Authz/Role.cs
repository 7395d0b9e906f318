/*
 * Holds a role's id, editable description, built-in kind and mapping list. When canHaveMappings is
 * false, Mappings is null and any given mappings are dropped. Otherwise the list is a fresh copy,
 * which is empty when no mappings are given.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public class Role
    {
        public Role(string id, string description = "", IEnumerable<Mapping> mappings = null, BuiltInRoleType builtIn = BuiltInRoleType.None, bool canHaveMappings = true)
        {
            Id = id;
            Description = description;
            BuiltIn = builtIn;
            CanHaveMappings = canHaveMappings;
            Mappings = canHaveMappings ? new List<Mapping>(mappings ?? Enumerable.Empty<Mapping>()) : null;
        }

        public string Id { get; }
        public string Description { get; set; }
        public IList<Mapping> Mappings { get; }
        public BuiltInRoleType BuiltIn { get; }
        public bool CanHaveMappings { get; }
    }
}
