using Spinnaker;

namespace SpinnakerNET
{
    public abstract partial class ManagedImageEventHandler
    {
        /// <summary>
        /// Creates the native event handler: every frame reaches OnImageEvent until Dispose.
        /// </summary>
        public unsafe ManagedImageEventHandler()
        {
            m_pNativeEvent = Spinnaker.EventHandler.New(new EventTarget { Kind = EventKind.Image, OnImage = CallOnImageEvent });
        }

        /// <summary>
        /// Hands the image to OnImageEvent; it is valid during the call.
        /// </summary>
        internal unsafe void CallOnImageEvent(ImagePtr* image)
        {
            using (ManagedImage managed = ManagedImage.FromNative(ImagePtr.Share(image)))
            {
                OnImageEvent(managed);
            }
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
