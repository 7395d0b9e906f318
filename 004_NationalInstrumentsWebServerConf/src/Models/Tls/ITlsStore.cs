/*
 * HTTP and HTTPS options of the server; the ports are nullable, so null can stand for a port that
 * is not set, apart from any real number.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// The server's HTTP and HTTPS settings.
    /// </summary>
    public interface ITlsStore
    {
        string CertificatePath { get; set; }

        string CertificateKeyPath { get; set; }

        int? HttpsPort { get; set; }

        int? HttpPort { get; set; }

        bool HttpsEnabled { get; set; }

        bool IsStrictTransportSecurityEnabled { get; set; }

        bool IsRedirectToHttpsEnabled { get; set; }

        bool IsReadOnly { get; }

        string ServerName { get; set; }
    }
}
