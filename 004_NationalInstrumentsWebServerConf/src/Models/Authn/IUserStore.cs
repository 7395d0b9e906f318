using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    /// <summary>
    /// The file users; a user whose ChangedPassword is set gets it on commit.
    /// </summary>
    public interface IUserStore : IStore
    {
        IList<User> Users { get; }
    }
}
