using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// A busy session; disposing it closes it.
    /// </summary>
    public interface IBusyHandle : IDisposable
    {
        BusyAction Action { get; }

        void SetAction(BusyAction action);

        void Close();
    }
}
