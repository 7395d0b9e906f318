/*
 * CORS modes written to the configuration summary; Disabled is 0, the default.
 */
namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    public enum ConfigurationSummaryCors
    {
        Disabled,
        Local,
        TrustedOrigins,
        Global
    }
}
