using System.Security;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// Reads certificates and certificate signing requests from files.
    /// </summary>
    public interface ICertificateReader
    {
        Certificate ReadCertificate(string path, SecureString password = null);

        Certificate ReadCertificateRequest(string path);
    }
}
