using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedInterfaceEvent
    {
        /// <summary>
        /// Creates the native event: cameras plugged or unplugged reach OnDeviceArrival and
        /// OnDeviceRemoval until Dispose.
        /// </summary>
        public unsafe ManagedInterfaceEvent()
        {
            m_pNativeEvent = Events.NewEvent(new EventTarget { Kind = EventKind.Interface, OnCamera = CallOnCamera });
        }

        private unsafe void CallOnCamera(CameraPtr* camera, ulong serialNumber, bool arrived)
        {
            Module1.delete(camera, 8uL);
            if (arrived)
            {
                CallOnDeviceArrival(serialNumber);
            }
            else
            {
                CallOnDeviceRemoval(serialNumber);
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
