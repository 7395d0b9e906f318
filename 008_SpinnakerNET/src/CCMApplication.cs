namespace SpinnakerNET
{
    /// <summary>
    /// Applications a colour correction matrix is made for.
    /// </summary>
    public enum CCMApplication
    {
        MICROSCOPY = 0
    }
}
