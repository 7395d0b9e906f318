/*
 * Exception for a certificate and a key that do not belong together; it keeps both paths and
 * survives binary serialization.
 */
using NationalInstruments.Web.ServerConfiguration.Properties;
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    [Serializable]
    public class CertificateMismatchException : Exception
    {
        /// <summary>
        /// When no message is given, one is formatted from a resource string, with the key path as
        /// argument 0 and the certificate path as argument 1.
        /// </summary>
        public CertificateMismatchException(string certPath, string keyPath, string message = null, Exception inner = null)
            : base(message ?? BuildDefaultMessage(certPath, keyPath), inner)
        {
            CertificatePath = certPath;
            CertificateKey = keyPath;
        }

        protected CertificateMismatchException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the same keys that GetObjectData writes; both sides take the keys from nameof
            // on the properties, so the keys stay in step.
            CertificatePath = info.GetString(nameof(CertificatePath));
            CertificateKey = info.GetString(nameof(CertificateKey));
        }

        public string CertificatePath { get; }
        public string CertificateKey { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(CertificatePath), CertificatePath);
            info.AddValue(nameof(CertificateKey), CertificateKey);
        }

        private static string BuildDefaultMessage(string certPath, string keyPath)
        {
            return string.Format(Resources.CertificateKeyMismatchError_Key_Cert, keyPath, certPath);
        }
    }
}
