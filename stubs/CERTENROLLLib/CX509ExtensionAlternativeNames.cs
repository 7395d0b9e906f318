// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: a decoded subject
// alternative name extension, read with BouncyCastle.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace CERTENROLLLib
{
    public interface IAlternativeName
    {
        AlternativeNameType Type { get; }

        /// <summary>
        /// The text of a name held as a string (such as a DNS name); null for other names.
        /// </summary>
        string strValue { get; }

        /// <summary>
        /// The name's raw value (an address's bytes) in the given encoding.
        /// </summary>
        string this[EncodingType encoding] { get; }
    }

    public class CX509ExtensionAlternativeNames
    {
        public IReadOnlyList<IAlternativeName> AlternativeNames { get; private set; }

        /// <summary>
        /// strEncodedData is the extension's value, a DER GeneralNames.
        /// </summary>
        public void InitializeDecode(EncodingType encoding, string strEncodedData)
        {
            var names = GeneralNames.GetInstance(Asn1Object.FromByteArray(StringEncoding.Decode(strEncodedData, encoding)));
            AlternativeNames = names.GetNames().Select(n => (IAlternativeName)new CAlternativeName(n)).ToList();
        }

        private sealed class CAlternativeName : IAlternativeName
        {
            private readonly byte[] _raw;

            public CAlternativeName(GeneralName name)
            {
                Type = (AlternativeNameType)(name.TagNo + 1);
                strValue = (name.Name as IAsn1String)?.GetString();
                _raw = strValue != null ? Encoding.ASCII.GetBytes(strValue)
                    : name.Name is Asn1OctetString octets ? octets.GetOctets()
                    : name.Name.GetEncoded();
            }

            public AlternativeNameType Type { get; }

            public string strValue { get; }

            public string this[EncodingType encoding] => StringEncoding.Encode(_raw, encoding);
        }
    }
}
