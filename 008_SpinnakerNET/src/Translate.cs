/*
 * Converts managed save options and enums into native ones. Each ToNative overload copies its
 * option's one field into a caller-supplied native struct, and each translate overload casts an
 * enum by numeric value.
 */
using SpinnakerNET;
using SpinnakerNET.GenApi;

namespace SpinnakerNET
{
	internal sealed class Translate
	{
                unsafe internal static void ToNative( Jpg2Option mgd, Spinnaker.JPG2Option* pNative )
		{
		  pNative->quality = mgd.quality;
		}

                unsafe internal static void ToNative( TiffOption mgd, Spinnaker.TIFFOption* pNative)
		{
		  // The cast goes by number, so managed and native compression members must share numeric
		  // values; an undefined value passes through unchecked.
		  pNative->compression = (Spinnaker.TIFFCompressionMethod)(uint)(mgd.compression);
		}

                unsafe internal static void ToNative( PgmOption mgd, Spinnaker.PGMOption* pNative)
		{
		  pNative->binaryFile = mgd.binaryFile;
		}

                unsafe internal static void ToNative( PpmOption mgd, Spinnaker.PPMOption* pNative)
		{
		  pNative->binaryFile = mgd.binaryFile;
		}

                unsafe internal static void ToNative( BmpOption mgd, Spinnaker.BMPOption* pNative)
		{
		  pNative->indexedColor_8bit = mgd.indexedColor_8bit;
		}
		
		internal static Spinnaker.StatisticsChannel translate(StatisticsChannel channel)
		{
                    return (Spinnaker.StatisticsChannel)channel;
		}
		
		internal static Spinnaker.TIFFCompressionMethod translate(TIFFCompressionMethod method)
		{
		  return (Spinnaker.TIFFCompressionMethod)method;
		}
		
		internal static Spinnaker.ImageFileFormat translate(ImageFileFormat fileFmt)
		{
		  return (Spinnaker.ImageFileFormat)(fileFmt);
		}

		/// <summary>
		/// The private constructor keeps this static-only class from being instantiated.
		/// </summary>
		private Translate()
		{ }
	}
}
