namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a register node.
    /// </summary>
    public interface IRegister
    {
    }
}
