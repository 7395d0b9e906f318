/*
 * Provides one shared committable that yields no lines; the private constructor leaves the single
 * Instance as the only way to reach it.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.Models.Committable
{
    internal class EmptyBlock : ICommittable
    {
        public static readonly EmptyBlock Instance = new EmptyBlock();

        private EmptyBlock()
        {
        }

        IEnumerable<string> ICommittable.GetLines()
        {
            return Enumerable.Empty<string>();
        }
    }
}
