namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a port.
    /// </summary>
    public interface IPort
    {
    }
}
