using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedLoggingEventHandler
    {
        /// <summary>
        /// Builds the managed event data from a native log event, or null when its level is below
        /// the priority level the logger holds.
        /// </summary>
        internal static unsafe ManagedLoggingEventData ToEventData(Spinnaker.LoggingEventDataPtr* data)
        {
            var level = (ManagedLoggingLevel)(int)data->GetPriority();
            if (level < ManagedLogger.Instance.GetLoggingCallbackPriority())
            {
                return null;
            }
            return new ManagedLoggingEventData(data->GetLogMessage(), data->GetCategoryName(), level,
                data->GetTimestamp(), data->GetThreadName(), null, null, null);
        }

        /// <summary>
        /// Called by the native redirector with each log event.
        /// </summary>
        private unsafe void CallOnLoggingEvent(Spinnaker.LoggingEventDataPtr* data)
        {
            ManagedLoggingEventData eventData = ToEventData(data);
            if (eventData != null)
            {
                OnLogEvent(eventData);
            }
        }

        /// <summary>
        /// Destroys the native redirector and frees its memory, once.
        /// </summary>
        private unsafe void __dtor()
        {
            if (m_nativeEvent != null)
            {
                m_nativeEvent->Destroy();
                GenApi.Helper.NativeMethods.delete(m_nativeEvent, 48uL);
                m_nativeEvent = null;
            }
        }
    }
}
