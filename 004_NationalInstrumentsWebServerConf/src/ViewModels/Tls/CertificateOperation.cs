namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// Operations on the current certificate.
    /// </summary>
    public enum CertificateOperation
    {
        Export,
        ExportRoot
    }
}
