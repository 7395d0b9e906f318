/*
 * Creates server database contexts for a SQLite file and applies schema migrations. OpenDatabase
 * returns a new context on each call, which the caller must dispose, and it refuses when the
 * configuration is read-only. DoMigrationsAsync uses its own short-lived context and does not
 * check the read-only flag.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    public class ServerDataContextFactory : IServerDatabaseFactory
    {
        private readonly string _databasePath;

        public ServerDataContextFactory(bool readOnly, string pathToDatabase)
        {
            _databasePath = pathToDatabase;
            IsReadOnly = readOnly;
        }

        public bool IsReadOnly { get; }

        public IServerDatabase OpenDatabase()
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException("Cannot access API keys for a read-only configuration");
            }
            return new ServerDataContext(_databasePath);
        }

        public async Task DoMigrationsAsync()
        {
            using (var db = new ServerDataContext(_databasePath))
            {
                await db.Database.MigrateAsync();
            }
        }
    }
}
