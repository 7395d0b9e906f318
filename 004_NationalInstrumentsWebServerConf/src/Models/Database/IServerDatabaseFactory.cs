using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    /// <summary>
    /// Opens the access-key database and brings its schema up to date.
    /// </summary>
    public interface IServerDatabaseFactory
    {
        bool IsReadOnly { get; }

        IServerDatabase OpenDatabase();

        Task DoMigrationsAsync();
    }
}
