using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Committable
{
    /// <summary>
    /// A block of a configuration file that renders its own lines when the file is written.
    /// </summary>
    public interface ICommittable
    {
        IEnumerable<string> GetLines();
    }
}
