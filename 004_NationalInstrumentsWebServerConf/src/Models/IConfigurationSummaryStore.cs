using NationalInstruments.Web.ServerConfiguration.SharedModels;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// The summary of the configuration that the program writes for others to read.
    /// </summary>
    public interface IConfigurationSummaryStore : IStore
    {
        ConfigurationSummaryState State { get; set; }

        bool IsServerEnabled { get; set; }

        ConfigurationSummaryEnabledProviders EnabledAuthenticationProviders { get; set; }

        bool IsHttpsEnabled { get; set; }

        int Port { get; set; }

        string Uri { get; set; }

        ConfigurationSummaryRemoteStatus RemoteStatus { get; set; }

        ConfigurationSummaryCors CorsMode { get; set; }
    }
}
