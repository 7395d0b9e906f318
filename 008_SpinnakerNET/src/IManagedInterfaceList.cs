namespace SpinnakerNET
{
    /// <summary>
    /// A list of interfaces.
    /// </summary>
    public interface IManagedInterfaceList
    {
        uint GetSize();
        IManagedInterface GetByIndex(uint index);
    }
}
