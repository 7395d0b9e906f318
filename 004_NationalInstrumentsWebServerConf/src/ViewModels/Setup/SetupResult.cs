namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// How the setup wizard ended.
    /// </summary>
    public enum SetupResult
    {
        Unknown = 0,
        Canceled,
        Completed,
        Custom
    }
}
