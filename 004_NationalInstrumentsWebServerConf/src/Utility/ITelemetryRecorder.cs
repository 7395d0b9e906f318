using System;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Records usage data for one session, from Start until Dispose.
    /// </summary>
    public interface ITelemetryRecorder : IDisposable
    {
        void Start(string clientId);

        void Record(string key, string value, string uniqueIdentifier);
    }
}
