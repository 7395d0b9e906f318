/*
 * Pairs a route path with the privilege it requires; the debugger displays it as "path requires
 * privilege".
 */
using System.Diagnostics;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    [DebuggerDisplay("{Path} requires {Privilege}")]
    public class ProtectedRoute
    {
        public ProtectedRoute(string path, string privilege)
        {
            Path = path;
            Privilege = privilege;
        }

        public string Path { get; }
        public string Privilege { get; }
    }
}
