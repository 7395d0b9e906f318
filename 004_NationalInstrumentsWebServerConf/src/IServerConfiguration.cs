using System;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// A web server configuration: its paths, and the main window view model over its stores.
    /// </summary>
    public interface IServerConfiguration : IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether the configuration cannot be modified.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the paths of the configuration's files and folders.
        /// </summary>
        AppPaths Paths { get; }

        /// <summary>
        /// Loads the configuration; with <paramref name="noCreate" /> no view model is built and null is returned.
        /// </summary>
        IMainWindowViewModel Load(bool noCreate = false);
    }
}
