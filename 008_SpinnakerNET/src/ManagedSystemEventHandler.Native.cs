using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedSystemEventHandler
    {
        /// <summary>
        /// Creates the native event handler: interfaces plugged or unplugged reach
        /// OnInterfaceArrival and OnInterfaceRemoval until Dispose.
        /// </summary>
        public unsafe ManagedSystemEventHandler()
        {
            m_pNativeEvent = Spinnaker.EventHandler.New(new EventTarget { Kind = EventKind.System, OnInterface = CallOnInterface });
        }

        /// <summary>
        /// Hands a fresh ManagedInterface over the native one to OnInterfaceArrival or
        /// OnInterfaceRemoval.
        /// </summary>
        internal unsafe void CallOnInterface(InterfacePtr* native, bool arrived)
        {
            var managedInterface = new ManagedInterface(native, null);
            if (arrived)
            {
                OnInterfaceArrival(managedInterface);
            }
            else
            {
                OnInterfaceRemoval(managedInterface);
            }
        }

        /// <summary>
        /// Releases the native event handler, once.
        /// </summary>
        private unsafe void DestroyEventHandle()
        {
            if (m_pNativeEvent != null)
            {
                Events.Delete(m_pNativeEvent);
                m_pNativeEvent = null;
            }
        }
    }
}
