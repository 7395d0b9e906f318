// Stand-in for the target's certificate web service: one certificate the service holds.
using System;

namespace TargetWebService
{
    public class ServiceCertificate
    {
        public string ID { get; set; }

        /// <summary>"client" for a certificate with its private key, else "ca".</summary>
        public string Type { get; set; } = "ca";

        public string SubjectCN { get; set; }

        public string IssuerCN { get; set; }

        public DateTime NotBefore { get; set; } = DateTime.UtcNow.Date;

        public DateTime NotAfter { get; set; } = DateTime.UtcNow.Date.AddYears(1);

        public string SerialNumber { get; set; }

        /// <summary>The X.509 version and signature algorithm of an uploaded certificate (0 and none for one added directly).</summary>
        public int Version { get; set; }

        public string SignatureType { get; set; }

        public bool BuiltIn { get; set; }
    }
}
