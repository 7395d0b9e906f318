using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    /// <summary>
    /// Changes a user's password in a password file.
    /// </summary>
    internal interface IUserEditor
    {
        Task ChangePasswordAsync(string pathToConf, string user, string password);
    }
}
