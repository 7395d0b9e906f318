/*
 * Holds a privilege's id, description, role ids and two flags, all read-only after construction.
 * The copy constructor takes another privilege's values and keeps it as Defaults. The role set is
 * always a new HashSet, so duplicates collapse and changes to it never reach the source.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public class Privilege
    {
        public Privilege(Privilege defaults) : this(defaults.Id, defaults.Description, defaults.Roles, defaults.RequireUser, defaults.AllowDevices)
        {
            Defaults = defaults;
        }

        public Privilege(string id, string description, IEnumerable<string> roles = null, bool requireUser = false, bool allowDevices = false)
        {
            Id = id;
            AllowDevices = allowDevices;
            Description = description;
            RequireUser = requireUser;
            Roles = new HashSet<string>(roles ?? Enumerable.Empty<string>());
        }

        public string Id { get; }
        public bool AllowDevices { get; }
        public string Description { get; }
        public bool RequireUser { get; }
        public ISet<string> Roles { get; }
        public Privilege Defaults { get; }
    }
}
