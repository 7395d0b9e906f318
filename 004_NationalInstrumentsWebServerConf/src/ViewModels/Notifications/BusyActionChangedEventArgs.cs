/*
 * Carries the busy action that ApplicationNotifier reports through BusyActionChanged, including
 * NoAction once the last busy handle leaves the stack.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// EventArgs for the <see cref="ApplicationNotifier.BusyActionChanged"/> event. 
    /// </summary>
    internal class BusyActionChangedEventArgs : EventArgs
    {
        public BusyActionChangedEventArgs(BusyAction action)
        {
            Action = action;
        }

        public BusyAction Action { get; private set; }
    }
}
