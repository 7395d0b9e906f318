namespace SpinnakerNET
{
    /// <summary>
    /// Compression methods for TIFF files.
    /// </summary>
    public enum TIFFCompressionMethod
    {
        Lzw = 0
    }
}
