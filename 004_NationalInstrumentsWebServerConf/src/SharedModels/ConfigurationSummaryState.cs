namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    /// <summary>
    /// State of the configuration; 0 is not a member and stands for a state not known.
    /// </summary>
    public enum ConfigurationSummaryState
    {
        Available = 1,
        Configured,
        HasErrors
    }
}
