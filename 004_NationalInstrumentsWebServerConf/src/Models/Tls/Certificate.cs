/*
 * Immutable record of a certificate file and what is known about it: its path, display name, trust
 * and self-signed flags, private-key and password facts, errors, warnings, parameters, chain and a
 * message for the view. Identity is the path alone. Equals and GetHashCode both use only Path, so
 * two certificates with the same path are interchangeable as keys in sets and dictionaries.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    [DebuggerDisplay("{Name}: {Path}")]
    public class Certificate
    {
        /// <summary>
        /// A null Path is shared by this sentinel. GetHashCode returns zero for it.
        /// </summary>
        public static readonly Certificate NullCertificate = new Certificate(null);

        public Certificate(string path, string name = null, bool isSelfSigned = false,
            bool isTrusted = false, IEnumerable<string> errors = null, IEnumerable<string> warnings = null,
            bool hasPrivateKey = false, SecureString password = null, bool requiresPassword = false,
            MessageBase viewMessage = null,
            CertificateParameters parameters = null, ICertificateChain chain = null)
        {
            // Both sequences are materialized once, so HasErrors/HasWarnings and Errors/Warnings
            // describe the same snapshot. Null input gives an empty sequence and a false flag, and
            // so does an empty sequence: zero errors gives Length 0, and 0 > 0 is false.
            var errorsArray = errors?.ToArray();
            var warningsArray = warnings?.ToArray();

            Name = name;
            Path = path;
            Chain = chain;
            Password = password;
            IsTrusted = isTrusted;
            Parameters = parameters;
            ViewMessage = viewMessage;

            IsSelfSigned = isSelfSigned;
            HasPrivateKey = hasPrivateKey;
            RequiresPassword = requiresPassword;
            HasErrors = errorsArray?.Length > 0;
            HasWarnings = warningsArray?.Length > 0;
            Errors = errorsArray ?? Enumerable.Empty<string>();
            Warnings = warningsArray ?? Enumerable.Empty<string>();
        }

        public ICertificateChain Chain { get; }
        public string Name { get; }
        public string Path { get; }
        public bool HasErrors { get; }
        public bool HasWarnings { get; }
        public bool HasPrivateKey { get; }
        public bool IsSelfSigned { get; }
        public bool IsTrusted { get; }
        public CertificateParameters Parameters { get; }
        public SecureString Password { get; }
        public IEnumerable<string> Errors { get; }
        public bool RequiresPassword { get; }
        public IEnumerable<string> Warnings { get; }
        public MessageBase ViewMessage { get; }

        public override bool Equals(object obj)
        {
            var cert = obj as Certificate;
            // Every other field, such as IsTrusted or Errors, is ignored here; null or an object
            // that is not a Certificate yields false.
            return cert != null && Path == cert.Path;
        }

        public override int GetHashCode()
        {
            return Path?.GetHashCode() ?? 0;
        }
    }
}
