using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedLoggingEvent
    {
        /// <summary>
        /// Called by the native redirector with each log event.
        /// </summary>
        private unsafe void CallOnLoggingEvent(LoggingEventDataPtr* data)
        {
            ManagedLoggingEventData eventData = ManagedLoggingEventHandler.ToEventData(data);
            if (eventData != null)
            {
                OnLogEvent(eventData);
            }
        }

        /// <summary>
        /// Destroys the native redirector and frees its memory, once.
        /// </summary>
        private unsafe void delete()
        {
            if (m_nativeEvent != null)
            {
                m_nativeEvent->Destroy();
                Module1.delete(m_nativeEvent, 48uL);
                m_nativeEvent = null;
            }
        }
    }
}
