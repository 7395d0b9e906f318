namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a command node.
    /// </summary>
    public interface ICommand
    {
    }
}
