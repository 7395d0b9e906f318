namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a IIDC chunk adapter. Chunk adapters are used in converting chunk data into
    /// an Spinnaker Node map. Chunk data is the data added to a received image after its exposure. It includes frame
    /// counter, exposure counter, etc.
    /// </summary>
    public partial class IIDCChunkAdapter : ChunkAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseIidcChunkAdapter();
        }
        #endregion unsafe

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Releases the IIDC-specific state first; finally makes sure the base adapter is
            // released too.
            if (disposing)
            {
                try
                {
                    ReleaseIidcChunkAdapter();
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
                    ReleaseIidcChunkAdapter();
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
