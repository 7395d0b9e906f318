namespace SpinnakerNET
{
    /// <summary>
    /// Callback the native logging redirector calls with each log event's data.
    /// </summary>
    internal unsafe delegate void OnLoggingEventDelegate(Spinnaker.LoggingEventDataPtr* loggingEventData);
}
