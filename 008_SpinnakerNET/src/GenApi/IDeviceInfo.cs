namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of device information of a node map.
    /// </summary>
    public interface IDeviceInfo
    {
    }
}
