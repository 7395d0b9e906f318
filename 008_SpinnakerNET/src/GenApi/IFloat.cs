namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a float node.
    /// </summary>
    public interface IFloat
    {
    }
}
