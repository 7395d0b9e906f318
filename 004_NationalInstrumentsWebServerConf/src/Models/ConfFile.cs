/*
 * Wraps a path on disk for reading and writing configuration lines. Writing, copying, deleting and
 * creating a temp file first check IsReadOnly and throw InvalidOperationException when it is set.
 * Reading has no such check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A configuration file on disk. A read-only file refuses every write.
    /// </summary>
    public class ConfFile : IConfFile
    {
        private readonly bool _allowMissing;

        public ConfFile(string path, bool allowMissing, bool readOnly = false)
        {
            Path = path;
            _allowMissing = allowMissing;
            IsReadOnly = readOnly;
        }

        public string Path { get; }

        public bool IsReadOnly { get; }

        /// <summary>
        /// Reads every line; a missing file reads as empty when allowed, else throws
        /// <see cref="FileNotFoundException"/>.
        /// </summary>
        public IEnumerable<string> ReadLines()
        {
            if (_allowMissing && !File.Exists(Path))
            {
                return Enumerable.Empty<string>();
            }

            return File.ReadAllLines(Path);
        }

        public Stream OpenRead(bool useAsync)
        {
            // The stream shares read access only, so others cannot open the file for writing while
            // it is open; the caller disposes it.
            return new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, useAsync);
        }

        public async Task WriteAllLinesAsync(IEnumerable<string> lines)
        {
            ThrowIfReadOnly();
            // Passing false for append creates or truncates the file, so the given lines replace
            // its whole contents.
            using (var writer = new StreamWriter(Path, false))
            {
                foreach (var line in lines)
                {
                    await writer.WriteLineAsync(line).ConfigureAwait(false);
                }
            }
        }

        public async Task CopyLinesFromAsync(IConfFile source)
        {
            ThrowIfReadOnly();
            // The source is read in full into an array before the target is opened for writing, so
            // nothing depends on reading and writing the same file at once.
            await WriteAllLinesAsync(source.ReadLines().ToArray()).ConfigureAwait(false);
        }

        public void Delete()
        {
            ThrowIfReadOnly();
            // Deleting a file that does not exist is not an error.
            if (File.Exists(Path))
            {
                File.Delete(Path);
            }
        }

        public async Task<TempConfFile> CreateTempFileAsync()
        {
            ThrowIfReadOnly();
            return await Task.Run(() => new TempConfFile(Path)).ConfigureAwait(false);
        }

        private void ThrowIfReadOnly()
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException(Resources.ModifyingReadOnlyConfigurationException);
            }
        }
    }
}
