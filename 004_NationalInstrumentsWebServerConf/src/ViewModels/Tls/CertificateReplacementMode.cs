namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// What happens to a certificate being replaced or removed.
    /// </summary>
    public enum CertificateReplacementMode
    {
        NotSet,
        UseExisting,
        LeaveInstalled,
        Delete,
        ExportPfx,
        ExportPem
    }
}
