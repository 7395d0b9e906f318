using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedImageEvent
    {
        /// <summary>
        /// Creates the native event: every frame reaches OnImageEvent until Dispose.
        /// </summary>
        public unsafe ManagedImageEvent()
        {
            m_pNativeEvent = Events.NewEvent(new EventTarget { Kind = EventKind.Image, OnImage = CallOnImageEvent });
        }

        /// <summary>
        /// Hands the image to OnImageEvent; it is valid during the call.
        /// </summary>
        internal unsafe void CallOnImageEvent(ImagePtr* image)
        {
            if (m_pNativeEvent != null)
            {
                using (ManagedImage managed = ManagedImage.FromNative(ImagePtr.Share(image)))
                {
                    OnImageEvent(managed);
                }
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
