namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a GEV event adapter. Event adapters are used in converting chunk data into
    /// an Spinnaker Node map. Chunk data is the data added to a received image after its exposure. It includes frame
    /// counter, exposure counter, etc.
    /// </summary>
    public partial class GEVEventAdapter : EventAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ayh();
        }
        #endregion unsafe

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Releases the GEV event state first; finally makes sure the base adapter is released
            // too.
            if (disposing)
            {
                try
                {
                    ayh();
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
                    ayh();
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
