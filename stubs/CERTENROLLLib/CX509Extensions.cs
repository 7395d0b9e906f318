// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: the extensions of a
// request, in the order they are encoded.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CERTENROLLLib
{
    public class CX509Extensions
    {
        private const int CRYPT_E_NOT_FOUND = unchecked((int)0x80092004);

        private readonly List<CX509Extension> _extensions = new List<CX509Extension>();

        public CX509Extension this[int index] => _extensions[index];

        internal void Add(CX509Extension extension)
        {
            _extensions.Add(extension);
        }

        /// <summary>
        /// Throws a COMException with CRYPT_E_NOT_FOUND when no extension has the identifier.
        /// </summary>
        public int get_IndexByObjectId(CObjectId objectId)
        {
            int index = _extensions.FindIndex(e => e.ObjectId == objectId.Value);
            if (index < 0)
            {
                throw new COMException("Cannot find object or property.", CRYPT_E_NOT_FOUND);
            }
            return index;
        }
    }

    public class CX509Extension
    {
        private readonly byte[] _value;

        internal CX509Extension(string objectId, byte[] value)
        {
            ObjectId = objectId;
            _value = value;
        }

        internal string ObjectId { get; }

        /// <summary>
        /// The extension's value: the content of its OCTET STRING.
        /// </summary>
        public string get_RawData(EncodingType encoding)
        {
            return StringEncoding.Encode(_value, encoding);
        }
    }
}
