/*
 * Adds and removes certificates in the local machine's trusted root store, working from raw
 * certificate bytes. Each call opens the existing store read-write, changes one certificate, and
 * disposes both the store and the certificate. OpenExistingOnly makes the open fail rather than
 * create a store, and writing to the LocalMachine store normally requires administrator rights.
 */
using System.Security.Cryptography.X509Certificates;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal sealed class WindowsCertificateStore : ISystemCertificateStore
    {
        public void AddRoot(byte[] certificate)
        {
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                using (var cert = new X509Certificate2(certificate))
                {
                    store.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);
                    store.Add(cert);
                }
            }
        }

        public void RemoveRoot(byte[] certificate)
        {
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                using (var cert = new X509Certificate2(certificate))
                {
                    store.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);
                    store.Remove(cert);
                }
            }
        }
    }
}
