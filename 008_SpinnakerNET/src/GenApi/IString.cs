namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a string node.
    /// </summary>
    public interface IString
    {
    }
}
