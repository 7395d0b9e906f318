namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// A settings area's row in the configuration summary.
    /// </summary>
    public interface IConfigurationSummaryItem
    {
        string ConfigurationCategory { get; }

        string ConfigurationSummary { get; }
    }
}
