/*
 * Lists the operations the application can be busy with, so one value can show what is running.
 */
namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// What the application is busy doing.
    /// </summary>
    public enum BusyAction
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset BusyAction means not busy.
        /// </summary>
        NoAction = 0,
        WritingConfiguration,
        StartingServer,
        StoppingServer,
        RestartingServer,
        GeneratingCertificate,
        InstallingCertificate,
        ExportingCertificate,
        GeneratingApiKey,
        CheckingApiKey
    }
}
