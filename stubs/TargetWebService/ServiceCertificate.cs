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

        public string SubjectO { get; set; }

        public string IssuerCN { get; set; }

        public string IssuerO { get; set; }

        public DateTime NotBefore { get; set; } = DateTime.UtcNow.Date;

        public DateTime NotAfter { get; set; } = DateTime.UtcNow.Date.AddYears(1);

        public string SerialNumber { get; set; }

        public bool BuiltIn { get; set; }
    }
}
