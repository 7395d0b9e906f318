using System.Collections.Generic;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A part of the configuration that is loaded, saved and reset to its defaults as one unit.
    /// </summary>
    public interface IStore
    {
        bool IsReadOnly { get; }

        /// <summary>
        /// Loads the store before returning and gives the problems found.
        /// </summary>
        IEnumerable<ILoadError> Load();

        Task CommitAsync();

        Task CommitDefaultsAsync();
    }
}
