using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A configuration file that a store reads by lines and writes back.
    /// </summary>
    public interface IConfFile
    {
        string Path { get; }

        bool IsReadOnly { get; }

        IEnumerable<string> ReadLines();

        Stream OpenRead(bool useAsync);

        Task WriteAllLinesAsync(IEnumerable<string> lines);

        Task CopyLinesFromAsync(IConfFile source);

        void Delete();

        Task<TempConfFile> CreateTempFileAsync();
    }
}
