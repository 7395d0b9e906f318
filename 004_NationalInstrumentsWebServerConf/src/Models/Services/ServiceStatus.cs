/*
 * States a service is shown in; Disabled is 0, so a default value reads as disabled.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    public enum ServiceStatus
    {
        Disabled,
        Stopped,
        Starting,
        Running,
        Stopping
    }
}
