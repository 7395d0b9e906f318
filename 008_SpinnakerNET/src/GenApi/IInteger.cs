namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of an integer node.
    /// </summary>
    public interface IInteger
    {
    }
}
