// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: its enumerations, with
// the Win32 values, as far as 004's X509CertificateReader names them.
namespace CERTENROLLLib
{
    public enum CERTENROLL_OBJECTID
    {
        XCN_OID_SUBJECT_ALT_NAME2 = 0x67
    }

    /// <summary>
    /// Not flags except NOCRLF, which is combined with one of the others.
    /// </summary>
    public enum EncodingType
    {
        XCN_CRYPT_STRING_BASE64 = 0x1,
        XCN_CRYPT_STRING_BINARY = 0x2,
        XCN_CRYPT_STRING_BASE64REQUESTHEADER = 0x3,
        XCN_CRYPT_STRING_NOCRLF = 0x40000000
    }

    /// <summary>
    /// The GeneralName tag plus one.
    /// </summary>
    public enum AlternativeNameType
    {
        XCN_CERT_ALT_NAME_DNS_NAME = 3,
        XCN_CERT_ALT_NAME_IP_ADDRESS = 8
    }
}
