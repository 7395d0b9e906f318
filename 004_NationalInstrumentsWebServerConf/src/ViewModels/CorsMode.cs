namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Which cross-origin requests the server accepts.
    /// </summary>
    public enum CorsMode
    {
        Disable,
        EnableLocalOrigin,
        EnableTrustedOrigins,
        EnableAllOrigins
    }
}
