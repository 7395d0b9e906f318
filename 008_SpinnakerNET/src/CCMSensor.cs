namespace SpinnakerNET
{
    /// <summary>
    /// Sensors a colour correction matrix is made for.
    /// </summary>
    public enum CCMSensor
    {
        IMX250 = 0
    }
}
