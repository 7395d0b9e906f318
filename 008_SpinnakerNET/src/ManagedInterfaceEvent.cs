using System;

namespace SpinnakerNET
{
    /// <summary>
    /// InterfaceEvent: Basic type for InterfaceEvents
    /// 
    /// This class is the abstract base class for interface events, which occur when devices(cameras) are
    /// added or removed from the interface.These events are usually created by implementing this
    /// class.
    /// </summary>
    unsafe public abstract partial class ManagedInterfaceEvent : ManagedEvent, IDisposable
    {
        private void delete()
        {
            WrappedDelete();
        }
        /// <summary>
        /// This is the user overridable method for an Interface Arrival Event implementation
        /// </summary>
        protected virtual void OnDeviceArrival(ulong serialNumber) { }

        /// <summary>
        /// This is the user overridable method for an Interface Removal Event implementation
        /// </summary>
        protected virtual void OnDeviceRemoval(ulong serialNumber) { }

        internal void CallOnDeviceArrival(ulong serialNumber)
        {
            // Notifications are dropped once the native event pointer is null, so an override
            // never runs against a released or unallocated native object.
            if(m_pNativeEvent != null)
            {
                OnDeviceArrival(serialNumber);
            }
        }

        internal void CallOnDeviceRemoval(ulong serialNumber)
        {
            if(m_pNativeEvent != null)
            {
                OnDeviceRemoval(serialNumber);
            }
        }

        /// <summary>
        /// Lets access violations from native cleanup be caught by managed handlers under .NET
        /// Framework 4.5.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            // Both branches reach WrappedDelete; the disposing branch goes through delete, the
            // other calls it directly.
            if (disposing)
            {
                // Free native resources.
                delete();
            }
            else
            {
                // Free native resources.
                WrappedDelete();
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes of the event resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after release stops a derived finalizer from deleting the
            // native event twice.
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
