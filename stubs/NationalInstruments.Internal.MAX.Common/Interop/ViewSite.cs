// Stand-in for the configuration-explorer host: the host's side of a view site, which sends the
// host's messages to the handlers a view registered.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.Internal.MAX.Interop
{
    public class ViewSite : IViewSite
    {
        private readonly Dictionary<string, ViewMessageHandler> _handlers = new Dictionary<string, ViewMessageHandler>();

        public event EventHandler Destroyed;

        public event EventHandler RefreshRequested;

        public void RegisterMessageHandler(string message, ViewMessageHandler handler)
        {
            _handlers[message] = handler;
        }

        public IntPtr Send(string message, IntPtr wParam, IntPtr lParam)
        {
            ViewMessageHandler handler;
            return _handlers.TryGetValue(message, out handler) ? handler(wParam, lParam) : IntPtr.Zero;
        }

        public IntPtr SendOperationCompleted(ItemOperation operation, int errorCode, string detail)
        {
            var result = new ViewOperationResult { Command = operation, ErrorCode = errorCode, DetailedResult = detail };
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ViewOperationResult)));
            try
            {
                Marshal.StructureToPtr(result, p, false);
                return Send("NI:MAX:OperationCompleted", IntPtr.Zero, p);
            }
            finally
            {
                Marshal.DestroyStructure(p, typeof(ViewOperationResult));
                Marshal.FreeHGlobal(p);
            }
        }

        public void RaiseRefreshRequested()
        {
            RefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        public void Close()
        {
            Destroyed?.Invoke(this, EventArgs.Empty);
        }
    }
}
