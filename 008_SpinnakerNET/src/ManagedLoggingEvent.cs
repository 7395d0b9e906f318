using System;

namespace SpinnakerNET
{
    /// <summary>
    /// LoggingEvent: Basic type for LoggingEvents
    /// </summary>
    unsafe public abstract partial class ManagedLoggingEvent : IDisposable
    {
        internal LoggingEventRedirector* m_nativeEvent;
        // Held for the event's life: native code calls back through it.
        private OnLoggingEventDelegate m_dlgCallback;

        unsafe public ManagedLoggingEvent()
        {
            LoggingEventRedirector* pRedirector = null;
            // The delegate is created before the native redirector so it exists when handed over.
            m_dlgCallback = new OnLoggingEventDelegate(CallOnLoggingEvent);
            pRedirector = LoggingEventRedirector.New();
            // If allocation of the redirector fails, the event is left with a null native pointer
            // instead of throwing, and later calls must tolerate that.
            if (pRedirector != null)
            {
                // The pointer stored is the one returned by myself, not the freshly allocated
                // redirector, so later cleanup acts on the returned object.
                m_nativeEvent = pRedirector->myself(m_dlgCallback, true);
            }
            else
            {
                m_nativeEvent = null;
            }
        }

        /// <summary>
        /// This is the user overridable method for an Logging Event implementation
        /// </summary>
        public abstract void OnLogEvent(ManagedLoggingEventData loggingEvent);

        /// <summary>
        /// Native cleanup runs only when disposing is true; with no finalizer shown, an event that
        /// is never disposed keeps its native redirector.
        /// </summary>
        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free native resources.
                delete();
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes of the event resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after native release so a derived finalizer cannot free
            // the same native object a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Event: Basic type for events
    /// 
    /// This class is the main base class for events.All event classes are derived from this class.This
    /// is an abstract class and is not instantiated directly.
    /// </summary>
    unsafe public abstract class ManagedEvent
    {
        internal Spinnaker.Event* m_pNativeEvent;

        public ManagedEvent()
        {
        }
    }

    /// <summary>
    /// DeviceEvent: Basic type for DeviceEvents
    /// 
    /// This class is the base class for device events.DeviceEvent objects are not instantiated directly.
    /// </summary>
    unsafe public abstract partial class ManagedDeviceEvent : ManagedEvent, IDisposable
    {
        private void delete()
        {
            WrappedDelete();
        }

        /// <summary>
        /// Get message of device event
        /// 
        /// The typical format of a device event message is EventName::Device event description.
        /// Device event message is also written to log and can be enabled by setting log level 
        /// to info or above.
        /// </summary>
        public string GetDeviceEventMessage()
        {
            // A null native event yields null rather than an empty string, so callers must check
            // before using the message.
            if(m_pNativeEvent != null)
            {
                // The native message is read as a null-terminated 8-bit string and copied into a
                // managed string.
                return new string(m_pNativeEvent->GetDeviceEventMessage());
            }
            return null;
        }

        /// <summary>
        /// This is the user overridable method for an Device Event implementation
        /// </summary>
        protected virtual void OnDeviceEvent(string EventMessage) { }

        /// <summary>
        /// This attribute lets the method catch access violations raised inside native cleanup,
        /// which .NET Framework 4.5 would otherwise not deliver to managed handlers.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            // Both branches delete, so native release happens whether called from Dispose or from
            // a finalizer.
            if (disposing)
            {
                // Free native resources.
                delete();
            }
            else
            {
                // Free native resources.
                delete();
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes of the event resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// ImageEvent: Basic type for ImageEvents
    /// 
    /// This class is the base class for image events.ImageEvent objects are not instantiated directly.
    /// </summary>
    unsafe public abstract partial class ManagedImageEvent : ManagedEvent, IDisposable
    {
        private void delete()
        {
            WrappedDelete();
        }
        /// <summary>
        /// This is the user overridable method for an Image Event implementation
        /// </summary>
        protected virtual void OnImageEvent(ManagedImage image) { }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free native resources.
                delete();
            }
            else
            {
                // Free native resources.
                delete();
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes of the event resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
