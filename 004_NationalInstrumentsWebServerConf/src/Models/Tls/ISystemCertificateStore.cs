namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// The machine's store of trusted root certificates; certificates are given as DER bytes.
    /// </summary>
    public interface ISystemCertificateStore
    {
        void AddRoot(byte[] certificate);

        void RemoveRoot(byte[] certificate);
    }
}
