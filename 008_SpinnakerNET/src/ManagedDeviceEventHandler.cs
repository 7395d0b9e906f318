using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedDeviceEventHandler
    {
        /// <summary>
        /// Creates the native event handler: device events reach OnDeviceEvent until Dispose.
        /// </summary>
        public unsafe ManagedDeviceEventHandler()
        {
            m_pNativeEvent = Spinnaker.EventHandler.New(new EventTarget { Kind = EventKind.Device, OnDevice = CallOnDeviceEvent });
        }

        internal void CallOnDeviceEvent(string message)
        {
            OnDeviceEvent(message);
        }

        /// <summary>
        /// Releases the native event handler, once.
        /// </summary>
        private unsafe void Dispose_Unsafe()
        {
            if (m_pNativeEvent != null)
            {
                Events.Delete(m_pNativeEvent);
                m_pNativeEvent = null;
            }
        }
    }
}
