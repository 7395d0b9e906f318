// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: how its strings carry
// binary data for each EncodingType.
using System;
using System.Linq;

namespace CERTENROLLLib
{
    internal static class StringEncoding
    {
        public static byte[] Decode(string data, EncodingType encoding)
        {
            switch (encoding & ~EncodingType.XCN_CRYPT_STRING_NOCRLF)
            {
                case EncodingType.XCN_CRYPT_STRING_BASE64REQUESTHEADER:
                    // The BEGIN/END marker lines are dropped.
                    var body = string.Concat(data.Split('\n').Where(line => !line.TrimStart().StartsWith("-----")));
                    return Convert.FromBase64String(body);
                case EncodingType.XCN_CRYPT_STRING_BASE64:
                    return Convert.FromBase64String(data);
                default:
                    throw new ArgumentOutOfRangeException(nameof(encoding));
            }
        }

        public static string Encode(byte[] data, EncodingType encoding)
        {
            switch (encoding)
            {
                case EncodingType.XCN_CRYPT_STRING_BINARY:
                    // An odd last byte gets a zero high byte.
                    var chars = new char[(data.Length + 1) / 2];
                    for (int i = 0; i < data.Length; i++)
                    {
                        chars[i / 2] |= (char)(data[i] << (i % 2 * 8));
                    }
                    return new string(chars);
                case EncodingType.XCN_CRYPT_STRING_BASE64 | EncodingType.XCN_CRYPT_STRING_NOCRLF:
                    return Convert.ToBase64String(data);
                default:
                    throw new ArgumentOutOfRangeException(nameof(encoding));
            }
        }
    }
}
