namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of an enumeration node.
    /// </summary>
    public interface IEnum
    {
    }
}
