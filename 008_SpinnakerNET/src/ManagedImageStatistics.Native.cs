/*
 * Wraps a native image statistics object. The constructor allocates it, and each getter maps the
 * managed channel through Translate.translate before forwarding to it. Getters write their results
 * into the caller's ref variables or array.
 */
namespace SpinnakerNET
{
    public partial class ManagedImageStatistics
    {
        /// <summary>
        /// Allocates the native statistics, all zero.
        /// </summary>
        public unsafe ManagedImageStatistics()
        {
            m_pImageStats = Spinnaker.ImageStatistics.New();
        }

        public unsafe void GetRange(StatisticsChannel channel, ref uint rangeMin, ref uint rangeMax)
        {
            // The ref parameters are passed on as out arguments, so the native call overwrites
            // whatever values the caller put in.
            m_pImageStats->GetRange(Translate.translate(channel), out rangeMin, out rangeMax);
        }

        public unsafe void GetPixelValueRange(StatisticsChannel channel, ref uint pixelValueMin, ref uint pixelValueMax)
        {
            m_pImageStats->GetPixelValueRange(Translate.translate(channel), out pixelValueMin, out pixelValueMax);
        }

        public unsafe void GetNumPixelValues(StatisticsChannel channel, ref uint numPixelValues)
        {
            numPixelValues = m_pImageStats->GetNumPixelValues(Translate.translate(channel));
        }

        public unsafe void GetMean(StatisticsChannel channel, ref float mean)
        {
            mean = m_pImageStats->GetMean(Translate.translate(channel));
        }

        public unsafe void GetHistogram(StatisticsChannel channel, int[] histogram)
        {
            // The caller supplies and owns the array, and nothing here allocates it or checks its
            // length.
            m_pImageStats->GetHistogram(Translate.translate(channel), histogram);
        }

        /// <summary>
        /// Releases the native statistics, once.
        /// </summary>
        private unsafe void ReleaseNativeStatistics()
        {
            if (m_pImageStats != null)
            {
                Module1.delete(m_pImageStats, 8uL);
                // Clearing the pointer turns a second call into a no-op, so the native object is
                // freed only once.
                m_pImageStats = null;
            }
        }
    }
}
