namespace SpinnakerNET
{
    /// <summary>
    /// Logging levels, numbered by severity: an event passes a priority level at or below its own.
    /// </summary>
    public enum ManagedLoggingLevel
    {
        LOG_LEVEL_DEBUG = 0,
        LOG_LEVEL_INFO = 1
    }
}
