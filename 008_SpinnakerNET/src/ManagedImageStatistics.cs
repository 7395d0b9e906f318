using System;

namespace SpinnakerNET
{
    public partial class ManagedImageStatistics: IDisposable
    {
        private unsafe Spinnaker.ImageStatistics* m_pImageStats;

        /// <summary>
        /// Convenience function to retrieve all of an images statistics at once for a given channel.
        /// </summary>
        /// <param name="channel"> Channel to retrieve statistics from.</param>
        /// <param name="rangeMin"> Minimum pixel range of channel.</param>
        /// <param name="rangeMax"> Maximum pixel range of channel.</param>
        /// <param name="pixelValueMin"> Minimum pixel value of channel.</param>
        /// <param name="pixelValueMax"> Maximum pixel value of channel.</param>
        /// <param name="numPixelValues"> Total number of unique pixel values of channel.</param>
        /// <param name="mean"> Image mean.</param>
	/// <param name="histogram"> Pointer to Image histogram with the total number of bins equal on the image pixel bit depth.</param>
        public void GetStatistics( StatisticsChannel channel, ref UInt32 rangeMin, ref UInt32 rangeMax, ref UInt32 pixelValueMin, ref UInt32 pixelValueMax, ref UInt32 numPixelValues, ref float mean, int[] histogram )
        {
            // Each part is read on its own in this order; if one throws, the values already filled
            // in stay set.
            GetRange( channel, ref rangeMin, ref rangeMax);
            GetPixelValueRange( channel, ref pixelValueMin, ref pixelValueMax);
            GetNumPixelValues( channel, ref numPixelValues);
            GetMean( channel, ref mean );
            // The histogram is filled in place; per the parameter note, the array needs one bin
            // for each value the pixel bit depth allows.
            GetHistogram( channel, histogram );
        }
    	/// <summary>
    	/// Returns the pointer this wrapper holds, which is only valid until Dispose.
    	/// </summary>
    	unsafe internal Spinnaker.ImageStatistics* GetNativeImageStatistics()
    	{
    	    return m_pImageStats;
    	}
        #region DisposableMembers
        protected virtual void Dispose(bool disposing)
        {
            // There is no finalizer, so native statistics are released only by an explicit
            // Dispose.
            if (disposing)
            {
                ReleaseNativeStatistics();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion DisposableMembers
    }
}
