// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: how its strings carry
// binary data for each EncodingType.
using System;
using System.Linq;
using System.Text;

namespace CERTENROLLLib
{
    internal static class StringEncoding
    {
        private const int LineLength = 64;

        public static byte[] Decode(string data, EncodingType encoding)
        {
            switch (encoding & ~EncodingType.XCN_CRYPT_STRING_NOCRLF)
            {
                case EncodingType.XCN_CRYPT_STRING_BINARY:
                    // Two bytes a char, low byte first.
                    return data.SelectMany(c => new[] { (byte)c, (byte)(c >> 8) }).ToArray();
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
            switch (encoding & ~EncodingType.XCN_CRYPT_STRING_NOCRLF)
            {
                case EncodingType.XCN_CRYPT_STRING_BINARY:
                    // An odd last byte gets a zero high byte.
                    var chars = new char[(data.Length + 1) / 2];
                    for (int i = 0; i < data.Length; i++)
                    {
                        chars[i / 2] |= (char)(data[i] << (i % 2 * 8));
                    }
                    return new string(chars);
                case EncodingType.XCN_CRYPT_STRING_BASE64:
                    var text = Convert.ToBase64String(data);
                    if ((encoding & EncodingType.XCN_CRYPT_STRING_NOCRLF) != 0)
                    {
                        return text;
                    }
                    var lines = new StringBuilder();
                    for (int i = 0; i < text.Length; i += LineLength)
                    {
                        lines.Append(text, i, Math.Min(LineLength, text.Length - i)).Append("\r\n");
                    }
                    return lines.ToString();
                default:
                    throw new ArgumentOutOfRangeException(nameof(encoding));
            }
        }
    }
}
