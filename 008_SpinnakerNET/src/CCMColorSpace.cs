namespace SpinnakerNET
{
    /// <summary>
    /// Colour spaces of a colour correction matrix.
    /// </summary>
    public enum CCMColorSpace
    {
        SRGB = 0
    }
}
