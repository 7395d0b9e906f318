// Stand-in for the configuration-explorer host: the site a view registers its message handlers with.
using System;

namespace NationalInstruments.Internal.MAX.Interop
{
    public delegate IntPtr ViewMessageHandler(IntPtr wParam, IntPtr lParam);

    public interface IViewSite
    {
        void RegisterMessageHandler(string message, ViewMessageHandler handler);

        event EventHandler Destroyed;

        event EventHandler RefreshRequested;
    }
}
