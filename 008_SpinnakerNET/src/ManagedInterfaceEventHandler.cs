/*
 * Supplies empty overridable device arrival and removal callbacks for interface events, and a
 * dispose pattern in which both branches end in the same destructor call.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace SpinnakerNET
{
    public abstract partial class ManagedInterfaceEventHandler : ManagedEventHandler, IDisposable
    {
        private void _tearDownHelper()
        {
            _ManagedInterfaceEventHandlerDestructor();
        }
        protected virtual void OnDeviceArrival(IManagedCamera camera) { }
        protected virtual void OnDeviceRemoval(IManagedCamera camera) { }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                _tearDownHelper();
            else
            {
                _ManagedInterfaceEventHandlerDestructor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal, the garbage collector no longer runs any finalizer for this
            // object.
            System.GC.SuppressFinalize(this);
        }
    }
}
