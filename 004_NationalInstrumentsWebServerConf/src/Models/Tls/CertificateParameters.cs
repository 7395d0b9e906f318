/*
 * Mutable settings for a new key and certificate: subject fields, subject alternative names,
 * validity in days, RSA key size and digest.
 */
using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    public class CertificateParameters
    {
        public enum HashAlgorithm
        {
            Sha1,
            Sha256,
            Sha512
        }

        public const int DefaultBits = 2048;

        private readonly List<SubjectAltName> _sanList;

        /// <summary>
        /// Defaults are 365 days, a 2048-bit key and SHA-256; all subject fields start null.
        /// </summary>
        public CertificateParameters()
        {
            DaysValid = 365;
            Bits = DefaultBits;
            Hash = HashAlgorithm.Sha256;
            _sanList = new List<SubjectAltName>();
        }

        public string CommonName { get; set; }
        public string Organization { get; set; }
        public string OrganizationalUnit { get; set; }
        public string Locality { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Returns the internal list itself, so callers add names to it directly; the list object
        /// cannot be replaced.
        /// </summary>
        public IList<SubjectAltName> SubjectAltNames => _sanList;
        public int DaysValid { get; set; }
        public int Bits { get; set; }
        public HashAlgorithm Hash { get; set; }
    }
}
