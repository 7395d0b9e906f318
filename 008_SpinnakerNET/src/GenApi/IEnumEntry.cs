namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of an enumeration entry node.
    /// </summary>
    public interface IEnumEntry
    {
    }
}
