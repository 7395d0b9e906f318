/*
 * Carries the stores touched by a model change and whether the server must restart, as passed to
 * ApplicationNotifier.OnModelChanged and raised through ModelChanged.
 */
using NationalInstruments.Web.ServerConfiguration.Models;
using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// EventArgs for the <see cref="ApplicationNotifier.ModelChanged"/> event. 
    /// </summary>
    internal class ModelChangedEventArgs : EventArgs
    {
        public ModelChangedEventArgs(StoreTypes stores, bool requiresServerRestart)
        {
            StoreTypes = stores;
            RequiresServerRestart = requiresServerRestart;
        }

        public StoreTypes StoreTypes { get; }

        public bool RequiresServerRestart { get; }
    }
}
