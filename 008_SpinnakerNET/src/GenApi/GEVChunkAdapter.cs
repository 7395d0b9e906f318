namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Class for accessing a GEV chunk adapter. Chunk adapters are used in converting chunk data into
    /// an Spinnaker Node map. Chunk data is the data added to a received image after its exposure. It includes frame
    /// counter, exposure counter, etc.
    /// </summary>
    public partial class GEVChunkAdapter : ChunkAdapter
    {
        #region unsafe
        private void ReleaseOnDispose()
        {
            ReleaseGevChunkAdapter();
        }
        #endregion unsafe

        #region DisposableMembers
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Releases the GEV-specific state first, then the base adapter in finally, so the base
            // cleanup always runs.
            if (disposing)
            {
                try
                {
                    ReleaseGevChunkAdapter();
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
                    ReleaseGevChunkAdapter();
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
