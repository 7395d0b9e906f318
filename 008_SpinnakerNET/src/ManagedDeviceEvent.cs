using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedDeviceEvent
    {
        /// <summary>
        /// Creates the native event: device events reach OnDeviceEvent until Dispose.
        /// </summary>
        public unsafe ManagedDeviceEvent()
        {
            m_pNativeEvent = Events.NewEvent(new EventTarget { Kind = EventKind.Device, OnDevice = CallOnDeviceEvent });
        }

        internal unsafe void CallOnDeviceEvent(string message)
        {
            if (m_pNativeEvent != null)
            {
                OnDeviceEvent(message);
            }
        }

        /// <summary>
        /// Releases the native event, once.
        /// </summary>
        private unsafe void WrappedDelete()
        {
            if (m_pNativeEvent != null)
            {
                Events.Delete(m_pNativeEvent);
                m_pNativeEvent = null;
            }
        }
    }
}
