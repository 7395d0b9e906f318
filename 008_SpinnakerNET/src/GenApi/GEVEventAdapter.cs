namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a GEV event adapter. Event adapters are used in delivering event messages into
    /// an Spinnaker Node map.
    /// </summary>
    public partial class GEVEventAdapter : EventAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseGevEventAdapter();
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
                    ReleaseGevEventAdapter();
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
                    ReleaseGevEventAdapter();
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
