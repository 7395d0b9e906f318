using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// The roles by id, with the three built-in ones.
    /// </summary>
    public interface IRoleStore : IStore
    {
        IDictionary<string, Role> Roles { get; }

        Role AdminsRole { get; }

        Role EveryoneRole { get; }

        Role UsersRole { get; }
    }
}
