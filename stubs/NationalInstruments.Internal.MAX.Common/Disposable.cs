// Stand-in for the configuration-explorer host (NationalInstruments.Internal.MAX.Common): base class of the page models.
using System;

namespace NationalInstruments
{
    public abstract class Disposable : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            DisposeManagedResources();
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeManagedResources()
        {
        }
    }
}
