/*
 * Remote access statuses in the summary; Disabled, as 0, is the default.
 */
namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    public enum ConfigurationSummaryRemoteStatus
    {
        Disabled,
        Remote,
        Insecure,
        Public
    }
}
