using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedInterfaceEventHandler
    {
        /// <summary>
        /// Creates the native event handler: cameras plugged or unplugged reach OnDeviceArrival
        /// and OnDeviceRemoval until Dispose.
        /// </summary>
        public unsafe ManagedInterfaceEventHandler()
        {
            m_pNativeEvent = Spinnaker.EventHandler.New(new EventTarget { Kind = EventKind.Interface, OnCamera = CallOnCamera });
        }

        /// <summary>
        /// Hands a camera made from the native one to OnDeviceArrival or OnDeviceRemoval.
        /// </summary>
        internal unsafe void CallOnCamera(CameraPtr* native, ulong serialNumber, bool arrived)
        {
            var camera = new ManagedCamera();
            camera.SetFromNativePointer(native, null);
            if (arrived)
            {
                OnDeviceArrival(camera);
            }
            else
            {
                OnDeviceRemoval(camera);
            }
        }

        /// <summary>
        /// Releases the native event handler, once.
        /// </summary>
        private unsafe void _ManagedInterfaceEventHandlerDestructor()
        {
            if (m_pNativeEvent != null)
            {
                Events.Delete(m_pNativeEvent);
                m_pNativeEvent = null;
            }
        }
    }
}
