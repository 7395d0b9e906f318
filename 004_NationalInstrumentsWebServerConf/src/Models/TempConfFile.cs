using System;
using System.IO;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A temporary copy of a configuration file. Changes reach the original only through
    /// <see cref="CommitToOriginalFile"/>; disposing removes the copy.
    /// </summary>
    public sealed class TempConfFile : IDisposable
    {
        private readonly string _originalPath;

        internal TempConfFile(string originalPath)
        {
            _originalPath = originalPath;
            Path = System.IO.Path.GetTempFileName();
            if (File.Exists(originalPath))
            {
                File.Copy(originalPath, Path, true);
            }
        }

        public string Path { get; }

        public void CommitToOriginalFile()
        {
            File.Copy(Path, _originalPath, true);
        }

        public void Dispose()
        {
            File.Delete(Path);
        }
    }
}
