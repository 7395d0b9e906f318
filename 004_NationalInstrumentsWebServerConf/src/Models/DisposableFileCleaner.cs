using System;
using System.Collections.Generic;
using System.IO;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Deletes the watched files that exist on <see cref="Clean"/> and on dispose, ignoring
    /// failures.
    /// </summary>
    internal sealed class DisposableFileCleaner : IFileCleaner, IDisposable
    {
        private readonly HashSet<string> _paths = new HashSet<string>();

        public void Watch(string path)
        {
            lock (_paths)
            {
                _paths.Add(path);
            }
        }

        public void StopWatching(string path)
        {
            lock (_paths)
            {
                _paths.Remove(path);
            }
        }

        public void Clean()
        {
            lock (_paths)
            {
                foreach (var path in _paths)
                {
                    try
                    {
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                    catch (Exception)
                    {
                        // A file that cannot be deleted is left where it is.
                    }
                }

                _paths.Clear();
            }
        }

        public void Dispose()
        {
            Clean();
        }
    }
}
