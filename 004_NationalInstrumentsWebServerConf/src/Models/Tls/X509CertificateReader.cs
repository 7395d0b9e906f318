/*
 * Reads a certificate file or a PKCS #10 request file into a Certificate result, turning every
 * failure into a Certificate that carries a status message instead of throwing. ReadCertificate
 * loads the certificate, feeds any extra PEM blocks and the configured root store file into an
 * X509Chain's ExtraStore, builds the chain without revocation checks, and then derives self-signed
 * status, warnings, subject alternative names and a lazily exported chain view.
 * ReadCertificateRequest decodes the request through CertEnroll COM objects, and both paths share
 * ParseSubject and DecodeSubjectAltNames to fill CertificateParameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using CERTENROLLLib;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    public class X509CertificateReader : ICertificateReader
    {
        /// <summary>
        /// Wraps a built X509Chain whose elements run from the host certificate at index 0 to the
        /// root at the last index; it is only created when the chain is complete.
        /// </summary>
        private class X509CertificateChain : ICertificateChain
        {
            private readonly X509Chain _chain;
            private readonly Lazy<bool> _areIntermediariesInFile;
            private readonly Lazy<byte[]> _rootData;
            private readonly Lazy<IReadOnlyList<byte[]>> _intermediaries;

            public X509CertificateChain(X509Chain chain)
            {
                _chain = chain;
                X509Certificate2 rootCert = chain.ChainElements[chain.ChainElements.Count - 1].Certificate;
                // Each Lazy is created thread-safe, so exports and the intermediary comparison run
                // at most once, on first access.
                _areIntermediariesInFile = new Lazy<bool>(CheckIntermediariesInFile, true);
                _rootData = new Lazy<byte[]>(() => rootCert.Export(X509ContentType.Cert), true);
                _intermediaries = new Lazy<IReadOnlyList<byte[]>>(LoadIntermediaries, true);
                // The root name is read eagerly, unlike the exported data.
                RootName = rootCert.GetNameInfo(X509NameType.SimpleName, false);
            }

            public bool AreIntermediariesInFile => _areIntermediariesInFile.Value;

            public IReadOnlyList<byte[]> Intermediaries => _intermediaries.Value;

            public byte[] RootData => _rootData.Value;

            public string RootName { get; }

            private bool CheckIntermediariesInFile()
            {
                // Chain includes the host certificate and the root certificate, so the intermediaries
                // include chain length - 2 elements.
                int count = _chain.ChainElements.Count - 2;
                if (count < 1)
                {
                    return true;
                }

                // For a chain of 4 elements, count is 2, so elements 1 and 2 are the
                // intermediaries being compared.
                var inFile = new HashSet<X509Certificate2>(
                    _chain.ChainElements.Cast<X509ChainElement>()
                        .Skip(1)
                        .Take(count)
                        .Select(c => c.Certificate));
                // The ExtraStore also holds the leaf and any self-issued roots imported from the
                // file or the root store, so those are excluded before the set comparison.
                var intermediaries = _chain.ChainPolicy.ExtraStore.Cast<X509Certificate2>()
                    .Where(c => c.Issuer != c.Subject && !c.Equals(_chain.ChainElements[0].Certificate));
                return inFile.SetEquals(intermediaries);
            }

            private IReadOnlyList<byte[]> LoadIntermediaries()
            {
                // Same length rule as CheckIntermediariesInFile: chains of one or two elements
                // have no intermediaries and give an empty list.
                int count = _chain.ChainElements.Count - 2;
                if (count < 1)
                {
                    return Array.Empty<byte[]>();
                }
                var intermediaries = new List<byte[]>(count);
                for (int i = 0; i < count; i++)
                {
                    intermediaries.Add(_chain.ChainElements[i + 1].Certificate.Export(X509ContentType.Cert));
                }
                return intermediaries.AsReadOnly();
            }
        }

        public sealed class ViewCertificateMessage : GenericMessage<X509Certificate2>
        {
            public ViewCertificateMessage(X509Certificate2 certificate, X509Certificate2Collection chain) : base(certificate)
            {
                Chain = chain;
            }

            public X509Certificate2Collection Chain { get; }
        }

        /// <summary>
        /// Starts with null content because the Certificate it describes needs this message in its
        /// own constructor; Initialize then closes the loop exactly once.
        /// </summary>
        public sealed class ViewCertificateSigningRequestMessage : GenericMessage<Certificate>
        {
            public ViewCertificateSigningRequestMessage() : base(null)
            {
            }

            public void Initialize(Certificate certificate)
            {
                // A second call is rejected, so the content never changes after it has been set.
                if (Content != null)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            Resources.InternalErrorException_Message,
                            "Cannot initialize twice"));
                }
                Content = certificate;
            }
        }

        private readonly ICertificateGenerator _generator;
        private readonly string _rootCertificatePath;

        /// <summary>
        /// These constants build an HRESULT: bit 31 marks an error, the facility sits at bit 16,
        /// and the Win32 code fills the low bits; ReadCertificate compares it against a
        /// CryptographicException HResult.
        /// </summary>
        private const int SEVERITY_ERROR = 0x1;
        private const int FACILITY_WIN32 = 0x7;
        private const int ERROR_INVALID_PASSWORD = 86;
        private const int CRYPT_E_NOT_FOUND = unchecked((int)0x80092004);
        private const int HRESULT_INVALID_PASSWORD = unchecked((int)((SEVERITY_ERROR << 0x1F) | (FACILITY_WIN32 << 0x10) | ERROR_INVALID_PASSWORD));
        private const string CertStartText = "-----BEGIN CERTIFICATE-----";
        private const string CertEndText = "-----END CERTIFICATE-----";

        public X509CertificateReader(AppPaths paths, ICertificateGenerator generator)
        {
            _generator = generator;
            // Only the path is kept; the file is checked for and imported on every ReadCertificate
            // call.
            _rootCertificatePath = paths.RootCertificateStore;
        }

        public Certificate ReadCertificate(string path, SecureString password)
        {
            try
            {
                var cert = new X509Certificate2(path, password);
                var commonName = cert.GetNameInfo(X509NameType.SimpleName, false);
                var chain = new X509Chain();
                // The extra PEM blocks after the first, or the whole file when it has no PEM
                // markers, go into ExtraStore so Build can use them as candidate issuers.
                AddCertificateChain(path, chain.ChainPolicy.ExtraStore, password);
                if (File.Exists(_rootCertificatePath))
                {
                    chain.ChainPolicy.ExtraStore.Import(_rootCertificatePath);
                }
                // Revocation is not checked, so offline or unreachable revocation servers do not
                // add chain errors.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                bool valid = chain.Build(cert);
                var certMessage = new ViewCertificateMessage(cert, chain.ChainPolicy.ExtraStore);
                // A PartialChain status means no root was found, which disables self-signed
                // detection and the chain view, since both depend on a complete element list.
                bool isChainComplete = !chain.ChainStatus.Any(status => status.Status == X509ChainStatusFlags.PartialChain);
                bool selfSigned = isChainComplete && DetectSelfSigned(cert, chain);
                var x509chain = isChainComplete ? new X509CertificateChain(chain) : null;

                CertificateParameters parameters = null;
                CERTENROLLLib.CObjectId obj = new CObjectId();
                // The subject alternative name extension is looked up by the OID value CertEnroll
                // resolves for that name; parameters stays null when the certificate has no such
                // extension.
                obj.InitializeFromName(CERTENROLL_OBJECTID.XCN_OID_SUBJECT_ALT_NAME2);
                var extSan = cert.Extensions[obj.Value];
                if (extSan != null)
                {
                    parameters = new CertificateParameters();
                    DecodeSubjectAltNames(Convert.ToBase64String(extSan.RawData), EncodingType.XCN_CRYPT_STRING_BASE64, parameters.SubjectAltNames);
                }

                if (valid)
                {
                    return new Certificate(path, commonName, selfSigned, true, null, null, cert.HasPrivateKey, password, password != null, certMessage, parameters, x509chain);
                }
                else
                {
                    // For a self-signed certificate the UntrustedRoot entry is dropped, so warnings
                    // can end up empty.
                    var warnings = FilterChainStatus(chain.ChainStatus, selfSigned);
                    return new Certificate(path, commonName, selfSigned, false, null, warnings, cert.HasPrivateKey, password, password != null, certMessage, parameters, x509chain);
                }
            }
            catch (CryptographicException ex)
            {
                // The invalid-password case is singled out by its HResult, so only that failure
                // sets the flag in that argument position.
                var status = new string[] { ex.Message.Trim() };
                return new Certificate(path, null, false, false, status, null, false, null, ex.HResult == HRESULT_INVALID_PASSWORD, null, null, null);
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped in the localized read error, and no password or
                // chain data is kept.
                var status = new string[] { string.Format(Resources.CertificateReadError_Message, ex.Message.Trim()) };
                return new Certificate(path, null, false, false, status, null, false, null, false, null, null, null);
            }
        }

        public Certificate ReadCertificateRequest(string path)
        {
            try
            {
                var parameters = new CertificateParameters();
                var request = new CX509CertificateRequestPkcs10();
                var certStr = File.ReadAllText(path);
                // The text is expected as Base64 with request header markers, as in a PEM request
                // file.
                request.InitializeDecode(certStr, EncodingType.XCN_CRYPT_STRING_BASE64REQUESTHEADER);
                parameters.Bits = request.PublicKey.Length;
                ParseSubject(request.Subject.Name, parameters);
                var extensions = request.X509Extensions;
                int sanIndex = -1;
                try
                {
                    var obj = new CObjectId();
                    obj.InitializeFromName(CERTENROLL_OBJECTID.XCN_OID_SUBJECT_ALT_NAME2);
                    // Lookup throws CRYPT_E_NOT_FOUND rather than returning a negative index, so
                    // the catch below leaves sanIndex at -1 and the request is read without
                    // alternative names.
                    sanIndex = extensions.get_IndexByObjectId(obj);
                }
                catch (COMException ex) when (ex.HResult == CRYPT_E_NOT_FOUND)
                {
                    // If CRYPT_E_NOT_FOUND, the request has no subject alternative name extension
                }

                if (sanIndex > -1)
                {
                    DecodeSubjectAltNames(extensions[sanIndex].get_RawData(EncodingType.XCN_CRYPT_STRING_BASE64 | EncodingType.XCN_CRYPT_STRING_NOCRLF), EncodingType.XCN_CRYPT_STRING_BASE64, parameters.SubjectAltNames);
                }

                // Message and certificate reference each other, so the message is built empty,
                // passed into the Certificate, and then initialized with it.
                var certMessage = new ViewCertificateSigningRequestMessage();
                var cert = new Certificate(path, parameters.CommonName, false, false, null, null, false, null, false, certMessage, parameters, null);
                certMessage.Initialize(cert);
                return cert;
            }
            catch (Exception ex)
            {
                var status = new string[] { string.Format(Resources.CertificateRequestReadError_Message, ex.Message.Trim()) };
                return new Certificate(path, null, false, false, status, null, false, null, false, null, null, null);
            }
        }

        /// <summary>
        /// A one-element chain means the certificate is its own root; with two elements the
        /// generator judges from the parsed subject, parsed issuer and serial number whether the
        /// root is the same certificate; longer chains are never self-signed.
        /// </summary>
        private bool DetectSelfSigned(X509Certificate2 cert, X509Chain chain)
        {
            int chainLength = chain.ChainElements.Count;
            switch (chainLength)
            {
                case 1:
                    // Self signed cert detected
                    return true;
                case 2:
                    // Check if it is truly a self signed certificate
                    var parameters = new CertificateParameters();
                    var rootParameters = new CertificateParameters();
                    ParseSubject(cert.Issuer, rootParameters);
                    ParseSubject(cert.Subject, parameters);
                    return _generator.IsSelfSignedCertificate(parameters, rootParameters, cert.SerialNumber);
                default:
                    return false;
            }
        }

        private static void ParseSubject(string subject, CertificateParameters parameters)
        {
            // RFC 2253, RFC 1779
            // Regex matches: 1: key of the pair
            //                2: unquoted value
            //                3: quoted value
            MatchCollection matches = Regex.Matches(subject, "([A-Z]+)=(?:([^\",]+)|\"((?:[^\"]|\"\")*)\")(?:,|$)", RegexOptions.CultureInvariant);
            foreach (Match match in matches)
            {
                string value;
                if (match.Groups[2].Length > 0)
                {
                    value = match.Groups[2].Value;
                }
                else
                {
                    // Inside a quoted value a doubled quote stands for one literal quote.
                    value = match.Groups[3].Value.Replace("\"\"", "\"");
                }
                // Keys not listed here, such as E, are matched but ignored; a repeated key keeps
                // its last value.
                switch (match.Groups[1].Value.ToUpper())
                {
                    case "CN": parameters.CommonName = value; break;
                    case "O": parameters.Organization = value; break;
                    case "OU": parameters.OrganizationalUnit = value; break;
                    case "L": parameters.Locality = value; break;
                    case "S": parameters.State = value; break;
                    case "C": parameters.Country = value; break;
                    case "SERIALNUMBER": parameters.SerialNumber = value; break;
                }
            }
        }

        private static void DecodeSubjectAltNames(string extData, EncodingType encoding, IList<SubjectAltName> subjectAltNames)
        {
            var ipAddresses = new HashSet<string>();
            CX509ExtensionAlternativeNames alternatives = new CX509ExtensionAlternativeNames();
            // Only DNS and IP address entries are collected; all other alternative name types are
            // skipped.
            alternatives.InitializeDecode(encoding, extData);
            foreach (IAlternativeName alternativeName in alternatives.AlternativeNames)
            {
                switch (alternativeName.Type)
                {
                    case AlternativeNameType.XCN_CERT_ALT_NAME_DNS_NAME:
                        subjectAltNames.Add(new SubjectAltName(SubjectAltName.NameType.DnsName, alternativeName.strValue));
                        break;
                    case AlternativeNameType.XCN_CERT_ALT_NAME_IP_ADDRESS:
                        var rawAddress = alternativeName[EncodingType.XCN_CRYPT_STRING_BINARY];
                        var bytes = new List<byte>();
                        // Each char of the binary string is turned into two bytes by BitConverter,
                        // so the byte count is twice the char count; IPAddress then treats 4 bytes
                        // as IPv4 and 16 as IPv6.
                        foreach (var character in rawAddress)
                        {
                            bytes.AddRange(BitConverter.GetBytes(character));
                        }
                        var address = new IPAddress(bytes.ToArray());
                        var text = address.ToString();
                        ipAddresses.Add(text);
                        subjectAltNames.Add(new SubjectAltName(SubjectAltName.NameType.IpAddress, text));
                        break;
                }
            }
            // Remove any IP addresses entered as DNS names
            for (int i = subjectAltNames.Count - 1; i >= 0; i--)
            {
                var san = subjectAltNames[i];
                if (san.Type == SubjectAltName.NameType.DnsName && ipAddresses.Contains(san.Value))
                {
                    subjectAltNames.RemoveAt(i);
                }
            }
        }

        private static IEnumerable<string> FilterChainStatus(IEnumerable<X509ChainStatus> chainStatus, bool selfSigned)
        {
            // The sequence is lazy, so the filtering runs only when the consumer enumerates the
            // warnings.
            foreach (var status in chainStatus)
            {
                if (selfSigned && status.Status == X509ChainStatusFlags.UntrustedRoot)
                {
                    // Don't show the UntrustedRoot error if a self signed certificate is detected
                    continue;
                }
                // Status text is trimmed, which removes the trailing line breaks the chain status
                // text can carry.
                yield return status.StatusInformation.Trim();
            }
        }

        private static void AddCertificateChain(string path, X509Certificate2Collection store, SecureString password)
        {
            // If a text file contains a certificate chain it will be separated with begin and end markers.
            // Otherwise, the file should contain just the certificate.

            int pos = 0;
            // The first PEM block is skipped because it is the host certificate already loaded
            // from the same path; for a file with three blocks, two are added.
            bool first = true;
            string certStr = File.ReadAllText(path);
            while ((pos = certStr.IndexOf(CertStartText, pos)) >= 0)
            {
                int endPos = certStr.IndexOf(CertEndText, pos);
                if (endPos < 0)
                {
                    // A begin marker without a matching end marker makes the whole file invalid,
                    // and ReadCertificate reports it through its CryptographicException handler.
                    throw new CryptographicException(Resources.CertificateContainsInvalidChainError);
                }
                if (first)
                {
                    first = false;
                }
                else
                {
                    pos += CertStartText.Length;
                    // The slice keeps the line breaks between the markers, which
                    // Convert.FromBase64String ignores as whitespace.
                    var data = Convert.FromBase64String(certStr.Substring(pos, endPos - pos));
                    store.Add(new X509Certificate2(data));
                }
                // Searching resumes after the end marker, so the next IndexOf finds the following
                // block.
                pos = endPos + CertEndText.Length;
            }

            // Without PEM markers the file, for example a password-protected PKCS #12 bundle, is
            // imported whole, so any chain certificates it contains also reach the store.
            if (first)
            {
                // No certificate chain found. Load the certificate normally.
                store.Import(path, PasswordHelpers.ConvertToUnsecuredString(password), X509KeyStorageFlags.DefaultKeySet);
            }
        }
    }
}
