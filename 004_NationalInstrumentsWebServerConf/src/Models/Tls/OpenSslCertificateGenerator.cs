/*
 * Drives an OpenSSL executable through IOpenSslProcess to create RSA keys, signing requests and
 * certificates signed by a throwaway root, to convert, import and export certificates between PEM,
 * DER and PKCS#12, and to check that a certificate and a key share a modulus. Methods that need
 * OpenSSL configuration build it in a random temp file through WithTempConfigFile. They write the
 * fixed sections first, then the subjectAltName entries, then the distinguished_name section, and
 * pass only the file's path to the process call. Failures surface as exceptions from the process
 * call, and multi-step imports delete a key file they already wrote when a later step fails.
 */
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal class OpenSslCertificateGenerator : ICertificateGenerator
    {
        /// <summary>
        /// Both values mark the temporary root built by SelfSignedRootParameters, and
        /// IsSelfSignedCertificate compares an issuer against the same values, so changing them
        /// changes which issuers it recognizes.
        /// </summary>
        private const string SelfSignedOrganizationalUnit = "Self Signed Root";
        private const string SelfSignedSuffix = "-self-signed";
        /// <summary>
        /// Appended to most commands; the relative ./providers path resolves because OpenSslProcess
        /// runs the executable with its own folder as the working directory.
        /// </summary>
        private const string LegacyProviderOptions = "-provider-path ./providers -provider legacy -provider default";

        private readonly IOpenSslProcess _process;

        public OpenSslCertificateGenerator(IOpenSslProcess process)
        {
            _process = process;
        }
        
        /// <summary>
        /// Maps the enum to OpenSSL's digest flag, e.g. Sha256 gives "-sha256"; any value outside
        /// the three members, such as a cast integer, throws ArgumentOutOfRangeException.
        /// </summary>
        private string FormatDigestArgument(CertificateParameters.HashAlgorithm hash)
        {
            switch (hash)
            {
                case CertificateParameters.HashAlgorithm.Sha1:
                    return "-sha1";
                case CertificateParameters.HashAlgorithm.Sha256:
                    return "-sha256";
                case CertificateParameters.HashAlgorithm.Sha512: 
                    return "-sha512";
            }
            throw new ArgumentOutOfRangeException(nameof(hash));
        }

        /// <summary>
        /// Appends PEM chunks to a certificate file, creating the file if it is absent, and puts a
        /// line break between the existing content and each chunk so that the joined blocks stay
        /// parseable. The handle is held exclusively (FileShare.None) for the whole append.
        /// </summary>
        public async Task AppendToCertificateAsync(string certPath, IEnumerable<byte[]> certData)
        {

            using (var stream = new FileStream(certPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096, true))
            {
                // Only check following bytes if the file's length is greater than 0
                if (stream.Length > 0)
                {
                    byte[] lastByte = new byte[1];
                    // Reading the final byte leaves the stream position at the end, so every later
                    // write appends.
                    stream.Seek(-1, SeekOrigin.End);
                    var bytesRead = await stream.ReadAsync(lastByte, 0, 1).ConfigureAwait(false);
                    if (bytesRead != 1)
                    {
                        throw new IOException("Unexpected end of certificate file");
                    }
                    // E.g. a file that ends in "-----END CERTIFICATE-----" with no line break gets
                    // Environment.NewLine before the first chunk.
                    await WriteNewLineIfNeeded(stream, lastByte[0]).ConfigureAwait(false);
                }
                foreach (var chunk in certData)
                {
                    var length = chunk.Length;
                    // Empty chunks are skipped; without this check, chunk[length - 1] below would
                    // index out of range.
                    if (length <= 0)
                    {
                        continue;
                    }
                    await stream.WriteAsync(chunk, 0, length).ConfigureAwait(false);
                    await WriteNewLineIfNeeded(stream, chunk[length - 1]).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Writes a new RSA key of parameters.Bits bits to keyPath, unencrypted because of -nodes,
        /// and a signing request to reqPath. There is no -x509 flag, so no certificate is produced.
        /// The subject and extensions come from the temp config file instead of prompts (prompt =
        /// no).
        /// </summary>
        public Task GenerateCertificateSigningRequestAsync(string reqPath, string keyPath, CertificateParameters parameters)
        {
            var args = $"req -new -newkey rsa:{parameters.Bits:D} {FormatDigestArgument(parameters.Hash)} -nodes -out \"{reqPath}\" -keyout \"{keyPath}\" {LegacyProviderOptions}";

            return WithTempConfigFile(async config =>
            {
                await config.WriteLineAsync(string.Join(Environment.NewLine,
                    "[ req ]",
                    "distinguished_name = distinguished_name",
                    "req_extensions = v3_req",
                    "prompt = no",
                    "[ v3_req ]",
                    "keyUsage = digitalSignature, keyEncipherment, keyAgreement",
                    "extendedKeyUsage = serverAuth")
                ).ConfigureAwait(false);
                // WriteSubjectAltNamesAsync emits its own subjectAltName line, which falls into
                // the section opened last, here [ v3_req ], so the request carries the names as a
                // requested extension.
                if (parameters.SubjectAltNames.Count > 0)
                {
                    await WriteSubjectAltNamesAsync(parameters.SubjectAltNames, config).ConfigureAwait(false);
                }
                // The subject is written last because it opens the [ distinguished_name ] section
                // that [ req ] points at; anything written after it would belong to that section.
                await WriteSubjectAsync(parameters, config).ConfigureAwait(false);
            }, tempPath => _process.CallAsync(args, confPath: tempPath));
        }

        /// <summary>
        /// Builds a leaf certificate signed by a temporary CA, not a truly self-signed one. A root
        /// with CA:TRUE and pathlen:0 is made first; then a leaf key and request are made and
        /// signed by that root, and the root certificate is appended to the leaf file. On success
        /// certPath holds the leaf followed by its root, and keyPath holds only the leaf's
        /// unencrypted key.
        /// </summary>
        public async Task GenerateSelfSignedCertificate(string certPath, string keyPath, CertificateParameters parameters)
        {
            string serial;
            using (var rng = new RNGCryptoServiceProvider())
            {
                var data = new byte[16];
                // x509v3 requires that the high bit is 0, so we force the top byte (8 bits) to be 0x01
                data[0] = 0x01; 
                rng.GetBytes(data, 1, 15);
                // BitConverter gives text such as "01-9F-..." and removing the hyphens leaves 32
                // uppercase hex digits. The result is later passed as -set_serial 0x<hex> and
                // stored in the root's subject.
                serial = BitConverter.ToString(data);
                serial = serial.Replace("-", string.Empty);
            }
            
            // ChangeExtension replaces the last extension, e.g. "server.cer" becomes
            // "server.temp-root.cer", so the root files sit beside the outputs.
            string rootCertPath = Path.ChangeExtension(certPath, "temp-root.cer");
            string rootKeyPath = Path.ChangeExtension(keyPath, "temp-root.key");

            // step 1, create a self-signed root certificate and key
            await WithTempConfigFile(async config =>
            {
                await config.WriteLineAsync(string.Join(Environment.NewLine,
                    "[ req ]",
                    "distinguished_name = distinguished_name",
                    "x509_extensions = v3_ext",
                    "prompt = no",
                    "[ v3_ext ]",
                    "subjectKeyIdentifier = hash",
                    "authorityKeyIdentifier = keyid:always,issuer",
                    "basicConstraints = CA:TRUE, pathlen:0")
                ).ConfigureAwait(false);
                // The root's subject is derived from the request: CN gets the "-self-signed"
                // suffix, OU is the fixed root label and serialNumber carries the random serial.
                // These are the values IsSelfSignedCertificate later checks.
                await WriteSubjectAsync(SelfSignedRootParameters(parameters, serial), config).ConfigureAwait(false);
            }, tempPath =>
            {
                // -x509 makes req output a certificate directly, valid for DaysValid days, with
                // the v3_ext section that x509_extensions names.
                var rootCertArgs = $"req -x509 -newkey rsa:{parameters.Bits:D} {FormatDigestArgument(parameters.Hash)} -nodes -out \"{rootCertPath}\" -keyout \"{rootKeyPath}\" -days {parameters.DaysValid:D} {LegacyProviderOptions}";
                return _process.CallAsync(rootCertArgs, confPath: tempPath);
            }).ConfigureAwait(false);

            // automatically delete the temp root cert and key when we leave this block
            using (var cleaner = new DisposableFileCleaner())
            {
                // step 2, create a normal certificate signed by the temp root certificate
                cleaner.Watch(rootCertPath);
                // Watching starts only after step 1 succeeded; if step 1 throws, this using block
                // is never entered.
                cleaner.Watch(rootKeyPath);
                await WithTempConfigFile(async config =>
                {
                    var hasAltNames = parameters.SubjectAltNames.Count > 0;
                    await config.WriteLineAsync(string.Join(Environment.NewLine,
                        "[ req ]",
                        "distinguished_name = distinguished_name",
                        "req_extensions = v3_ext",
                        "prompt = no",
                        "[ v3_ext ]",
                        "subjectKeyIdentifier = hash",
                        "basicConstraints = CA:FALSE",
                        "keyUsage = digitalSignature, keyEncipherment, keyAgreement",
                        "extendedKeyUsage = serverAuth",
                        hasAltNames ? "subjectAltName = @alt_names" : string.Empty,
                        "[ signed_ext ]",
                        "subjectKeyIdentifier = hash",
                        "authorityKeyIdentifier = keyid:always, issuer",
                        "basicConstraints = CA:FALSE",
                        "keyUsage = digitalSignature, keyEncipherment, keyAgreement",
                        "extendedKeyUsage = serverAuth")
                    ).ConfigureAwait(false);
                    // The subjectAltName line written by WriteSubjectAltNamesAsync falls into [
                    // signed_ext ], the last section opened, so the signing step below also puts
                    // the names into the final certificate.
                    if (hasAltNames)
                    {
                        await WriteSubjectAltNamesAsync(parameters.SubjectAltNames, config).ConfigureAwait(false);
                    }
                    await WriteSubjectAsync(parameters, config).ConfigureAwait(false);
                }, async tempPath =>
                {
                    // Without -x509, req writes a signing request into certPath rather than a
                    // certificate, and writes the new key to keyPath.
                    var certSignReqArgs = $"req -newkey rsa:{parameters.Bits:D} {FormatDigestArgument(parameters.Hash)} -nodes -out \"{certPath}\" -keyout \"{keyPath}\" -days {parameters.DaysValid:D} {LegacyProviderOptions}";
                    await _process.CallAsync(certSignReqArgs, confPath: tempPath).ConfigureAwait(false);

                    // From here until StopWatching, a failure makes the cleaner remove the partial
                    // request and the new key along with the root files.
                    cleaner.Watch(certPath);
                    cleaner.Watch(keyPath);

                    // Reads the request from certPath and overwrites that same path with the
                    // certificate signed by the temp root. Extensions come from [ signed_ext ] in
                    // the same temp config, passed as -extfile, and the random serial is set.
                    var signingArgs = $@"x509 -req -in ""{certPath}"" -out ""{certPath}"" -CA ""{rootCertPath}"" -CAkey ""{rootKeyPath}"" -set_serial 0x{serial} -extensions signed_ext -extfile ""{tempPath}"" -days {parameters.DaysValid:D} {LegacyProviderOptions}";
                    await _process.CallAsync(signingArgs, confPath: tempPath).ConfigureAwait(false);

                    // Appending the root after the leaf gives a file with the leaf first and its
                    // issuer second. The root file is read here, before the cleaner deletes it at
                    // the end of the using block.
                    using (var certFile = new FileStream(certPath, FileMode.Append, FileAccess.Write, FileShare.None, 4096, true))
                    using (var rootCertFile = new FileStream(rootCertPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
                    {
                        await rootCertFile.CopyToAsync(certFile).ConfigureAwait(false);
                    }
                    // Outputs are released from the cleaner only after every step succeeded, so
                    // they survive its disposal while the root files are still removed.
                    cleaner.StopWatching(certPath);
                    cleaner.StopWatching(keyPath);
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Tells whether issuerParameters describe the temp root that GenerateSelfSignedCertificate
        /// would make for parameters with this serial. CN must equal the leaf CN plus
        /// "-self-signed", OU must equal the fixed root label, and the serials must match.
        /// </summary>
        public bool IsSelfSignedCertificate(CertificateParameters parameters, CertificateParameters issuerParameters, string serial)
        {
            var selfSignedParams = SelfSignedRootParameters(parameters, serial);

            if (issuerParameters.CommonName == selfSignedParams.CommonName && 
                issuerParameters.OrganizationalUnit == selfSignedParams.OrganizationalUnit)
            {
                // Serials are compared without regard to case through ToUpper, e.g. "01ab" matches
                // "01AB"; a null issuer serial matches only a null serial argument.
                return issuerParameters.SerialNumber?.ToUpper() == selfSignedParams.SerialNumber?.ToUpper();
            }

            return false;
        }

        /// <summary>
        /// Converts DER bytes, staged in a temp file, to a PEM file at exportPath.
        /// </summary>
        public Task ExportCertificateAsync(byte[] certData, string exportPath)
        {
            return WithTempCertificateFile(certData, certFile =>
            {
                var openSslCommand = $@"x509 -in ""{certFile}"" -inform DER -out ""{exportPath}"" -provider-path ./providers -provider legacy -provider default";
                return _process.CallAsync(openSslCommand);
            });
        }

        /// <summary>
        /// Same conversion, but without -out OpenSSL writes the PEM to stdout, which is captured
        /// and returned as bytes.
        /// </summary>
        public Task<byte[]> ExportCertificateAsync(byte[] certData)
        {
            return WithTempCertificateFile(certData, certFile =>
            {
                var openSslCommand = $@"x509 -in ""{certFile}"" -inform DER -provider-path ./providers -provider legacy -provider default";
                return _process.CallAsync(openSslCommand, useStdout: true);
            });
        }

        /// <summary>
        /// Bundles the key and the certificate into a PKCS#12 file protected by password; the
        /// password reaches OpenSSL through stdin rather than the command line.
        /// </summary>
        public Task ExportCertificateAsync(string certPath, string keyPath, string exportPath, string password)
        {
            var openSslCommand = $@"pkcs12 -export -out ""{exportPath}"" -inkey ""{keyPath}"" -in ""{certPath}"" -password stdin {LegacyProviderOptions}";
            return _process.CallAsync(openSslCommand, stdin: password); // un-secured string needed in call
        }

        public Task ConvertCertificateAsync(string certPath, string certDestination)
        {
            // A null keyPath skips both the key step and the key cleanup in the full overload.
            return ConvertCertificateAsync(certPath, null, null, certDestination, null);
        }

        /// <summary>
        /// Converts a certificate, and optionally its RSA key, to PEM. The key is converted first,
        /// with the password plus a newline on stdin, and if that throws the certificate is not
        /// touched. The certificate is tried as PEM first, then as DER.
        /// </summary>
        public async Task ConvertCertificateAsync(string certPath, string keyPath, string password, string certDestination, string keyDestination)
        {
            if (keyPath != null)
            {
                // Stop here if this fails-- we can't use the cert without the associated key
                await _process.CallAsync($@"rsa -in ""{keyPath}"" -passin stdin -out ""{keyDestination}"" -provider-path ./providers -provider legacy -provider default", stdin: $"{password}\n").ConfigureAwait(false); // un-secured string needed in call
            }
            try
            {
                try
                {
                    await _process.CallAsync($@"x509 -in ""{certPath}"" -out ""{certDestination}"" -provider-path ./providers -provider legacy -provider default").ConfigureAwait(false);
                }
                catch (CryptographicException)
                {
                    // x509 can fail if the certificate is in DER format. Try that, as x509 will not auto-detect. 
                    bool success;
                    try
                    {
                        await _process.CallAsync($@"x509 -inform DER -in ""{certPath}"" -out ""{certDestination}"" -provider-path ./providers -provider legacy -provider default").ConfigureAwait(false);
                        success = true;
                    }
                    catch (CryptographicException)
                    {
                        success = false;
                    }
                    if (!success)
                    {
                        // This rethrows the first CryptographicException, from the PEM attempt,
                        // not the one from the DER attempt.
                        throw;
                    }
                }
            }
            catch (Exception) when (keyPath != null)
            {
                // If we failed to import the certificate but succeeded at importing the key, delete
                // the key to avoid leaving artifacts behind
                try
                {
                    // Any failure in the certificate conversion removes the key file already
                    // written. Delete errors are swallowed so that the original exception is the
                    // one that propagates.
                    File.Delete(keyDestination);
                }
                catch
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Splits a PKCS#12 file into an unencrypted key file (-nocerts -nodes) and a file holding
        /// only the client certificate (-clcerts -nokeys). Both calls read the password from stdin.
        /// </summary>
        public async Task ImportCertificateAsync(string certPath, string password, string certDestination, string keyDestination)
        {
            var extractKeyArgs = $@"pkcs12 -in ""{certPath}"" -out ""{keyDestination}"" -nocerts -nodes -passin stdin -provider-path ./providers -provider legacy -provider default";
            var extractCertArgs = $@"pkcs12 -in ""{certPath}"" -out ""{certDestination}"" -clcerts -nokeys -nodes -passin stdin -provider-path ./providers -provider legacy -provider default";

            // The trailing newline ends the stdin line that OpenSSL reads as the password.
            var passwordWithNewLine = $"{password}\n";

            // NOTE:
            //  We have to extract the cert ourselves instead of having it dumped into the certificate collection automatically
            //  because if we already have a key, the pem will only have the key and cert. We need the chain as well.
            await _process.CallAsync(extractKeyArgs, stdin: passwordWithNewLine).ConfigureAwait(false);

            // this step may fail after extracting the key successfully in the previous step.
            // catch and rethrow exceptions this way to cleanup file system artifacts.
            try
            {
                await _process.CallAsync(extractCertArgs, stdin: passwordWithNewLine).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // If we failed to import the certificate but succeeded at importing the key, delete
                // the key to avoid leaving artifacts behind
                try
                {
                    File.Delete(keyDestination);
                }
                catch
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the certificate's public modulus equals the RSA key's modulus. A
        /// failed process call does not become false: CallAsync throws CryptographicException, and
        /// that propagates.
        /// </summary>
        public async Task<bool> VerifyCertificateKeyAsync(string certPath, string keyPath)
        {
            var certArgs = $"x509 -in \"{certPath}\" -noout -modulus -provider-path ./providers -provider legacy -provider default";
            var keyArgs = $"rsa -in \"{keyPath}\" -noout -modulus -passin \"pass:\" -provider-path ./providers -provider legacy -provider default";

            var encoder = System.Text.Encoding.ASCII;

            // Output is decoded as ASCII; the expected line is "Modulus=" followed by uppercase
            // hex.
            var certStdout = encoder.GetString(await _process.CallAsync(certArgs, useStdout: true).ConfigureAwait(false));
            var keyStdout = encoder.GetString(await _process.CallAsync(keyArgs, useStdout: true).ConfigureAwait(false));

            var regex = new System.Text.RegularExpressions.Regex("^Modulus=([A-F0-9]+)$",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

            // When the output's line breaks equal Environment.NewLine, removing them joins it into
            // one line, so the anchored pattern matches only if that line is exactly "Modulus="
            // plus hex.
            var certMatch = regex.Match(certStdout.Replace(Environment.NewLine, string.Empty));
            var keyMatch = regex.Match(keyStdout.Replace(Environment.NewLine, string.Empty));
            // Both matches must succeed, so two failed matches return false instead of comparing
            // empty groups.
            return certMatch.Success && keyMatch.Success && certMatch.Groups[1].Value == keyMatch.Groups[1].Value;
        }
        
        /// <summary>
        /// Only CN, OU and serialNumber are set, e.g. CN "device" becomes "device-self-signed"; the
        /// other subject fields stay null, and WriteSubjectAsync leaves them out.
        /// </summary>
        private static CertificateParameters SelfSignedRootParameters(CertificateParameters parameters, string serial)
        {
            return new CertificateParameters
            {
                CommonName = parameters.CommonName + SelfSignedSuffix,
                OrganizationalUnit = SelfSignedOrganizationalUnit,
                SerialNumber = serial
            };
        }

        // on failure, should be safe to not delete the file in case the user accidentally overwrote another file
        private static async Task WithTempConfigFile(Func<TextWriter, Task> configure, Func<string, Task> action)
        {
            // GetRandomFileName gives a fresh name in the temp folder. FileMode.CreateNew throws
            // if that name already exists, and created then stays false, so the finally block
            // leaves that other file alone.
            var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            bool created = false;
            try
            {
                using (var configFile = new FileStream(tempPath, FileMode.CreateNew, FileAccess.Write, FileShare.Read, 4096, true))
                {
                    created = true;
                    using (var writer = new StreamWriter(configFile))
                    {
                        await configure(writer).ConfigureAwait(false);
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                // The config is fully written and its file closed before action runs, so OpenSSL
                // reads the whole config; action receives only the path.
                await action(tempPath).ConfigureAwait(false);
            }
            finally
            {
                // Deletion runs whether configure or action threw, provided this call created the
                // file.
                if (created)
                {
                    // delete the temp file
                    try { File.Delete(tempPath); }
                    // Suppress exceptions - nothing we can do if these happen
                    catch { }
                }
            }
        }
        
        // If the lastByte in the stream does not add a ending newline character, then add one.
        // This is to ensure that the config file that's generated can parse correctly. 
        private static Task WriteNewLineIfNeeded(Stream stream, byte lastByte)
        {
            // Compares with '\n' only: content ending in "\r\n" or "\n" gets nothing added, while
            // content ending in '\r' alone still gets a full Environment.NewLine.
            if (lastByte != Convert.ToByte('\n'))
            {
                var newLine = System.Text.Encoding.ASCII.GetBytes(Environment.NewLine);
                return stream.WriteAsync(newLine, 0, newLine.Length);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the [ distinguished_name ] section with one key per non-empty field, in the order
        /// CN, O, OU, L, ST, C, serialNumber. Null or empty fields are left out, e.g. only
        /// CommonName "host" yields the header plus "CN = host".
        /// </summary>
        private static Task WriteSubjectAsync(CertificateParameters parameters, TextWriter config)
        {
            var buffer = new System.Text.StringBuilder();

            // write out the subject for the request
            buffer.AppendLine("[ distinguished_name ]");
            if (!string.IsNullOrEmpty(parameters.CommonName))
            {
                buffer.Append("CN = ");
                buffer.AppendLine(parameters.CommonName);
            }

            if (!string.IsNullOrEmpty(parameters.Organization))
            {
                buffer.Append("O = ");
                buffer.AppendLine(parameters.Organization);
            }

            if (!string.IsNullOrEmpty(parameters.OrganizationalUnit))
            {
                buffer.Append("OU = ");
                buffer.AppendLine(parameters.OrganizationalUnit);
            }

            if (!string.IsNullOrEmpty(parameters.Locality))
            {
                buffer.Append("L = ");
                buffer.AppendLine(parameters.Locality);
            }
            if (!string.IsNullOrEmpty(parameters.State))
            {
                buffer.Append("ST = ");
                buffer.AppendLine(parameters.State);
            }
            if (!string.IsNullOrEmpty(parameters.Country))
            {
                buffer.Append("C = ");
                buffer.AppendLine(parameters.Country);
            }
            if (!string.IsNullOrEmpty(parameters.SerialNumber))
            {
                buffer.Append("serialNumber = ");
                buffer.AppendLine(parameters.SerialNumber);
            }
            return config.WriteLineAsync(buffer.ToString());
        }

        /// <summary>
        /// Writes the subjectAltName reference followed by the [ alt_names ] section, with DNS and
        /// IP entries numbered by separate counters that start at 1. The reference line has no
        /// section header of its own, so it belongs to whatever section the caller wrote just
        /// before.
        /// </summary>
        private static Task WriteSubjectAltNamesAsync(IEnumerable<SubjectAltName> names, TextWriter config)
        {
            var buffer = new System.Text.StringBuilder();

            // The configuration file that we are generating will have a format similar to the following:
            /*
            subjectAltName = @alt_names
            [ alt_names ]
            DNS.1 = *.me.com
            IP.1 = 1.1.1.1
            IP.2 = 1.1.1.2
            IP.3 = 127.0.0.1
            IP.4 = FE80::2D4:90FF:FEE1:2801
            DNS.2 = *.com
            */

            // We need to group all of the fully formatted ip addresses (e.g. type colon separated groups of hex) into the same section
            // as the rest of the ip adddresses.
            buffer.AppendLine("subjectAltName = @alt_names");
            buffer.AppendLine("[ alt_names ]");
            var dnsCount = 0;
            var ipCount = 0;
            foreach (var name in names)
            {
                switch (name.Type)
                {
                    case SubjectAltName.NameType.DnsName:
                        dnsCount++;
                        buffer.Append("DNS.");
                        buffer.Append(dnsCount);
                        buffer.Append(" = ");
                        buffer.AppendLine(name.Value);
                        break;

                    case SubjectAltName.NameType.IpAddress:
                        ipCount++;
                        buffer.Append("IP.");
                        buffer.Append(ipCount);
                        buffer.Append(" = ");
                        buffer.AppendLine(name.Value);
                        // An address without a colon is listed again as a DNS name. E.g. a DNS
                        // name, then an IPv4 address, then an IPv6 address produce DNS.1, IP.1,
                        // DNS.2 (the IPv4 value again), IP.2.
                        if (!IsIPv6Address(name.Value))
                        {
                            dnsCount++;
                            buffer.Append("DNS.");
                            buffer.Append(dnsCount);
                            buffer.Append(" = ");
                            buffer.AppendLine(name.Value);
                        }
                        break;

                    default:
                        // An unknown NameType throws before anything reaches config, because the
                        // buffer is written only at the end.
                        throw new ArgumentOutOfRangeException(nameof(names), string.Format(Resources.InternalErrorException_Message, "a subjectAltName had an unknown Type"));
                }
            }

            return config.WriteLineAsync(buffer.ToString());
        }

        /// <summary>
        /// Treats any value containing a colon as IPv6; IPv4 dotted addresses never contain one.
        /// </summary>
        private static bool IsIPv6Address(string address)
        {
            return address.Contains(":");
        }

        /// <summary>
        /// Stages DER bytes in a random temp file for commands that need a file path, returns the
        /// command's result bytes and deletes the file afterwards.
        /// </summary>
        private async Task<byte[]> WithTempCertificateFile(byte[] certData, Func<string, Task<byte[]>> openSslCommand)
        {
            var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            bool exists = false;
            try
            {
                File.WriteAllBytes(tempPath, certData);
                // Set only after the write succeeds, so a failed write skips the delete.
                exists = true;
                return await openSslCommand(tempPath);
            }
            finally
            {
                if (exists)
                {
                    try
                    {
                        File.Delete(tempPath);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
