using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// The privileges of one application and the roles granted each.
    /// </summary>
    public interface IPrivilegeStore : IStore
    {
        string Name { get; }

        string Description { get; }

        string LongDescription { get; }

        string Link { get; }

        bool IsDisabled { get; }

        IEnumerable<Privilege> Privileges { get; }
    }
}
