using System;
using JetBrains.Annotations;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A place to save the certificate data.
    /// </summary>
    public class SaveDestination
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveDestination"/> class.
        /// </summary>
        /// <param name="path">A file path where the certificate data should be saved to.</param>
        public SaveDestination([NotNull] string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // Each constructor sets exactly one of FilePath and Callback, so the other one stays
            // null.
            this.FilePath = path;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveDestination"/> class.
        /// </summary>
        /// <param name="callback">A callback that accepts the serialized binary certificate data.</param>
        public SaveDestination([NotNull] Action<byte[]> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // FilePath stays null here, so callers must check which of the two is set.
            this.Callback = callback;
        }

        /// <summary>
        /// Gets the callback to use to handle the certificate data.
        /// </summary>
        [CanBeNull]
        public Action<byte[]> Callback { get; }

        /// <summary>
        /// Gets the path of the file to save the data in.
        /// </summary>
        [CanBeNull]
        public string FilePath { get; }
    }
}
