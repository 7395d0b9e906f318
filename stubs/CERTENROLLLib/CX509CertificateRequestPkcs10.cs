// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: a decoded PKCS#10
// certificate signing request, read with BouncyCastle.
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;

namespace CERTENROLLLib
{
    public class CX509CertificateRequestPkcs10
    {
        public CX509PublicKey PublicKey { get; private set; }

        public CX500DistinguishedName Subject { get; private set; }

        public CX509Extensions X509Extensions { get; private set; }

        public void InitializeDecode(string strEncodedData, EncodingType encoding)
        {
            var request = new Pkcs10CertificationRequest(StringEncoding.Decode(strEncodedData, encoding));
            CertificationRequestInfo info = request.GetCertificationRequestInfo();
            PublicKey = new CX509PublicKey(request.GetPublicKey());
            Subject = new CX500DistinguishedName(info.Subject);
            X509Extensions = new CX509Extensions();
            var requested = request.GetRequestedExtensions();
            if (requested != null)
            {
                foreach (DerObjectIdentifier oid in requested.ExtensionOids)
                {
                    X509Extensions.Add(new CX509Extension(oid.Id, requested.GetExtension(oid).Value.GetOctets()));
                }
            }
        }
    }

    public class CX509PublicKey
    {
        internal CX509PublicKey(Org.BouncyCastle.Crypto.AsymmetricKeyParameter key)
        {
            switch (key)
            {
                case RsaKeyParameters rsa:
                    Length = rsa.Modulus.BitLength;
                    break;
                case ECKeyParameters ec:
                    Length = ec.Parameters.N.BitLength;
                    break;
                case DsaKeyParameters dsa:
                    Length = dsa.Parameters.P.BitLength;
                    break;
            }
        }

        /// <summary>
        /// The key's size in bits.
        /// </summary>
        public int Length { get; }
    }

    /// <summary>
    /// Name is written as Windows writes it: last relative name first, "KEY=value" joined by ", ",
    /// the state as S, and a value holding a separator or quote quoted, its quotes doubled.
    /// </summary>
    public class CX500DistinguishedName
    {
        private static readonly Dictionary<DerObjectIdentifier, string> Keys = new Dictionary<DerObjectIdentifier, string>
        {
            { X509Name.CN, "CN" },
            { X509Name.O, "O" },
            { X509Name.OU, "OU" },
            { X509Name.L, "L" },
            { X509Name.ST, "S" },
            { X509Name.C, "C" },
            { X509Name.SerialNumber, "SERIALNUMBER" },
            { X509Name.EmailAddress, "E" },
        };

        internal CX500DistinguishedName(X509Name name)
        {
            var oids = name.GetOidList().Cast<DerObjectIdentifier>().ToList();
            var values = name.GetValueList().Cast<string>().ToList();
            Name = string.Join(", ", Enumerable.Range(0, oids.Count).Reverse().Select(i =>
                (Keys.TryGetValue(oids[i], out var key) ? key : oids[i].Id) + "=" + Quote(values[i])));
        }

        public string Name { get; }

        private static string Quote(string value)
        {
            bool plain = value.Length > 0 && value.Trim() == value && value.IndexOfAny(",\"+=;<>#\r\n".ToCharArray()) < 0;
            return plain ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
