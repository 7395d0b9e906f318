/*
 * Works on certificates and keys mostly through file paths, and every member except
 * IsSelfSignedCertificate returns a Task. The ExportCertificateAsync overloads either write DER
 * bytes to a path, return the exported bytes, or export a certificate with its key under a
 * password. ConvertCertificateAsync comes in a certificate-only form and a certificate-and-key
 * form. IsSelfSignedCertificate decides from parameters and a serial alone, without opening a
 * file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// Creates, converts, exports and checks certificate and key files.
    /// </summary>
    public interface ICertificateGenerator
    {
        /// <summary>
        /// certData is a sequence, so several certificates can be appended in one call.
        /// </summary>
        Task AppendToCertificateAsync(string certPath, IEnumerable<byte[]> certData);

        Task GenerateCertificateSigningRequestAsync(string reqPath, string keyPath, CertificateParameters parameters);

        Task GenerateSelfSignedCertificate(string certPath, string keyPath, CertificateParameters parameters);

        bool IsSelfSignedCertificate(CertificateParameters parameters, CertificateParameters issuerParameters, string serial);

        Task ExportCertificateAsync(byte[] certData, string exportPath);

        Task<byte[]> ExportCertificateAsync(byte[] certData);

        Task ExportCertificateAsync(string certPath, string keyPath, string exportPath, string password);

        Task ConvertCertificateAsync(string certPath, string certDestination);

        Task ConvertCertificateAsync(string certPath, string keyPath, string password, string certDestination, string keyDestination);

        Task ImportCertificateAsync(string certPath, string password, string certDestination, string keyDestination);

        Task<bool> VerifyCertificateKeyAsync(string certPath, string keyPath);
    }
}
