/*
 * Extends IStore with the installed HTTPS certificate and the operations around it: installing a
 * new self-signed or an existing certificate, a signing request that can be generated, read,
 * completed or deleted, export, and adding, removing or reverting trust. Passwords arrive as
 * SecureString when a certificate or key is read in, but the export overload that takes a key path
 * takes a plain string.
 */
using System;
using System.Security;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// The server's HTTPS certificate, its pending signing request and the trust of its root.
    /// </summary>
    public interface ICertificateManager : IStore
    {
        Certificate InstalledCertificate { get; }

        void DeleteCertificate(string certPath, string keyPath);

        Task<Certificate> InstallNewSelfSignedCertificateAsync(CertificateParameters parameters);

        Task<Certificate> InstallExistingCertificateAsync(Certificate certificate, string key, SecureString password);

        Task ExportCertificateAsync(byte[] certData, string exportPath);

        Task<byte[]> ExportCertificateAsync(byte[] certData);

        Task ExportCertificateAsync(string certPath, string keyPath, string exportPath, string password);

        Task<Tuple<string, string>> GenerateNewCertificateSigningRequestAsync(CertificateParameters parameters);

        /// <summary>
        /// The password defaults to null for callers that have none to give.
        /// </summary>
        Certificate ReadCertificate(string path, SecureString password = null);

        Certificate ReadInstalledCertificateRequest();

        void ReinstallCertificateOnCommit();

        void DeleteInstalledCertificateRequest();

        Task<Certificate> CompleteInstalledCertificateRequestAsync(Certificate certificate);

        void RevertToCertificateInStore(Certificate certificate, string keyPath);

        void UninstallCertificate();

        void RevertCertificateTrust(Certificate cert);

        void TrustCertificate(Certificate cert);

        void UntrustCertificate(Certificate cert);
    }
}
