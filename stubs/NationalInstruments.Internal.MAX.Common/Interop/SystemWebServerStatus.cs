// Stand-in for the configuration-explorer host: the state of the target's web server.
namespace NationalInstruments.Internal.MAX.Interop
{
    public enum SystemWebServerStatus
    {
        Offline,
        Initializing,
        WebServerError,
        NoWebServer,
        Online
    }
}
