namespace SpinnakerNET
{
    /// <summary>
    /// Kinds of colour correction matrix.
    /// </summary>
    public enum CCMType
    {
        LINEAR = 0
    }
}
