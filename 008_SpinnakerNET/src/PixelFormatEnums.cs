namespace SpinnakerNET
{
    /// <summary>
    /// Pixel formats of the images the cameras deliver, numbered as the PixelFormat node's entries.
    /// </summary>
    public enum PixelFormatEnums
    {
        Mono8 = 0,
        Mono16 = 1,
        RGB8 = 2,
        BGR8 = 3
    }
}
