namespace SpinnakerNET
{
    /// <summary>
    /// Kinds of inference bounding box.
    /// </summary>
    public enum InferenceBoundingBoxType
    {
    }
}
