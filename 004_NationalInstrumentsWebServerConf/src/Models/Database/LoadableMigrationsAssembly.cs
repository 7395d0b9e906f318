/*
 * Swaps EF Core's migrations service for one whose Assembly property returns a wrapper around the
 * real migrations assembly. The wrapper forwards the assembly's name and lists in DefinedTypes
 * only the types that load, so a failing type does not stop the type scan.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    /// <summary>
    /// EF Core's migrations lookup, over only the loadable types of this assembly: under Mono,
    /// whose DefinedTypes fails lazily (past EF's own catch) on the types with WPF bases.
    /// </summary>
#pragma warning disable EF1001 // MigrationsAssembly is EF's internal service, replaced as a whole.
    internal class LoadableMigrationsAssembly : MigrationsAssembly
    {
        private readonly Assembly _assembly;

        public LoadableMigrationsAssembly(ICurrentDbContext currentContext, IDbContextOptions options, IMigrationsIdGenerator idGenerator, IDiagnosticsLogger<DbLoggerCategory.Migrations> logger)
            : base(currentContext, options, idGenerator, logger)
        {
            // Built once per instance around base.Assembly, the assembly the base service would
            // otherwise expose.
            _assembly = new LoadableTypesAssembly(base.Assembly);
        }

        public override Assembly Assembly => _assembly;

        private class LoadableTypesAssembly : Assembly
        {
            private readonly Assembly _inner;

            public LoadableTypesAssembly(Assembly inner)
            {
                _inner = inner;
            }

            public override string FullName => _inner.FullName;

            public override AssemblyName GetName() => _inner.GetName();

            public override IEnumerable<TypeInfo> DefinedTypes
            {
                get
                {
                    try
                    {
                        // ToList runs the whole type load inside the try, so a failure is caught
                        // here rather than later, when the sequence is enumerated.
                        return _inner.GetTypes().Select(t => t.GetTypeInfo()).ToList();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // ex.Types has null for each type that failed; of ten types with two
                        // failures, eight are returned.
                        return ex.Types.Where(t => t != null).Select(t => t.GetTypeInfo()).ToList();
                    }
                }
            }
        }
    }
#pragma warning restore EF1001
}
