/*
 * Manages the server's TLS certificate as staged edits that take effect only in CommitAsync. The
 * install, request-completion and reinstall paths write new certificate and key files under GUID
 * names in the certificate and key directories, point the TLS settings at them, and record them as
 * the temporary certificate. Deletions, root export, pending-request cleanup and trust changes are
 * held as flags, a path set and a dictionary. Load clears all of that state and rereads the
 * configured certificate, and CommitAsync applies the edits in a fixed order, changing the system
 * root store last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal class ServerCertificateManager : ICertificateManager
    {
        /// <summary>
        /// Fixed base name for the signing request, so its files are always request.csr in the
        /// certificate directory and request.key in the key directory.
        /// </summary>
        private const string PendingCsrName = "request";

        /// <summary>
        /// Certificate created by an install or request completion since the last Load; CommitAsync
        /// treats a null Path as meaning no new certificate was created.
        /// </summary>
        private Certificate _tempCert = Certificate.NullCertificate;
        /// <summary>
        /// Key file paired with _tempCert, or null when there is none.
        /// </summary>
        private string _tempKey = null;
        private bool _deletePendingCsrOnCommit = false;
        private bool _exportRootOnCommit = false;
        private bool _reinstallCertOnCommit = false;
        /// <summary>
        /// Root bytes from an imported certificate whose read-back copy has no root; CommitAsync
        /// uses them only as a fallback export source. Any other install, a reinstall or an
        /// uninstall clears them.
        /// </summary>
        private byte[] _cachedRootData = null;

        /// <summary>
        /// Paths passed to the cleaner's Watch at commit; because this is a set, a path queued
        /// twice is handled once.
        /// </summary>
        private readonly HashSet<string> _deleteOnCommit;
        /// <summary>
        /// Pending trust edits keyed by certificate: true adds its root to the system store at
        /// commit, and false removes it. An opposite request cancels an entry rather than flipping
        /// it.
        /// </summary>
        private readonly Dictionary<Certificate, bool> _certTrustChanges;

        private readonly AppPaths _paths;
        private readonly IFileCleaner _cleaner;
        private readonly ICertificateGenerator _generator;
        private readonly ICertificateReader _reader;
        private readonly ITlsStore _settings;
        private readonly ISystemCertificateStore _store;

        public bool IsReadOnly => false;

        public Certificate InstalledCertificate { get; private set; }

        public ServerCertificateManager(AppPaths paths, ICertificateGenerator generator, ICertificateReader reader,
            ISystemCertificateStore store, ITlsStore settings, IFileCleaner cleaner)
        {
            _paths = paths;
            _store = store;
            _reader = reader;
            _cleaner = cleaner;
            _settings = settings;
            _generator = generator;

            _deleteOnCommit = new HashSet<string>();
            // Stays the null certificate until Load reads the configured one or an install
            // replaces it.
            InstalledCertificate = Certificate.NullCertificate;
            _certTrustChanges = new Dictionary<Certificate, bool>();
        }

        public void DeleteCertificate(string certPath, string keyPath)
        {
            DeleteCertificate(certPath, keyPath, true);
        }

        /// <summary>
        /// If the paths belong to the temporary certificate, its staged state is dropped; with
        /// commitOnly set, they are also taken off the watch and queued for commit. For any other
        /// paths, commitOnly false passes them to Watch at once, and commitOnly true defers that to
        /// CommitAsync.
        /// </summary>
        private void DeleteCertificate(string certPath, string keyPath, bool commitOnly)
        {
            // Matching is by path, so only the certificate created since Load takes this branch.
            if (certPath == _tempCert.Path)
            {
                _tempCert = Certificate.NullCertificate;
                _tempKey = null;
                _deletePendingCsrOnCommit = false;
                if (commitOnly)
                {
                    _cleaner.StopWatching(certPath);
                    _cleaner.StopWatching(keyPath);
                    _deleteOnCommit.Add(certPath);
                    _deleteOnCommit.Add(keyPath);
                }
            }
            else
            {
                if (!commitOnly)
                {
                    _cleaner.Watch(certPath);
                    _cleaner.Watch(keyPath);
                }
                else
                {
                    _deleteOnCommit.Add(certPath);
                    _deleteOnCommit.Add(keyPath);
                }
            }
        }

        public async Task<Certificate> InstallNewSelfSignedCertificateAsync(CertificateParameters parameters)
        {
            // A new GUID-named pair, so the new files are separate from the committed
            // certificate's files.
            var certPair = NewCertificatePath();
            await _generator.GenerateSelfSignedCertificate(certPair.Item1, certPair.Item2, parameters)
                .ConfigureAwait(false);

            // New files go to Watch at once; only CommitAsync calls StopWatching on them.
            _cleaner.Watch(certPair.Item1);
            _cleaner.Watch(certPair.Item2);

            // A fresh self-signed certificate replaces any completed request, any pending
            // reinstall and any root cached from an import.
            _deletePendingCsrOnCommit = false;
            _reinstallCertOnCommit = false;
            _cachedRootData = null;

            InstalledCertificate = _tempCert = _reader.ReadCertificate(certPair.Item1);
            _settings.CertificatePath = certPair.Item1;
            _settings.CertificateKeyPath = _tempKey = certPair.Item2;

            return InstalledCertificate;
        }

        public async Task<Certificate> InstallExistingCertificateAsync(Certificate certificate, string key,
            SecureString password)
        {
            var certPair = NewCertificatePath();

            // A container that carries its own private key is imported with the certificate's own
            // password. A certificate without one is converted together with the separate key file
            // and the password argument.
            if (certificate.HasPrivateKey)
            {
                var unsecuredPassword = PasswordHelpers.ConvertToUnsecuredString(certificate.Password);
                await _generator.ImportCertificateAsync(certificate.Path, unsecuredPassword,
                    certPair.Item1, certPair.Item2).ConfigureAwait(false);
            }
            else
            {
                var unsecuredPassword = PasswordHelpers.ConvertToUnsecuredString(password);
                await _generator.ConvertCertificateAsync(certificate.Path, key, unsecuredPassword,
                    certPair.Item1, certPair.Item2).ConfigureAwait(false);
            }

            _cleaner.Watch(certPair.Item1);
            _cleaner.Watch(certPair.Item2);

            //The newly installed certificate may not match the key provided by the user
            if (!await _generator.VerifyCertificateKeyAsync(certPair.Item1, certPair.Item2))
            {
                // Thrown after the files were passed to Watch but before any state changed, so the
                // settings and temporary certificate still describe the previous install. When
                // there is no separate key, the certificate path is reported in its place.
                throw new CertificateMismatchException(certificate.Path, key ?? certificate.Path);
            }

            // The source chain's intermediates are appended before the file is read back, so the
            // certificate that is read includes them.
            await AppendCertificateChainAsync(certificate, certPair.Item1).ConfigureAwait(false);

            InstalledCertificate = _tempCert = _reader.ReadCertificate(certPair.Item1);
            // If the written file yields no root but the source certificate had one, the source
            // root is kept so CommitAsync can still export a root.
            if (InstalledCertificate.Chain?.RootData == null && certificate.Chain?.RootData != null)
            {
                _cachedRootData = certificate.Chain?.RootData;
            }

            _settings.CertificatePath = certPair.Item1;
            _settings.CertificateKeyPath = _tempKey = certPair.Item2;
            _deletePendingCsrOnCommit = false;
            _reinstallCertOnCommit = false;

            return InstalledCertificate;
        }

        public Task ExportCertificateAsync(byte[] certData, string exportPath)
        {
            return _generator.ExportCertificateAsync(certData, exportPath);
        }

        public Task<byte[]> ExportCertificateAsync(byte[] certData)
        {
            return _generator.ExportCertificateAsync(certData);
        }

        public Task ExportCertificateAsync(string certPath, string keyPath, string exportPath, string password)
        {
            return _generator.ExportCertificateAsync(certPath, keyPath, exportPath, password);
        }

        /// <summary>
        /// Always writes to the same two request paths and does not pass them to the cleaner, so
        /// the request remains until DeleteInstalledCertificateRequest runs or a commit follows a
        /// completion.
        /// </summary>
        public async Task<Tuple<string, string>> GenerateNewCertificateSigningRequestAsync(CertificateParameters parameters)
        {
            var csrPair = GetPendingCsrPaths();

            await _generator.GenerateCertificateSigningRequestAsync(csrPair.Item1, csrPair.Item2, parameters)
                .ConfigureAwait(false);

            return csrPair;
        }

        public Certificate ReadCertificate(string path, SecureString password)
        {
            return _reader.ReadCertificate(path, password);
        }

        public Certificate ReadInstalledCertificateRequest()
        {
            string path = GetPendingCsrPaths().Item1;

            // When no request file exists, the null certificate is returned instead of being read.
            return File.Exists(path) ? _reader.ReadCertificateRequest(path) : Certificate.NullCertificate;
        }

        /// <summary>
        /// Only sets a flag; the file is rewritten in CommitAsync. Clearing the cached root means
        /// commit exports only a root found in the installed chain.
        /// </summary>
        public void ReinstallCertificateOnCommit()
        {
            if (InstalledCertificate.Path == null)
            {
                throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message,
                "Cannot reinstall a certificate because no certificate is installed"));
            }

            _reinstallCertOnCommit = true;
            _cachedRootData = null;
        }

        /// <summary>
        /// Deletes at once rather than at commit. File.Delete does not throw for a missing file,
        /// and the flag is cleared because nothing is left for commit to release.
        /// </summary>
        public void DeleteInstalledCertificateRequest()
        {
            var pair = GetPendingCsrPaths();
            File.Delete(pair.Item1);
            File.Delete(pair.Item2);
            _deletePendingCsrOnCommit = false;
        }

        /// <summary>
        /// Pairs a signed certificate with the pending request's key. The certificate is converted
        /// into a new GUID-named file, checked against request.key, given its chain, and
        /// request.key is copied to the new key path. The request files stay in place until a
        /// commit, which passes them to Watch because _deletePendingCsrOnCommit is set.
        /// </summary>
        public async Task<Certificate> CompleteInstalledCertificateRequestAsync(Certificate certificate)
        {
            var csrPair = GetPendingCsrPaths();
            var certPair = NewCertificatePath();

            await _generator.ConvertCertificateAsync(certificate.Path, certPair.Item1);

            // Only the converted certificate is watched at this point, so a mismatch leaves
            // request.key untouched and no key copy is made.
            _cleaner.Watch(certPair.Item1);

            //Verify the provided key and csr match
            if (!await _generator.VerifyCertificateKeyAsync(certPair.Item1, csrPair.Item2))
            {
                throw new CertificateMismatchException(certificate.Path, csrPair.Item2);
            }

            await AppendCertificateChainAsync(certificate, certPair.Item1).ConfigureAwait(false);

            File.Copy(csrPair.Item2, certPair.Item2);

            _cleaner.Watch(certPair.Item2);

            InstalledCertificate = _tempCert = _reader.ReadCertificate(certPair.Item1);
            _settings.CertificatePath = certPair.Item1;
            _settings.CertificateKeyPath = _tempKey = certPair.Item2;
            _deletePendingCsrOnCommit = true;
            _reinstallCertOnCommit = false;

            return InstalledCertificate;
        }

        /// <summary>
        /// Switches back to a certificate already in the store. The currently configured files go
        /// through DeleteCertificate with commitOnly false: if they are the temporary certificate,
        /// only the staged state is dropped; otherwise they are passed to Watch at once.
        /// </summary>
        public void RevertToCertificateInStore(Certificate certificate, string keyPath)
        {
            DeleteCertificate(_settings.CertificatePath, _settings.CertificateKeyPath, false);

            InstalledCertificate = certificate;
            _settings.CertificatePath = certificate.Path;
            _settings.CertificateKeyPath = keyPath;
        }

        public void UninstallCertificate()
        {
            // With no installed chain and no cached root, this flag makes CommitAsync pass the
            // exported root file to Watch instead of writing it.
            _exportRootOnCommit = true;
            _reinstallCertOnCommit = false;
            _cachedRootData = null;

            _settings.CertificatePath = string.Empty;
            _settings.CertificateKeyPath = string.Empty;
            InstalledCertificate = Certificate.NullCertificate;            
        }

        /// <summary>
        /// Drops any pending edit for the certificate, so commit leaves the store unchanged for it.
        /// </summary>
        public void RevertCertificateTrust(Certificate cert)
        {
            _certTrustChanges.Remove(cert);
        }

        public void TrustCertificate(Certificate cert)
        {
            if (cert.Chain == null)
            {
                throw new ArgumentException(string.Format(Resources.InternalErrorException_Message,
                    "Trusting a certificate requires the chain"), nameof(cert));
            }

            // Example: trusting after a pending untrust (false) removes the entry, so the two
            // requests cancel; trusting again while true is pending changes nothing; with no
            // entry, true is added.
            if (_certTrustChanges.TryGetValue(cert, out bool pendingState))
            {
                if (!pendingState)
                {
                    _certTrustChanges.Remove(cert);
                }
            }
            else
            {
                _certTrustChanges.Add(cert, true);
            }
        }

        public void UntrustCertificate(Certificate cert)
        {
            if (cert.Chain == null)
            {
                throw new ArgumentException(string.Format(Resources.InternalErrorException_Message,
                    "Trusting a certificate requires the chain"), nameof(cert));
            }

            // This mirrors TrustCertificate: untrusting after a pending trust cancels it, and a
            // repeated untrust is ignored.
            if (_certTrustChanges.TryGetValue(cert, out bool pendingState))
            {
                if (pendingState)
                {
                    _certTrustChanges.Remove(cert);
                }
            }
            else
            {
                _certTrustChanges.Add(cert, false);
            }
        }

        /// <summary>
        /// Resets every staged edit before rereading, so unsaved installs, deletions and trust
        /// changes are forgotten; files already passed to Watch stay with the cleaner.
        /// </summary>
        public IEnumerable<ILoadError> Load()
        {
            _tempCert = Certificate.NullCertificate;
            _tempKey = null;
            _certTrustChanges.Clear();
            _deleteOnCommit.Clear();
            _deletePendingCsrOnCommit = false;
            _exportRootOnCommit = false;
            _reinstallCertOnCommit = false;
            _cachedRootData = null;

            string certPath = _settings.CertificatePath;
            InstalledCertificate = !string.IsNullOrEmpty(certPath)
                ? ReadCertificate(certPath, null)
                : Certificate.NullCertificate;

            // Example: an installed root with no exported file, or an exported file with no
            // installed root, is a mismatch. The export flag makes the next commit rewrite the
            // file or pass it to Watch, and a single warning is returned.
            bool hasRoot = InstalledCertificate.Chain?.RootData != null;
            bool isRootCertExported = File.Exists(_paths.RootCertificateStore);

            //Track any mismatch between exported root and installed root
            if (isRootCertExported != hasRoot)
            {
                _exportRootOnCommit = true;
                return new HtParseException[]
                {
                    new HtParseException(new ConfFile(_paths.RootCertificateStore, true), 0,
                        Resources.ExportedRootCertificateMismatchWarning,
                        Resources.ExportedRootCertificateMismatchResolution)
                };
            }

            return Enumerable.Empty<ILoadError>();
        }

        /// <summary>
        /// The order matters: queued deletions go to Watch first, the new certificate comes off the
        /// watch, the root is exported, the completed request is released, a reinstall is done, and
        /// the system store changes come last. Staged fields are not reset here.
        /// </summary>
        public async Task CommitAsync()
        {
            foreach (string path in _deleteOnCommit)
            {
                _cleaner.Watch(path);
            }

            if (_tempCert.Path != null)
            {
                _cleaner.StopWatching(_tempCert.Path);
                _cleaner.StopWatching(_tempKey);
                // A certificate was created since Load, so its files are kept and the exported
                // root must be refreshed.
                _exportRootOnCommit = true; // Any new certificate requires the root to be updated
            }

            if (_exportRootOnCommit)
            {
                if (InstalledCertificate.Chain?.RootData != null || _cachedRootData != null)
                {
                    // The installed chain's root is preferred; the cached import root is used only
                    // when that chain has none.
                    byte[] rootData = InstalledCertificate.Chain?.RootData ?? _cachedRootData;
                    await ExportCertificateAsync(rootData, _paths.RootCertificateStore).ConfigureAwait(false);
                }
                else
                {
                    _cleaner.Watch(_paths.RootCertificateStore);
                }
                _cachedRootData = null;
            }

            if (_deletePendingCsrOnCommit)
            {
                var pair = GetPendingCsrPaths();
                _cleaner.Watch(pair.Item1);
                _cleaner.Watch(pair.Item2);
            }

            // Rewrites the installed file in place. It converts into a temporary GUID file that is
            // watched meanwhile, appends the chain again, and then File.Replace moves that file
            // over the original with no backup. If a step throws, the temporary file stays
            // watched.
            if (_reinstallCertOnCommit)
            {
                var tempCertPath = NewCertificatePath().Item1;
                _cleaner.Watch(tempCertPath);

                await _generator.ConvertCertificateAsync(InstalledCertificate.Path, tempCertPath)
                    .ConfigureAwait(false);

                await AppendCertificateChainAsync(InstalledCertificate, tempCertPath)
                    .ConfigureAwait(false);

                File.Replace(tempCertPath, InstalledCertificate.Path, null);
                _cleaner.StopWatching(tempCertPath);
            }

            try
            {
                //Don't add/remove roots until things are committed to files
                foreach (var kvp in _certTrustChanges)
                {
                    if (kvp.Value)
                    {
                        // Each entry has a Chain, because TrustCertificate and UntrustCertificate
                        // rejected certificates without one.
                        _store.AddRoot(kvp.Key.Chain.RootData);
                    }
                    else
                    {
                        _store.RemoveRoot(kvp.Key.Chain.RootData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every store failure is wrapped here; this code does not undo store edits that
                // were made before the failure.
                throw new CryptographicException(Resources.SystemCertificateStoreUpdateError, ex);
            }
        }

        /// <summary>
        /// Applies only pending untrusts and ignores pending trusts. It changes no certificate
        /// files, and it passes the exported root file to Watch only when the store updates
        /// succeed. Errors are returned as a faulted task rather than thrown.
        /// </summary>
        public Task CommitDefaultsAsync()
        {
            try
            {
                foreach (var kvp in _certTrustChanges)
                {
                    if (!kvp.Value)
                    {
                        _store.RemoveRoot(kvp.Key.Chain.RootData);
                    }
                }
            }
            catch (Exception ex)
            {
                return Task.FromException(new CryptographicException(Resources.SystemCertificateStoreUpdateError, ex));
            }

            _cleaner.Watch(_paths.RootCertificateStore);
            return Task.CompletedTask;
        }

        private async Task AppendCertificateChainAsync(Certificate certificate, string certPath)
        {
            // A null chain makes the null-conditional comparison false, so nothing is appended;
            // otherwise each intermediate is exported to bytes in chain order, and all of them are
            // appended in one call.
            if (certificate.Chain?.Intermediaries.Count > 0)
            {
                var chain = new byte[certificate.Chain.Intermediaries.Count][];
                for (int i = 0; i < certificate.Chain.Intermediaries.Count; ++i)
                {
                    chain[i] = await _generator.ExportCertificateAsync(certificate.Chain.Intermediaries[i])
                        .ConfigureAwait(false);
                }
                await _generator.AppendToCertificateAsync(certPath, chain).ConfigureAwait(false);
            }
        }

        private Tuple<string, string> GetPendingCsrPaths()
        {
            var certPath = Path.Combine(_paths.CertStoreDir, PendingCsrName + ".csr");
            var keyPath = Path.Combine(_paths.KeyStoreDir, PendingCsrName + ".key");

            return Tuple.Create(certPath, keyPath);
        }

        /// <summary>
        /// The shared GUID base name links the two files, which go to separate directories as
        /// ".cer" and ".key".
        /// </summary>
        private Tuple<string, string> NewCertificatePath()
        {
            var certName = Guid.NewGuid().ToString("D");
            var certPath = Path.Combine(_paths.CertStoreDir, certName + ".cer");
            var keyPath = Path.Combine(_paths.KeyStoreDir, certName + ".key");

            return Tuple.Create(certPath, keyPath);
        }
    }
}
