namespace SpinnakerNET
{
    /// <summary>
    /// Image file formats.
    /// </summary>
    public enum ImageFileFormat
    {
    }
}
