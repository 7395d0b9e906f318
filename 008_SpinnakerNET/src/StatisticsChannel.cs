namespace SpinnakerNET
{
    /// <summary>
    /// Channels image statistics are kept for.
    /// </summary>
    public enum StatisticsChannel
    {
        GREY = 0,
        RED = 1,
        GREEN = 2,
        BLUE = 3
    }
}
