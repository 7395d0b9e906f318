namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a IIDC event adapter. Event adapters are used in converting chunk data into
    /// an Spinnaker Node map. Chunk data is the data added to a received image after its exposure. It includes frame
    /// counter, exposure counter, etc.
    /// </summary>
    public partial class IIDCEventAdapter : EventAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ayo();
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
                    ayo();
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
                    ayo();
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
