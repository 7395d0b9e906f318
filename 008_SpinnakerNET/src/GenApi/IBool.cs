namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a boolean node.
    /// </summary>
    public interface IBool
    {
    }
}
