namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// How the server gets its certificate: none, a self-signed one, one installed from a file or
    /// a signing request, or the one already in use.
    /// </summary>
    public enum TlsMode
    {
        Disabled,
        SelfSigned,
        Installed,
        Existing
    }
}
