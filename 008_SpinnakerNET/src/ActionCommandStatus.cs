namespace SpinnakerNET
{
    /// <summary>
    /// Status of a device's answer to an action command.
    /// </summary>
    public enum ActionCommandStatus
    {
    }
}
