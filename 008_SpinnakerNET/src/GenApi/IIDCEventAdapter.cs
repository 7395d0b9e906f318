namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a IIDC event adapter. Event adapters are used in delivering event messages into
    /// an Spinnaker Node map.
    /// </summary>
    public partial class IIDCEventAdapter : EventAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseIidcEventAdapter();
        }
        #endregion unsafe

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Releases the IIDC event state first; finally makes sure the base adapter is released
            // too.
            if (disposing)
            {
                try
                {
                    ReleaseIidcEventAdapter();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseIidcEventAdapter();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion DisposableMembers
    }
}
