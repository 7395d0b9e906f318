namespace SpinnakerNET
{
    /// <summary>
    /// Colour temperatures of a colour correction matrix.
    /// </summary>
    public enum CCMColorTemperature
    {
        LED_4649K = 0
    }
}
