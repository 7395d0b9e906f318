namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// What to do with a user's existing API keys when a new one is generated.
    /// </summary>
    public enum ApiKeyReplacementMode
    {
        NotSet,
        AddAdditional,
        ReplaceExisting
    }
}
