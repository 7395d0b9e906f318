// Stand-in for the certificate-enrolment COM library (CertEnroll) of Windows: an object identifier.
using System;

namespace CERTENROLLLib
{
    public class CObjectId
    {
        public string Value { get; private set; }

        public void InitializeFromName(CERTENROLL_OBJECTID name)
        {
            switch (name)
            {
                case CERTENROLL_OBJECTID.XCN_OID_SUBJECT_ALT_NAME2:
                    Value = "2.5.29.17";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(name));
            }
        }
    }
}
