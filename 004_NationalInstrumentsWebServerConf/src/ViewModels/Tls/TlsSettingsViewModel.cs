/*
 * Backs the TLS settings page: it holds the HTTP and HTTPS ports, the TLS mode and the active
 * certificate, writes each change through to the TLS store, and tells the application notifier
 * whether settings or certificates changed. The constructor loads the installed certificate and
 * keeps it as the original. It then derives the mode from the store, picks free ports when the
 * store has none, and computes the recommended host names, the server URI and the summary.
 * Certificate work (self-signed generation, installing a file, CSR generation and completion,
 * export, trust) goes through the certificate manager, and each successful install runs
 * UntrustReplacedCertificate and then LoadCertificate. Host recommendations, the name-mismatch
 * check and the server URI are recomputed together in UpdateServerName after ports, mode,
 * certificate or remote-host settings change. Prompts are sent as messages whose callbacks fill
 * local variables, and the code reads those variables right after sending.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;
using AsyncCommand;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Remote;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// Dispose releases the missing-certificate commit issue, if one is open.
    /// </summary>
    internal sealed class TlsSettingsViewModel : ViewModel, ITlsSettingsViewModel
    {
        // Using numbers similar to Apache
        public const int DefaultHttpPort = 80;
        public const int DefaultHttpsPort = 443;

        // Backup starting ports
        private const int BackupHttpPort = 9090;
        /// <summary>
        /// HTTP fallback candidates are even (9090, 9092, ...) and HTTPS ones are odd (9091, 9093,
        /// ...), because FindAvailablePort steps by two; so the two searches never propose the same
        /// port.
        /// </summary>
        private const int BackupHttpsPort = 9091;
        /// <summary>
        /// Upper bound for FindAvailablePort: once the candidate passes it, the search stops and
        /// returns the backup start port.
        /// </summary>
        private const int MaxSearchPort = 49150;

        /// <summary>
        /// Backing field of Mode; the constructor sets it directly from the store so none of the
        /// Mode setter's side effects run while loading.
        /// </summary>
        private TlsMode _mode;
        private string _summary;
        /// <summary>
        /// The certificate in use; it is replaced through LoadCertificate, which also refreshes
        /// _certNames and the trust flag.
        /// </summary>
        private Certificate _cert;
        /// <summary>
        /// Names read from _cert by ReadCertificateNames; used by the mismatch check and as the
        /// Existing-mode source of recommended hosts.
        /// </summary>
        private IReadOnlyList<SubjectAltName> _certNames;
        private bool _certNameMismatched;
        private string _certNameMismatchMessage;
        private IReadOnlyList<string> _recommendedHostNames;
        /// <summary>
        /// Trust flag copied from the certificate on load; writing it through IsCertTrusted also
        /// trusts or untrusts the certificate in the manager.
        /// </summary>
        private bool _certTrusted;
        private bool _showCsr;
        private bool _showSelfSigned;
        private bool _showInstallExisting;
        private int _selfSignedLength;
        private bool _canIncludeHostInSelfSigned;
        private bool _includeHostInSelfSigned;
        private bool _trustSelfSigned;
        /// <summary>
        /// Backing fields of HttpPort and HttpsPort; their setters also write the value into the
        /// store.
        /// </summary>
        private int _httpPort;
        private int _httpsPort;

        // Some settings will return the current value even though that value is running by the server itself.
        private bool _httpPortConflicted;
        private bool _httpsPortConflicted;

        /// <summary>
        /// Redirect setting saved when HTTPS is turned off and restored when it is turned back on;
        /// it starts false.
        /// </summary>
        private bool _wasAutomaticHttpsRedirectEnabled;

        // Installing new certificate
        private string _installingKey;
        /// <summary>
        /// File chosen for installation; _installingKey above holds a separate key path, which is
        /// cleared when the previously chosen file carried its own private key.
        /// </summary>
        private Certificate _installingCert;

        // CSR generation
        private Certificate _pendingCsr;
        /// <summary>
        /// Signed certificate file chosen to complete the pending request held in _pendingCsr,
        /// which LoadPendingCsr reads from the manager.
        /// </summary>
        private Certificate _signedCsrCert;
        private CertificateParameters _csrParameters;
        /// <summary>
        /// Path of the certificate installed from a completed request; IsInstallingCsrCert compares
        /// it with _cert.Path, and deleting the pending request clears it.
        /// </summary>
        private string _csrCertPath;

        /// <summary>
        /// Open while HTTPS is on without a certificate; closed when a real certificate loads or
        /// HTTPS is disabled, and retargeted rather than recreated by SetMissingCertIssue.
        /// </summary>
        private ICommitIssueHandle _missingCertIssue;
        private readonly ITlsStore _store;
        private readonly ICertificateManager _certManager;
        /// <summary>
        /// Built once in the constructor by DefaultAltNames; its order (other names, then
        /// localhost, then loopback addresses) is relied on by DoResetSelfSignedNames.
        /// </summary>
        private readonly IReadOnlyList<SubjectAltName> _detectedServerNames;
        private readonly INetworkProperties _networkProperties;
        private readonly IServerControlViewModel _control;
        private readonly IApplicationNotifier _notifier;
        // Used to revert changes before commit.
        private readonly Certificate _originalCert;
        private readonly string _originalKey;
        private readonly IRemoteSettingsStore _remoteStore;
        /// <summary>
        /// Port the server used when this object was created: the HTTPS port if HTTPS was enabled,
        /// else the HTTP port, or null if the store had none. While the server runs, a listener on
        /// this port counts as the server itself.
        /// </summary>
        private readonly int? _runningPort;
        private readonly IConfigurationSummaryStore _summaryStore;

        public string ConfigurationCategory => Resources.TlsSettingsCategory;

        public string ConfigurationSummary
        {
            get => _summary;
            private set
            {
                if (_summary == value)
                {
                    return;
                }

                _summary = value;
                OnPropertyChanged(nameof(ConfigurationSummary));
            }
        }

        /// <summary>
        /// Falls back to a placeholder text when the certificate has no name, as with no selection.
        /// </summary>
        public string CertName => _cert.Name ?? Resources.CertificateSubjectPlaceholder;

        public IReadOnlyList<string> RecommendedServerHosts
        {
            get => _recommendedHostNames;
            private set
            {
                // Compared by reference because each recompute builds a new list, so every
                // recompute raises a change.
                if (!ReferenceEquals(_recommendedHostNames, value))
                {
                    _recommendedHostNames = value;
                    OnPropertyChanged(nameof(RecommendedServerHosts));
                }
            }
        }

        public int HttpPort
        {
            get => _httpPort;
            set
            {
                if (_httpPort != value)
                {
                    // The field is set before UpdateServerName and UpdateSummary because
                    // BuildServerUri reads HttpPort; the conflict check uses the new value.
                    _store.HttpPort = _httpPort = value;
                    OnPropertyChanged(nameof(HttpPort));
                    UpdateServerName();
                    UpdateSummary();
                    IsHttpPortConflicted = IsPortConflicted(value);
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        public int HttpsPort
        {
            get => _httpsPort;
            set
            {
                // Compares with the store's nullable value rather than _httpsPort, so in the
                // constructor, where the store port is null, assigning any port runs the full
                // setter.
                if (_store.HttpsPort != value)
                {
                    _store.HttpsPort = _httpsPort = value;
                    OnPropertyChanged(nameof(HttpsPort));
                    UpdateServerName();
                    UpdateSummary();
                    IsHttpsPortConflicted = IsPortConflicted(value);
                    // Redirect is only allowed on port 443; e.g. moving to 8443 turns an enabled
                    // redirect off, and moving back to 443 leaves it off.
                    IsAutomaticHttpsRedirectEnabled = IsAutomaticHttpsRedirectEnabled && IsAutomaticHttpsRedirectAllowed;
                    OnPropertyChanged(nameof(IsAutomaticHttpsRedirectAllowed));
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        public bool IsHttpPortConflicted
        {
            get => _httpPortConflicted;
            private set
            {
                if (_httpPortConflicted != value)
                {
                    _httpPortConflicted = value;
                    OnPropertyChanged(nameof(IsHttpPortConflicted));
                }
            }
        }

        public bool IsHttpsPortConflicted
        {
            get => _httpsPortConflicted;
            private set
            {
                if (_httpsPortConflicted != value)
                {
                    _httpsPortConflicted = value;
                    OnPropertyChanged(nameof(IsHttpsPortConflicted));
                }
            }
        }

        /// <summary>
        /// A certificate counts as selected exactly when it has a path.
        /// </summary>
        public bool HasCertSelected => _cert.Path != null;

        public bool CanTrustCert => _cert.IsSelfSigned;

        public bool IsCertTrusted
        {
            get => _certTrusted;
            set
            {
                if (_certTrusted != value)
                {
                    _certTrusted = value;
                    OnPropertyChanged(nameof(IsCertTrusted));
                    // Trust is applied at once through the manager, and the change is reported
                    // with false as the second argument, unlike the settings setters.
                    if (value)
                    {
                        _certManager.TrustCertificate(_cert);
                    }
                    else
                    {
                        _certManager.UntrustCertificate(_cert);
                    }

                    _notifier.OnModelChanged(StoreTypes.Certificates, false);
                }
            }
        }

        public bool IsCertNameMismatched
        {
            get => _certNameMismatched;
            private set
            {
                if (_certNameMismatched != value)
                {
                    _certNameMismatched = value;
                    OnPropertyChanged(nameof(IsCertNameMismatched));
                }
            }
        }

        public string CertNameMismatchedMessage
        {
            get => _certNameMismatchMessage;
            private set
            {
                if (_certNameMismatchMessage != value)
                {
                    _certNameMismatchMessage = value;
                    OnPropertyChanged(nameof(CertNameMismatchedMessage));
                }
            }
        }

        public bool IsCertSelfSigned => _cert.IsSelfSigned;

        public TlsMode Mode
        {
            get => _mode;
            set
            {
                if (_mode != value)
                {
                    // Remembered so redirect and summary are only touched when HTTPS actually
                    // flips; e.g. SelfSigned to Installed keeps HttpsEnabled true and skips them.
                    var wasHttpsEnabled = _store.HttpsEnabled;
                    switch (value)
                    {
                        case TlsMode.Disabled:
                            _store.HttpsEnabled = false;
                            // With HTTPS off no certificate is needed, so any missing-certificate
                            // issue is closed.
                            _missingCertIssue?.Close();
                            _missingCertIssue = null;
                            break;
                        case TlsMode.SelfSigned:
                        case TlsMode.Installed:
                            _store.HttpsEnabled = true;
                            // Choosing a mode that needs a certificate while none is loaded opens
                            // or retargets the commit issue.
                            if (!HasCertSelected)
                            {
                                SetMissingCertIssue(value);
                            }

                            break;
                        case TlsMode.Existing:
                            // Switching back to the original certificate, revert changes before committing
                            _store.HttpsEnabled = true;
                            // Acts only when an original certificate existed and a different one
                            // is now loaded: the store is rolled back and LoadCertificate makes
                            // the original current again. Trust is reverted after LoadCertificate,
                            // so it applies to the restored certificate.
                            if ((_originalCert?.Path != null) && !_originalCert.Equals(_cert))
                            {
                                _certManager.RevertToCertificateInStore(_originalCert, _originalKey);
                                LoadCertificate(_originalCert);
                                _certManager.RevertCertificateTrust(_cert);
                            }

                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(value), value, null);
                    }

                    _mode = value;
                    OnPropertyChanged(nameof(Mode));
                    UpdateServerName();
                    // Redirect handling, the settings report and the summary only follow a real
                    // change of HttpsEnabled.
                    if (_store.HttpsEnabled != wasHttpsEnabled)
                    {
                        ConfigureAutomaticHttpsRedirectBasedOnTlsMode();
                        _notifier.OnModelChanged(StoreTypes.Settings, true);
                        UpdateSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Called only after HttpsEnabled has changed. Disabling saves the redirect flag and clears
        /// it; enabling restores the saved flag. Because the saved flag starts false, enabling
        /// HTTPS before it was ever disabled here turns redirect off.
        /// </summary>
        private void ConfigureAutomaticHttpsRedirectBasedOnTlsMode()
        {
            if (_store.HttpsEnabled)
            {
                IsAutomaticHttpsRedirectEnabled = _wasAutomaticHttpsRedirectEnabled;
                return;
            }

            _wasAutomaticHttpsRedirectEnabled = IsAutomaticHttpsRedirectEnabled;
            IsAutomaticHttpsRedirectEnabled = false;
        }

        public bool IsStrictTransportSecurityEnabled
        {
            get => _store.IsStrictTransportSecurityEnabled;
            set
            {
                if (_store.IsStrictTransportSecurityEnabled != value)
                {
                    _store.IsStrictTransportSecurityEnabled = value;
                    OnPropertyChanged(nameof(IsStrictTransportSecurityEnabled));
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        public bool IsAutomaticHttpsRedirectEnabled
        {
            get => _store.IsRedirectToHttpsEnabled;
            set
            {
                if (_store.IsRedirectToHttpsEnabled != value)
                {
                    _store.IsRedirectToHttpsEnabled = value;
                    OnPropertyChanged(nameof(IsAutomaticHttpsRedirectEnabled));
                    _notifier.OnModelChanged(StoreTypes.Settings, true);
                }
            }
        }

        /// <summary>
        /// A null store port never equals 443, so redirect is not allowed then.
        /// </summary>
        public bool IsAutomaticHttpsRedirectAllowed => _store.HttpsPort == DefaultHttpsPort;

        /// <summary>
        /// Shows trust for a certificate that is trusted but not self-signed, where the trust
        /// toggle does not apply.
        /// </summary>
        public bool ShowCertAsTrusted => IsCertTrusted && !CanTrustCert;

        public IEnumerable<string> CertErrors => _cert.Errors;

        public IEnumerable<string> CertWarnings => _cert.Warnings;

        public int SelfSignedKeyLength
        {
            get => _selfSignedLength;
            set
            {
                if (_selfSignedLength != value)
                {
                    _selfSignedLength = value;
                    OnPropertyChanged(nameof(SelfSignedKeyLength));
                }
            }
        }

        /// <summary>
        /// Editable names for a new self-signed certificate, seeded with the detected server names.
        /// </summary>
        public GrowableObservableCollection SelfSignedNames { get; }

        public bool CanIncludePreferredHost
        {
            get => _canIncludeHostInSelfSigned;
            private set
            {
                if (_canIncludeHostInSelfSigned != value)
                {
                    _canIncludeHostInSelfSigned = value;
                    OnPropertyChanged(nameof(CanIncludePreferredHost));
                }
            }
        }

        /// <summary>
        /// Read live from the remote store; CustomServerHostChanged raises its change notification.
        /// </summary>
        public string PreferredHostName => _remoteStore.CustomServerHost;

        public bool ShouldIncludePreferredHost
        {
            get => _includeHostInSelfSigned;
            set
            {
                if (_includeHostInSelfSigned != value)
                {
                    _includeHostInSelfSigned = value;
                    OnPropertyChanged(nameof(ShouldIncludePreferredHost));
                }
            }
        }

        public bool ShouldTrustSelfSigned
        {
            get => _trustSelfSigned;
            set
            {
                if (_trustSelfSigned != value)
                {
                    _trustSelfSigned = value;
                    OnPropertyChanged(nameof(ShouldTrustSelfSigned));
                }
            }
        }

        public bool IsShowingSelfSignedNames
        {
            get => _showSelfSigned;
            set
            {
                if (_showSelfSigned != value)
                {
                    _showSelfSigned = value;
                    OnPropertyChanged(nameof(IsShowingSelfSignedNames));
                }
            }
        }

        public string InstallingCertName => _installingCert.Name ?? Resources.CertificateSubjectPlaceholder;

        public string InstallingCertPath
        {
            get => _installingCert.Path ?? string.Empty;
            set
            {
                // Runs only when a different path is chosen, so selecting the same file again
                // neither re-reads it nor prompts.
                if (_installingCert.Path != value)
                {
                    // If InstallingKeyPath = InstallingCertPath, that means that the key is in the certificate file,
                    // so InstallingKeyPath binds to InstallingCertPath. Thus, it hasn't been set explicitly and
                    // should be cleared here.
                    if (IsInstallingKeyInCert)
                    {
                        _installingKey = null;
                    }

                    // Reads the file and prompts for a password until a read has no errors; a
                    // cancelled prompt sets the null certificate.
                    if (!string.IsNullOrEmpty(value))
                    {
                        SecureString password = null;
                        do
                        {
                            _installingCert = _certManager.ReadCertificate(value, password);
                            if (_installingCert.HasErrors)
                            {
                                // The first failed read shows errors only when the file needs no
                                // password; once a password was tried, errors are always shown.
                                // E.g. a protected file read without one asks quietly, and a wrong
                                // password then shows the error.
                                var showErrors = !_installingCert.RequiresPassword || password != null;
                                password = null;

                                TlsSettingsMessages.ShowCertificatePasswordPrompt.Send(
                                    _installingCert,
                                    true,
                                    showErrors,
                                    pass => password = pass);

                                // A null password means the prompt was cancelled, so the selection
                                // falls back to the null certificate.
                                if (password == null)
                                {
                                    _installingCert = Certificate.NullCertificate;
                                }
                            }
                        } while (_installingCert.HasErrors);
                    }
                    else
                    {
                        _installingCert = Certificate.NullCertificate;
                    }

                    // E.g. C:\certs\server.crt without a private key picks C:\certs\server.key if
                    // that file exists; otherwise _installingKey keeps its value.
                    if (!_installingCert.HasPrivateKey && (_installingCert.Path != null))
                    {
                        // If there's a key matching the cert name, assume it's correct.
                        var keyPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_installingCert.Path),
                            System.IO.Path.GetFileNameWithoutExtension(_installingCert.Path) + ".key");
                        if (File.Exists(keyPath))
                        {
                            _installingKey = keyPath;
                        }
                    }

                    // The key path and key-in-cert flag depend on the new certificate too, so they
                    // are raised along with the name and chain flag.
                    OnPropertyChanged(nameof(InstallingCertPath));
                    OnPropertyChanged(nameof(InstallingCertName));
                    OnPropertyChanged(nameof(IsInstallingCertMissingChain));
                    OnPropertyChanged(nameof(IsInstallingKeyInCert));
                    OnPropertyChanged(nameof(InstallingKeyPath));
                }
            }
        }

        public string InstallingKeyPath
        {
            // When the certificate file carries its private key, the key path mirrors the
            // certificate path and _installingKey is ignored.
            get => IsInstallingKeyInCert ? _installingCert.Path : _installingKey;
            set
            {
                if (_installingKey != value)
                {
                    _installingKey = value;
                    OnPropertyChanged(nameof(InstallingKeyPath));
                }
            }
        }

        /// <summary>
        /// Self-signed certificates need no chain, so only other certificates that have a path but
        /// no chain are flagged.
        /// </summary>
        public bool IsInstallingCertMissingChain =>
            ((_installingCert.Path != null) && (_installingCert.Chain == null) && !_installingCert.IsSelfSigned);

        public bool IsInstallingKeyInCert => _installingCert.HasPrivateKey;

        public bool IsShowingInstallExisting
        {
            get => _showInstallExisting;
            set
            {
                if (_showInstallExisting != value)
                {
                    _showInstallExisting = value;
                    OnPropertyChanged(nameof(IsShowingInstallExisting));
                }
            }
        }

        public bool IsShowingCsr
        {
            get => _showCsr;
            set
            {
                if (_showCsr != value)
                {
                    _showCsr = value;
                    OnPropertyChanged(nameof(IsShowingCsr));
                }
            }
        }

        /// <summary>
        /// The CSR fields write straight into _csrParameters, which DoGenerateCsrAsync replaces
        /// with a fresh object after a successful request.
        /// </summary>
        public int CsrKeyLength
        {
            get => _csrParameters.Bits;
            set
            {
                if (_csrParameters.Bits != value)
                {
                    _csrParameters.Bits = value;
                    OnPropertyChanged(nameof(CsrKeyLength));
                }
            }
        }

        public string CsrCommonName
        {
            get => _csrParameters.CommonName;
            set
            {
                if (_csrParameters.CommonName != value)
                {
                    _csrParameters.CommonName = value;
                    OnPropertyChanged(nameof(CsrCommonName));
                }
            }
        }

        public string CsrOrganization
        {
            get => _csrParameters.Organization;
            set
            {
                if (_csrParameters.Organization != value)
                {
                    _csrParameters.Organization = value;
                    OnPropertyChanged(nameof(CsrOrganization));
                }
            }
        }

        public string CsrOrganizationalUnit
        {
            get => _csrParameters.OrganizationalUnit;
            set
            {
                if (_csrParameters.OrganizationalUnit != value)
                {
                    _csrParameters.OrganizationalUnit = value;
                    OnPropertyChanged(nameof(CsrOrganizationalUnit));
                }
            }
        }

        public string CsrLocality
        {
            get => _csrParameters.Locality;
            set
            {
                if (_csrParameters.Locality != value)
                {
                    _csrParameters.Locality = value;
                    OnPropertyChanged(nameof(CsrLocality));
                }
            }
        }

        public string CsrState
        {
            get => _csrParameters.State;
            set
            {
                if (_csrParameters.State != value)
                {
                    _csrParameters.State = value;
                    OnPropertyChanged(nameof(CsrState));
                }
            }
        }

        public string CsrCountry
        {
            get => _csrParameters.Country;
            set
            {
                if (_csrParameters.Country != value)
                {
                    _csrParameters.Country = value;
                    OnPropertyChanged(nameof(CsrCountry));
                }
            }
        }

        public GrowableObservableCollection CsrNames { get; }

        /// <summary>
        /// A request counts as pending exactly when the manager returned one with a path.
        /// </summary>
        public bool IsCsrPending => _pendingCsr.Path != null;

        /// <summary>
        /// True when the current certificate is the one installed from a completed request; an
        /// empty recorded path never matches.
        /// </summary>
        public bool IsInstallingCsrCert => !string.IsNullOrEmpty(_csrCertPath) && _cert.Path == _csrCertPath;

        public string PendingCsrName => _pendingCsr.Name ?? Resources.CertificateSubjectPlaceholder;

        public string InstallingCsrName => _signedCsrCert.Name ?? Resources.CertificateSubjectPlaceholder;

        public bool IsInstallingCsrMissingChain => (_signedCsrCert.Path != null) && (_signedCsrCert.Chain == null);

        public string InstallingCsrPath
        {
            get => _signedCsrCert.Path ?? string.Empty;
            set
            {
                if (_signedCsrCert.Path != value)
                {
                    // The signed certificate is read without a password; on errors the prompt is
                    // only used to show them (its callback ignores the password) and the selection
                    // is cleared.
                    if (!string.IsNullOrEmpty(value))
                    {
                        _signedCsrCert = _certManager.ReadCertificate(value);
                        if (_signedCsrCert.HasErrors)
                        {
                            TlsSettingsMessages.ShowCertificatePasswordPrompt.Send(
                                _signedCsrCert,
                                false,
                                true,
                                pass => {});
                            _signedCsrCert = Certificate.NullCertificate;
                        }
                    }
                    else
                    {
                        _signedCsrCert = Certificate.NullCertificate;
                    }

                    OnPropertyChanged(nameof(InstallingCsrPath));
                    OnPropertyChanged(nameof(InstallingCsrName));
                    OnPropertyChanged(nameof(IsInstallingCsrMissingChain));
                }
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand; the async commands
        /// below are created once in the constructor.
        /// </summary>
        public ICommand DeletePendingCsrCommand => new RelayCommand(DoDeletePendingCsr);

        public ICommand ResetHttpPortCommand => new RelayCommand(DoResetHttpPort);

        public ICommand ResetHttpsPortCommand => new RelayCommand(DoResetHttpsPort);

        public ICommand ResetSelfSignedNamesCommand => new RelayCommand<DetectedNameTypes>(DoResetSelfSignedNames);

        /// <summary>
        /// View commands are enabled only when the certificate has a message to show.
        /// </summary>
        public ICommand ViewPendingCsrCommand => new RelayCommand(
            () => DoViewCertificate(_pendingCsr),
            () => _pendingCsr.ViewMessage != null);

        public ICommand ViewCertificateCommand => new RelayCommand(
            () => DoViewCertificate(_cert),
            () => _cert.ViewMessage != null);

        public ICommand ViewInstallingCertCommand => new RelayCommand(
                () => DoViewCertificate(_installingCert),
                () => _installingCert.ViewMessage != null);

        public ICommand ViewInstallingCsrCommand => new RelayCommand(
                () => DoViewCertificate(_signedCsrCert),
                () => _signedCsrCert.ViewMessage != null);

        public ICommand ViewErrorDetailsCommand => new RelayCommand<AggregateException>(DoViewError);

        public ICommand UninstallCertificateCommand => new RelayCommand(UninstallCertificate, () => HasCertSelected);

        public IAsyncCommand CertificateOperationAsyncCommand { get; }

        public IAsyncCommand GenerateCsrAsyncCommand { get; }

        public IAsyncCommand InstallCsrAsyncCommand { get; }

        public IAsyncCommand InstallExistingAsyncCommand { get; }

        public IAsyncCommand GenerateSelfSignedCertAsyncCommand { get; }

        public TlsSettingsViewModel(
            ITlsStore store,
            IRemoteSettingsStore remoteStore,
            ICertificateManager certManager,
            INetworkProperties networkProperties,
            IServerControlViewModel control,
            IConfigurationSummaryStore summaryStore,
            IApplicationNotifier notifier)
        {
            _store = store;
            _remoteStore = remoteStore;
            _control = control;
            _certManager = certManager;
            _summaryStore = summaryStore;
            _networkProperties = networkProperties;
            _csrParameters = new CertificateParameters();
            _installingCert = Certificate.NullCertificate;
            _signedCsrCert = Certificate.NullCertificate;
            // The detected names must exist before SelfSignedNames is seeded from them.
            _detectedServerNames = DefaultAltNames().AsReadOnly();

            CsrNames = new GrowableObservableCollection();
            _selfSignedLength = CertificateParameters.DefaultBits;
            _includeHostInSelfSigned = true;
            _trustSelfSigned = true;
            SelfSignedNames = new GrowableObservableCollection(_detectedServerNames.Select(n => n.Value));

            CertificateOperationAsyncCommand = new AsyncRelayCommand<CertificateOperation>(DoCertificateOperationAsync,
                CanPerformCertificateOperation);
            GenerateCsrAsyncCommand = new AsyncRelayCommand(DoGenerateCsrAsync,
                () => !string.IsNullOrEmpty(_csrParameters.CommonName));
            InstallCsrAsyncCommand = new AsyncRelayCommand(DoInstallCsrAsync,
                () => (_signedCsrCert.Path != null));
            InstallExistingAsyncCommand = new AsyncRelayCommand<bool>(DoInstallExistingCertificateAsync,
                CanInstallExistingCertificate);
            GenerateSelfSignedCertAsyncCommand = new AsyncRelayCommand<bool>(DoGenerateSelfSignedCert,
                CanGenerateSelfSignedCert);

            // Assigned before the port setters below, which report changes through the notifier.
            _notifier = notifier;
            // The loaded certificate and the store's key path become the baseline for Existing
            // mode and for the removal prompt.
            LoadCertificate(_certManager.InstalledCertificate);
            _originalCert = _cert;
            _originalKey = store.CertificateKeyPath;

            // Only a chain that reports intermediates outside the file triggers this; a
            // certificate with no chain does not.
            if (_cert.Chain?.AreIntermediariesInFile == false)
            {
                // Need to install the intermediate chain before committing.
                _certManager.ReinstallCertificateOnCommit();
                _notifier.OnModelChanged(StoreTypes.Certificates, true);
            }

            // Mode is derived, not stored: HTTPS off gives Disabled, otherwise the certificate's
            // self-signed flag picks SelfSigned or Installed.
            if (!_store.HttpsEnabled)
            {
                _mode = TlsMode.Disabled;
            }
            else if (_cert.IsSelfSigned)
            {
                _mode = TlsMode.SelfSigned;
            }
            else
            {
                _mode = TlsMode.Installed;
            }

            var httpPort = _store.HttpPort;
            var httpsPort = _store.HttpsPort;
            // Taken from the store before any default port is chosen, so it stays null when the
            // active protocol had no stored port.
            _runningPort = _store.HttpsEnabled ? httpsPort : httpPort;

            // A stored port is kept and only checked for conflicts; a missing one is filled
            // through the setter, which writes the store and reports a change, unless the store is
            // read-only.
            if (httpPort != null)
            {
                _httpPort = httpPort.Value;
                IsHttpPortConflicted = IsPortConflicted(_httpPort);
            }
            else if (!_store.IsReadOnly)
            {
                HttpPort = FindAvailablePort(DefaultHttpPort, BackupHttpPort);
            }

            if (httpsPort != null)
            {
                _httpsPort = httpsPort.Value;
                IsHttpsPortConflicted = IsPortConflicted(_httpsPort);
            }
            else if (!_store.IsReadOnly)
            {
                HttpsPort = FindAvailablePort(DefaultHttpsPort, BackupHttpsPort);
            }

            // UpdateServerName must run before UpdateSummary, because BuildServerUri, used by
            // both, indexes the recommended host list that UpdateServerName fills.
            LoadPendingCsr();
            UpdateServerName();
            UpdateSummary();
            // Changes to remote access or to the custom host re-run the host recommendation and
            // mismatch check.
            _remoteStore.AreRemoteConnectionsAllowedChanged += (s, e) => UpdateServerName();
            _remoteStore.CustomServerHostChanged += CustomServerHostChanged;
        }

        public UriBuilder BuildServerUri()
        {
            // The custom host is used only when remote connections are allowed; otherwise the
            // first recommended host, which PreviewRecommendedServerHosts always supplies.
            var host = _remoteStore.AreRemoteConnectionsAllowed
                ? _remoteStore.CustomServerHost
                : null;

            // A host that fails the preferred-host check (refused through its commit issue) is not
            // built into the URI either.
            if (string.IsNullOrEmpty(host) || UriHelpers.ValidatePreferredHostName(host) != null)
            {
                host = _recommendedHostNames[0];
            }

            return Mode == TlsMode.Disabled
                ? new UriBuilder
                {
                    Port = HttpPort,
                    Scheme = "http",
                    Host = host
                }
                : new UriBuilder
                {
                    Port = HttpsPort,
                    Scheme = "https",
                    Host = host
                };
        }

        public void EnableHttps()
        {
            // No effect unless HTTPS is off. With no certificate or a self-signed one it picks
            // SelfSigned, otherwise Installed; going through Mode runs all of that setter's side
            // effects.
            if (_mode == TlsMode.Disabled)
            {
                Mode = !HasCertSelected || _cert.IsSelfSigned ? TlsMode.SelfSigned : TlsMode.Installed;
            }
        }

        /// <summary>
        /// Gives the hosts a mode would recommend without changing state; SelfSigned and Installed
        /// throw when there is nothing yet to preview. Disabled uses the detected names, Existing
        /// the current certificate's names.
        /// </summary>
        public IReadOnlyList<string> PreviewRecommendedServerHosts(TlsMode mode, bool restrictDefaultName)
        {
            IReadOnlyList<SubjectAltName> subjectAltNames;
            switch (mode)
            {
                case TlsMode.Disabled:
                    subjectAltNames = _detectedServerNames;
                    break;
                case TlsMode.SelfSigned:
                    if (SelfSignedNames.ValueCount == 0)
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                Resources.InternalErrorException_Message,
                                "Cannot preview an empty self-signed certificate"));
                    }

                    // Names are trimmed, blank ones dropped and duplicates removed by
                    // AddSubjectAltNames.
                    var names = new List<SubjectAltName>(SelfSignedNames.ValueCount);
                    AddSubjectAltNames(SelfSignedNames.Values(), names);
                    subjectAltNames = names;
                    break;
                case TlsMode.Installed:
                    if (_installingCert.Path == null)
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                Resources.InternalErrorException_Message,
                                "Cannot preview installing a certificate until one is selected"));
                    }

                    subjectAltNames = ReadCertificateNames(_installingCert);
                    break;
                case TlsMode.Existing:
                    subjectAltNames = _certNames;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode));
            }

            return PreviewRecommendedServerHosts(subjectAltNames, restrictDefaultName);
        }

        public async Task<bool> PromptForCertificateRemovalAsync()
        {
            // Returns false when the user cancels and true otherwise; it only asks when an
            // original certificate exists and is being replaced.
            if ((_originalCert != null) &&
                (_originalCert.Path != null) &&
                !_originalCert.Equals(_cert))
            {
                var mode = CertificateReplacementMode.NotSet;
                string exportPath = null;
                string password = null;

                // This certificate will be replaced, so prompt to delete it
                TlsSettingsMessages.ShowCertificateRemovalPrompt.Send(
                    _originalCert,
                    _cert,
                    (m, e, p) =>
                    {
                        mode = m;
                        exportPath = e;
                        password = p;
                    });
                // Export choices fall through to the delete after exporting; if an export throws,
                // the original is not deleted. LeaveInstalled returns before the delete.
                switch (mode)
                {
                    case CertificateReplacementMode.NotSet:
                        return false;
                    case CertificateReplacementMode.ExportPfx:
                        await ExportCertificateAsPfxAsync(
                            _originalCert.Path,
                            _originalKey,
                            exportPath,
                            password);
                        break;
                    case CertificateReplacementMode.ExportPem:
                        ExportCertificateAsPem(
                            _originalCert.Path,
                            _originalKey,
                            exportPath);
                        break;
                    case CertificateReplacementMode.LeaveInstalled:
                        return true;
                    case CertificateReplacementMode.Delete:
                        break;
                    default:
                        return false;
                }

                _certManager.DeleteCertificate(_originalCert.Path, _originalKey);
            }

            return true;
        }

        public void UninstallCertificate()
        {
            // Does nothing without a selected certificate.
            if (HasCertSelected)
            {
                // Trust is removed first, while _cert still refers to the certificate being
                // uninstalled.
                if (CanTrustCert && _certTrusted)
                {
                    _certManager.UntrustCertificate(_cert);
                }

                _certManager.UninstallCertificate();
                LoadCertificate(Certificate.NullCertificate);
                // If HTTPS stays on, a certificate is still required, so the commit issue is
                // opened.
                if (_mode != TlsMode.Disabled)
                {
                    SetMissingCertIssue(_mode);
                }

                _notifier.OnModelChanged(StoreTypes.Certificates | StoreTypes.Settings, true);
            }
        }

        public void Dispose()
        {
            _missingCertIssue?.Dispose();
        }

        // A conflict occurs if a port is listening and the server isn't using it.
        private bool IsPortConflicted(int port)
        {
            // The server's own port is exempt only while the server runs; e.g. with _runningPort
            // 80 and the server stopped, a listener on 80 is a conflict.
            if (_control.IsServerRunning && (port == _runningPort))
            {
                return false;
            }

            return _networkProperties.ActiveTcpListeners.Any(e => e.Port == port);
        }

        /// <summary>
        /// Walks the active listeners and moves the candidate past each one that occupies it (the
        /// running server's port excepted): from the default to the backup start, then up by two.
        /// E.g. HTTP with listeners on 80, 9090 and 9092 goes 80, 9090, 9092, 9094 and returns
        /// 9094. Past MaxSearchPort it returns the backup start.
        /// </summary>
        private int FindAvailablePort(int defaultPort, int backupPortStart)
        {
            var port = defaultPort;
            // The running server's port is skipped only while the server runs; otherwise every
            // listener counts.
            var runningPort = _control.IsServerRunning ? _runningPort : null;
            // Ascending order with a candidate that only grows means a listener below the
            // candidate can never match again, so one pass is enough.
            foreach (var tcp in _networkProperties.ActiveTcpListeners.OrderBy(e => e.Port))
            {
                if (tcp.Port == port && tcp.Port != runningPort)
                {
                    if (tcp.Port > port)
                    {
                        break;
                    }

                    // Search at 'port' + 2, then wrap around
                    if (port == defaultPort)
                    {
                        port = backupPortStart;
                    }
                    else
                    {
                        port += 2;
                    }

                    if (port > MaxSearchPort)
                    {
                        port = backupPortStart;
                        break;
                    }
                }
            }

            return port;
        }

        /// <summary>
        /// Re-runs the port search and assigns through the setter, so the store, summary and
        /// conflict flag all update.
        /// </summary>
        private void DoResetHttpPort()
        {
            HttpPort = FindAvailablePort(DefaultHttpPort, BackupHttpPort);
        }

        private void DoResetHttpsPort()
        {
            HttpsPort = FindAvailablePort(DefaultHttpsPort, BackupHttpsPort);
        }

        /// <summary>
        /// Rebuilds SelfSignedNames from the detected names filtered by type. Once localhost is
        /// taken, every later (loopback) address is added; if localhost is not wanted, the loop
        /// stops there. E.g. Hostnames alone gives the DNS names, no addresses and nothing from
        /// localhost on.
        /// </summary>
        private void DoResetSelfSignedNames(DetectedNameTypes types)
        {
            SelfSignedNames.Clear();
            var includedLoopback = false;
            foreach (var detectedName in _detectedServerNames)
            {
                if (includedLoopback)
                {
                    SelfSignedNames.Add(detectedName.Value);
                    continue;
                }

                switch (detectedName.Type)
                {
                    case SubjectAltName.NameType.DnsName:
                        if (detectedName.Value == "localhost")
                        {
                            if (!types.HasFlag(DetectedNameTypes.Localhost))
                            {
                                return;
                            }

                            includedLoopback = true;
                        }
                        else if (!types.HasFlag(DetectedNameTypes.Hostnames))
                        {
                            continue;
                        }

                        break;
                    default:
                        if (!types.HasFlag(DetectedNameTypes.Addresses))
                        {
                            continue;
                        }

                        break;
                }

                SelfSignedNames.Add(detectedName.Value);
            }
        }

        private static SubjectAltName FindMatchingSubjectName(
            IEnumerable<SubjectAltName> validNames,
            IReadOnlyList<SubjectAltName> searchNames)
        {
            var validNameSet = new HashSet<SubjectAltName>(validNames)
            {
                new SubjectAltName(SubjectAltName.NameType.DnsName, "localhost"),
                new SubjectAltName(SubjectAltName.NameType.IpAddress, "127.0.0.1"),
                new SubjectAltName(SubjectAltName.NameType.IpAddress, "::1")
            };

            // Try to find a dns name first, and fallback to IP.
            var matchingAltName = searchNames
                .FirstOrDefault(n => n.Type == SubjectAltName.NameType.DnsName && validNameSet.Contains(n));
            if (matchingAltName == null)
            {
                matchingAltName = searchNames
                    .FirstOrDefault(n => n.Type == SubjectAltName.NameType.IpAddress && validNameSet.Contains(n));
            }

            return matchingAltName;
        }

        /// <summary>
        /// Copies the certificate to exportPath and the key beside it with a .key extension, e.g.
        /// out\site.pem and out\site.key.
        /// </summary>
        private static void ExportCertificateAsPem(string certPath, string keyPath, string exportPath)
        {
            try
            {
                // The key may overwrite an existing file only when the certificate target already
                // existed; otherwise an existing .key file makes the key copy throw and the copied
                // certificate is removed.
                var overwrite = File.Exists(exportPath);
                File.Copy(certPath, exportPath, true);
                try
                {
                    var newKeyPath = Path.ChangeExtension(exportPath, ".key");
                    File.Copy(keyPath, newKeyPath, overwrite);
                }
                catch (Exception)
                {
                    // Undo that first copy
                    try
                    {
                        // A failure here is swallowed so the key-copy error is the one that
                        // propagates.
                        File.Delete(exportPath);
                    }
                    catch (Exception)
                    {
                    }

                    throw;
                }
            }
            catch (Exception ex)
            {
                // Every failure leaves as a CryptographicException carrying the PEM export
                // message.
                throw new CryptographicException(Resources.PemExportError, ex);
            }
        }

        /// <summary>
        /// Runs the export under a busy session and wraps any failure with the PFX export message.
        /// </summary>
        private async Task ExportCertificateAsPfxAsync(string certPath, string keyPath, string exportPath, string password)
        {
            try
            {
                using (_notifier.BeginBusySession(BusyAction.ExportingCertificate))
                {
                    await _certManager.ExportCertificateAsync(certPath, keyPath, exportPath, password);
                }
            }
            catch (Exception ex)
            {
                throw new CryptographicException(Resources.PfxExportError, ex);
            }
        }

        private void CheckCertificateName()
        {
            if (!HasCertSelected)
            {
                IsCertNameMismatched = false;
                return;
            }

            if (_remoteStore.AreRemoteConnectionsAllowed)
            {
                var customHost = _remoteStore.CustomServerHost;
                if (!string.IsNullOrEmpty(customHost))
                {
                    // The host is parsed like certificate names, so an IP custom host is matched
                    // against IP entries.
                    IsCertNameMismatched = !_certNames.Contains(ParseSubjectAltName(customHost));
                    if (IsCertNameMismatched)
                    {
                        CertNameMismatchedMessage =
                            string.Format(Resources.CertificateNameMismatchWarning_Host, customHost);
                    }

                    return;
                }

                IsCertNameMismatched = FindMatchingSubjectName(_detectedServerNames, _certNames) == null;
            }
            else
            {
                IsCertNameMismatched = FindMatchingSubjectName(Enumerable.Empty<SubjectAltName>(), _certNames) == null;
            }

            if (IsCertNameMismatched)
            {
                CertNameMismatchedMessage = Resources.CertificateNameMismatchWarning;
            }
        }

        /// <summary>
        /// Makes cert current. For a real certificate, the trust flag goes into the field rather
        /// than through IsCertTrusted, which would call the manager, and any missing-certificate
        /// issue is closed. Loading the null certificate leaves the trust flag and the issue as
        /// they were.
        /// </summary>
        private void LoadCertificate(Certificate cert)
        {
            _cert = cert;
            if (!string.IsNullOrEmpty(cert.Path))
            {
                _certTrusted = _cert.IsTrusted;

                // Assume that, if adding a certificate manually, the user is more interested in the SAN.
                IsShowingSelfSignedNames = !_cert.IsSelfSigned;

                _missingCertIssue?.Close();
                _missingCertIssue = null;
            }

            // Names are recomputed on every load, so the Existing preview and mismatch check see
            // the new certificate.
            _certNames = ReadCertificateNames(_cert);

            // Raises each property derived from _cert or _certTrusted.
            OnPropertyChanged(nameof(CanTrustCert));
            OnPropertyChanged(nameof(CertName));
            OnPropertyChanged(nameof(CertErrors));
            OnPropertyChanged(nameof(CertWarnings));
            OnPropertyChanged(nameof(IsCertTrusted));
            OnPropertyChanged(nameof(HasCertSelected));
            OnPropertyChanged(nameof(IsCertSelfSigned));
            OnPropertyChanged(nameof(IsInstallingCsrCert));
            OnPropertyChanged(nameof(ShowCertAsTrusted));
        }

        /// <summary>
        /// Prefers the certificate's subject alternative names; without any, uses its subject name
        /// parsed as IP or DNS, and with no name returns an empty list, which
        /// PreviewRecommendedServerHosts turns into localhost.
        /// </summary>
        private static IReadOnlyList<SubjectAltName> ReadCertificateNames(Certificate cert)
        {
            if (cert.Parameters?.SubjectAltNames?.Count > 0)
            {
                return new ReadOnlyCollection<SubjectAltName>(cert.Parameters.SubjectAltNames);
            }

            return cert.Name == null
                ? Array.Empty<SubjectAltName>()
                : Array.AsReadOnly(new[] { ParseSubjectAltName(cert.Name) });
        }

        private void LoadPendingCsr()
        {
            // Replaces the pending request with whatever the manager reports and clears any signed
            // certificate chosen for the old one.
            _pendingCsr = _certManager.ReadInstalledCertificateRequest();
            OnPendingCsrChanged();
        }

        private void SetMissingCertIssue(TlsMode mode)
        {
            // Caller ensures that a certificate is not selected.
            CommitIssue issue;
            // Self-signed mode also opens the names panel, where a certificate can be generated.
            if (mode == TlsMode.SelfSigned)
            {
                // Might be new certificate or might be an existing one; issue is the same
                issue = CommitIssue.MustGenerateCertificate;
                IsShowingSelfSignedNames = true;
            }
            else
            {
                issue = CommitIssue.MustInstallCertificate;
            }

            // One handle is kept and retargeted, so switching between SelfSigned and Installed
            // never opens a second issue.
            if (_missingCertIssue == null)
            {
                _missingCertIssue = _notifier.CreateCommitIssue(issue, StoreTypes.Settings);
            }
            else
            {
                _missingCertIssue.SetIssue(issue);
            }
        }

        private void DoViewCertificate(Certificate cert)
        {
            // Sent with the TLS settings token, so only receivers registered for that token get
            // the view message.
            Messenger.Default.Send<MessageBase>(cert.ViewMessage, TlsSettingsMessages.Token);
        }

        private bool CanInstallExistingCertificate(bool preserveFields)
        {
            // Installable once a file is chosen and a key is available, either inside the file or
            // as a separate non-empty path.
            return (_installingCert.Path != null) && (_installingCert.HasPrivateKey || !string.IsNullOrEmpty(_installingKey));
        }

        private async Task DoInstallExistingCertificateAsync(bool preserveFields)
        {
            using (_notifier.BeginBusySession(BusyAction.InstallingCertificate))
            {
                var password = _installingCert.Password;
                // A chain may be found on a second read; the re-read replaces the selection only
                // when it succeeds and has a chain.
                if (IsInstallingCertMissingChain)
                {
                    var cert = _certManager.ReadCertificate(_installingCert.Path, password);
                    if (!cert.HasErrors && (cert.Chain != null))
                    {
                        _installingCert = cert;
                        OnPropertyChanged(nameof(InstallingCertName));
                        OnPropertyChanged(nameof(IsInstallingCertMissingChain));
                    }
                }

                Certificate installedCert;
                // Repeats until the install succeeds. The first attempt reuses the certificate
                // file's password for the key; a CryptographicException with a separate key file
                // prompts for the key password, showing the error only if a password was tried.
                while (true)
                {
                    try
                    {
                        installedCert = await _certManager.InstallExistingCertificateAsync(
                            _installingCert,
                            _installingKey,
                            password);
                        break;
                    }
                    catch (CryptographicException ex)
                    {
                        // With the key inside the certificate there is no key file to unlock, so
                        // the error propagates as is.
                        if (_installingKey == null)
                        {
                            throw;
                        }

                        string message = null;
                        if (password != null)
                        {
                            message = ex.InnerException?.Message ?? ex.Message;
                        }

                        password = null;
                        string[] keyErrors = message == null ? null : new[] { message };
                        TlsSettingsMessages.ShowCertificatePasswordPrompt.Send(
                            new Certificate(_installingKey, null, false, false, keyErrors, null, false, null, false, null, null, null),
                            pass => password = pass);
                        // Cancelling the prompt ends the install with the install-error message.
                        if (password == null)
                        {
                            throw new CryptographicException(Resources.CertificateInstallError, ex);
                        }
                    }
                    catch (CertificateMismatchException ex)
                    {
                        // A key that does not belong to the certificate gets its own message.
                        throw new CryptographicException(Resources.CertificateKeyMismatchError, ex);
                    }
                }

                // Must run before LoadCertificate, while _cert is still the certificate being
                // replaced.
                UntrustReplacedCertificate();
                LoadCertificate(installedCert);
                UpdateServerName();
                // Clearing InstallingCertPath resets the selection to the null certificate, and
                // the panel is closed.
                if (!preserveFields)
                {
                    IsShowingInstallExisting = false;
                    InstallingCertPath = string.Empty;
                    InstallingKeyPath = string.Empty;
                }

                _notifier.OnModelChanged(StoreTypes.Certificates | StoreTypes.Settings, true);
            }
        }

        private async Task DoGenerateCsrAsync()
        {
            using (_notifier.BeginBusySession(BusyAction.GeneratingCertificate))
            {
                // Copies the entered names into the parameters, replacing any from an earlier
                // failed attempt, since AddSubjectAltNames clears the target first.
                AddSubjectAltNames(CsrNames.Values(), _csrParameters.SubjectAltNames);
                try
                {
                    await _certManager.GenerateNewCertificateSigningRequestAsync(_csrParameters);
                }
                catch (Exception ex)
                {
                    throw new CryptographicException(Resources.GenerateCsrError, ex);
                }

                IsShowingCsr = false;
                CsrNames.Clear();
                // A fresh parameters object resets the form; the notifications make the bound
                // fields show its defaults.
                _csrParameters = new CertificateParameters();
                OnPropertyChanged(nameof(CsrKeyLength));
                OnPropertyChanged(nameof(CsrCommonName));
                OnPropertyChanged(nameof(CsrOrganization));
                OnPropertyChanged(nameof(CsrOrganizationalUnit));
                OnPropertyChanged(nameof(CsrLocality));
                OnPropertyChanged(nameof(CsrState));
                OnPropertyChanged(nameof(CsrCountry));

                LoadPendingCsr();
            }

            // The new request is opened for viewing after the busy session has ended.
            if (_pendingCsr.ViewMessage != null)
            {
                DoViewCertificate(_pendingCsr);
            }
        }

        private void DoDeletePendingCsr()
        {
            var confirmed = false;
            // confirmed is read right after Send, so the prompt's callback has to run before Send
            // returns; otherwise nothing is deleted.
            TlsSettingsMessages.ShowConfirmDeleteCsrPrompt.Send(result => confirmed = result);
            if (confirmed)
            {
                // Local state is cleared before the stored request is deleted; OnPendingCsrChanged
                // also drops any chosen signed certificate.
                _pendingCsr = Certificate.NullCertificate;
                OnPendingCsrChanged();
                _certManager.DeleteInstalledCertificateRequest();
                _csrCertPath = null;
                InstallCsrAsyncCommand.ResetExecution();
            }
        }

        private bool CanPerformCertificateOperation(CertificateOperation op)
        {
            // Export needs a certificate file, root export needs a chain; any other operation is
            // disabled.
            switch (op)
            {
                case CertificateOperation.Export:
                    return _cert.Path != null;
                case CertificateOperation.ExportRoot:
                    return _cert.Chain != null;
                default:
                    return false;
            }
        }

        private Task DoCertificateOperationAsync(CertificateOperation op)
        {
            switch (op)
            {
                case CertificateOperation.Export:
                    return ExportCertificateAsync();
                case CertificateOperation.ExportRoot:
                    return ExportCertificateRootAsync();
                default:
                    // Unknown operations return a faulted task instead of throwing synchronously.
                    return Task.FromException(new ArgumentException("Invalid operation", nameof(op)));
            }
        }

        private async Task ExportCertificateAsync()
        {
            // Reuses the removal prompt for a plain export of the current certificate with the
            // store's current key path; only the PFX and PEM choices act, and any other choice,
            // cancel included, does nothing.
            var mode = CertificateReplacementMode.NotSet;
            string exportPath = null;
            string password = null;

            TlsSettingsMessages.ShowCertificateRemovalPrompt.Send(
                true,
                _cert,
                (m, e, p) =>
                {
                    mode = m;
                    exportPath = e;
                    password = p;
                });
            switch (mode)
            {
                case CertificateReplacementMode.ExportPfx:
                    await ExportCertificateAsPfxAsync(
                        _cert.Path,
                        _store.CertificateKeyPath,
                        exportPath,
                        password);
                    break;
                case CertificateReplacementMode.ExportPem:
                    ExportCertificateAsPem(
                        _cert.Path,
                        _store.CertificateKeyPath,
                        exportPath);
                    break;
            }
        }

        private async Task ExportCertificateRootAsync()
        {
            // E.g. a chain root named MyRoot suggests MyRoot.cer; with no root name the suggestion
            // is empty.
            var rootName = string.IsNullOrEmpty(_cert.Chain?.RootName) ? string.Empty : _cert.Chain.RootName + ".cer";
            SaveDestination destination = null;
            TlsSettingsMessages.ShowExportCertificateRootPrompt.Send(
                rootName,
                d => destination = d);

            // A null destination means the prompt was cancelled.
            if (destination == null)
            {
                return;
            }

            using (_notifier.BeginBusySession(BusyAction.ExportingCertificate))
            {
                // With a file path the root is written there; otherwise its exported data goes to
                // the destination callback.
                if (destination.FilePath != null)
                {
                    await _certManager.ExportCertificateAsync(_cert.Chain.RootData, destination.FilePath);
                }
                else
                {
                    var rootData = await _certManager.ExportCertificateAsync(_cert.Chain.RootData);
                    destination.Callback(rootData);
                }
            }
        }

        private async Task DoInstallCsrAsync()
        {
            using (_notifier.BeginBusySession(BusyAction.InstallingCertificate))
            {
                // A chain may be found on a second read; the selection is replaced only when that
                // read succeeds with a chain.
                if (IsInstallingCsrMissingChain)
                {
                    var cert = _certManager.ReadCertificate(_signedCsrCert.Path);
                    if (!cert.HasErrors && (cert.Chain != null))
                    {
                        _signedCsrCert = cert;
                        OnPropertyChanged(nameof(InstallingCsrName));
                        OnPropertyChanged(nameof(IsInstallingCsrMissingChain));
                    }
                }

                Certificate csrCert;
                try
                {
                    // A certificate that does not match the request gets its own message; any
                    // other failure gets a generic one.
                    csrCert = await _certManager.CompleteInstalledCertificateRequestAsync(_signedCsrCert);
                }
                catch (CertificateMismatchException ex)
                {
                    throw new CryptographicException(Resources.InstallCsrCertificateMismatchError, ex);
                }
                catch (Exception ex)
                {
                    throw new CryptographicException(Resources.InstallCsrError, ex);
                }

                // Recorded so IsInstallingCsrCert can tell the current certificate came from this
                // request.
                _csrCertPath = csrCert.Path;

                // Must run before LoadCertificate, while _cert is still the certificate being
                // replaced.
                UntrustReplacedCertificate();
                LoadCertificate(csrCert);
                UpdateServerName();

                _notifier.OnModelChanged(StoreTypes.Certificates | StoreTypes.Settings, true);
            }
        }

        private void DoViewError(AggregateException ex)
        {
            MainViewModelMessages.ShowConfigurationErrors.Send(
                new AggregateExceptionErrorsViewModel(ex),
                null);
        }

        private void OnPendingCsrChanged()
        {
            // Dropping the path resets any signed certificate chosen for the previous request.
            InstallingCsrPath = null;

            OnPropertyChanged(nameof(IsCsrPending));
            OnPropertyChanged(nameof(PendingCsrName));
        }

        /// <summary>
        /// Builds detected names in this order: host name (if not already a DNS name), DNS host
        /// names, machine name if different, host.local, non-loopback addresses, localhost,
        /// loopback addresses. E.g. host pc1, DNS names [pc1.lan] and machine PC1 give pc1,
        /// pc1.lan, pc1.local, addresses, localhost, loopbacks; PC1 is skipped as equal to pc1
        /// ignoring case.
        /// </summary>
        private List<SubjectAltName> DefaultAltNames()
        {
            var hostName = _networkProperties.HostName;
            var machineName = _networkProperties.MachineName;
            var altNames = new List<SubjectAltName>(_networkProperties.DnsHostNames.Select(
                name => new SubjectAltName(SubjectAltName.NameType.DnsName, name)));
            if (!string.IsNullOrEmpty(machineName)
                && !string.Equals(machineName, hostName, StringComparison.OrdinalIgnoreCase)
                && !_networkProperties.DnsHostNames.Contains(machineName))
            {
                altNames.Add(new SubjectAltName(SubjectAltName.NameType.DnsName, machineName));
            }

            if (!string.IsNullOrEmpty(hostName))
            {
                if (!_networkProperties.DnsHostNames.Contains(hostName))
                {
                    altNames.Insert(0, new SubjectAltName(SubjectAltName.NameType.DnsName, hostName));
                }

                altNames.Add(new SubjectAltName(SubjectAltName.NameType.DnsName, hostName + ".local"));
            }

            var loopbackAltNames = new List<SubjectAltName>();
            foreach (var address in _networkProperties.AddressList)
            {
                // Link-local and multicast IPv6 addresses are left out.
                if (address.IsIPv6LinkLocal || address.IsIPv6Multicast)
                {
                    continue;
                }

                if (address.AddressFamily == AddressFamily.InterNetwork
                    || address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    if (address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        // Zeroing the scope drops the %n suffix from the text form of an IPv6
                        // address.
                        address.ScopeId = 0;
                    }

                    var altName = new SubjectAltName(SubjectAltName.NameType.IpAddress, address.ToString());
                    // Loopback addresses are held back so they follow localhost at the end.
                    if (IPAddress.IsLoopback(address))
                    {
                        loopbackAltNames.Add(altName);
                    }
                    else
                    {
                        altNames.Add(altName);
                    }
                }
            }

            altNames.Add(new SubjectAltName(SubjectAltName.NameType.DnsName, "localhost"));
            altNames.AddRange(loopbackAltNames);

            return altNames;
        }

        private bool CanGenerateSelfSignedCert(bool preserveFields)
        {
            // Generation needs at least one entered name, or the preferred host when it may and
            // should be included.
            return (SelfSignedNames.ValueCount > 0) || (_canIncludeHostInSelfSigned && _includeHostInSelfSigned);
        }

        private async Task DoGenerateSelfSignedCert(bool preserveFields)
        {
            using (_notifier.BeginBusySession(BusyAction.GeneratingCertificate))
            {
                var parameters = new CertificateParameters();

                parameters.Bits = _selfSignedLength;

                // When included, the trimmed preferred host leads the name list and becomes the
                // common name.
                if (_canIncludeHostInSelfSigned && _includeHostInSelfSigned)
                {
                    var commonName = PreferredHostName.Trim();
                    AddSubjectAltNames(
                        new[] { commonName }.Concat(
                            SelfSignedNames.Values()),
                        parameters.SubjectAltNames);

                    parameters.CommonName = commonName;
                }
                else
                {
                    AddSubjectAltNames(SelfSignedNames.Values(), parameters.SubjectAltNames);
                    // Otherwise the common name is the first DNS name entered, or the machine name
                    // when only IP addresses were given; e.g. an address followed by pc1 gives
                    // pc1.
                    parameters.CommonName = parameters.SubjectAltNames
                        .Where(name => name.Type == SubjectAltName.NameType.DnsName)
                        .Select(name => name.Value)
                        .DefaultIfEmpty(_networkProperties.MachineName)
                        .First();
                }

                Certificate cert;
                try
                {
                    cert = await _certManager.InstallNewSelfSignedCertificateAsync(parameters);
                }
                catch (Exception ex)
                {
                    throw new CryptographicException(Resources.GenerateCertificateError, ex);
                }

                // Must run before LoadCertificate, while _cert is still the certificate being
                // replaced.
                UntrustReplacedCertificate();
                LoadCertificate(cert);
                UpdateServerName();

                if (_trustSelfSigned && !_cert.HasErrors)
                {
                    // Going through IsCertTrusted makes the manager trust the new certificate and
                    // reports a certificate change.
                    IsCertTrusted = true;
                }

                // Without preserveFields the key length and names return to their defaults; with
                // it the names stay and the names panel stays open.
                if (!preserveFields)
                {
                    SelfSignedKeyLength = CertificateParameters.DefaultBits;

                    DoResetSelfSignedNames(DetectedNameTypes.All);
                }
                else
                {
                    IsShowingSelfSignedNames = true;
                }

                _notifier.OnModelChanged(StoreTypes.Certificates | StoreTypes.Settings, true);
            }
        }

        /// <summary>
        /// Replaces dest's contents in source order: blank entries skipped, entries trimmed, exact
        /// duplicates after trimming dropped. E.g. [' pc1', 'pc1', '', 'PC1'] gives pc1 and PC1,
        /// since the comparison is ordinal and case-sensitive.
        /// </summary>
        private static void AddSubjectAltNames(
            IEnumerable<string> source,
            ICollection<SubjectAltName> dest)
        {
            var found = new HashSet<string>();
            dest.Clear();
            foreach (var name in source)
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }

                var trimmed = name.Trim();
                if (found.Add(trimmed))
                {
                    dest.Add(ParseSubjectAltName(trimmed));
                }
            }
        }

        private static SubjectAltName ParseSubjectAltName(string name)
        {
            // Anything IPAddress.TryParse accepts becomes an IP entry; everything else is treated
            // as a DNS name.
            return new SubjectAltName(
                IPAddress.TryParse(name, out _) ? SubjectAltName.NameType.IpAddress : SubjectAltName.NameType.DnsName,
                name);
        }

        // Untrust the current certificate, if trusted and applicable.
        private void UntrustReplacedCertificate()
        {
            // If a cert is missing or not self-signed, then cert replacement has no effect
            if (HasCertSelected && CanTrustCert)
            {
                // Only the original certificate, trusted on entry, is untrusted outright; any
                // other certificate gets RevertCertificateTrust instead.
                if (_certTrusted && ReferenceEquals(_cert, _originalCert))
                {
                    _certManager.UntrustCertificate(_cert);
                }
                else
                {
                    // Restore the original certificate's trust state
                    _certManager.RevertCertificateTrust(_cert);
                }
            }
        }

        private void CustomServerHostChanged(object sender, EventArgs e)
        {
            // Recomputes host names and the mismatch check, then refreshes the displayed preferred
            // host.
            UpdateServerName();
            OnPropertyChanged(nameof(PreferredHostName));
        }

        private void UpdateServerName()
        {
            // The current certificate's names drive recommendations while HTTPS is on; with it
            // off, the detected names do.
            RecommendedServerHosts = PreviewRecommendedServerHosts(
                Mode == TlsMode.Disabled ? TlsMode.Disabled : TlsMode.Existing, true);
            CanIncludePreferredHost = _remoteStore.AreRemoteConnectionsAllowed &&
                                      !string.IsNullOrEmpty(_remoteStore.CustomServerHost);
            CheckCertificateName();
            // In a read-only store the recommendations and mismatch check still update, but
            // neither the server name nor the URI is written.
            if (_store.IsReadOnly)
            {
                return;
            }

            var uri = BuildServerUri();
            var serverName = uri.Host;
            // The server name is written, and a settings change reported, only when the URI host
            // differs from the stored one.
            if (serverName != _store.ServerName)
            {
                _store.ServerName = serverName;
                _notifier.OnModelChanged(StoreTypes.Settings, true);
            }

            _summaryStore.Uri = uri.Uri.ToString();
        }

        private void UpdateSummary()
        {
            // Publishes the active protocol and port; e.g. HTTPS on 8443 sets Port 8443 and the
            // HTTPS summary text.
            if (_mode == TlsMode.Disabled)
            {
                _summaryStore.IsHttpsEnabled = false;
                _summaryStore.Port = HttpPort;
                ConfigurationSummary = string.Format(Resources.TlsSummaryHttp_Port, HttpPort);
            }
            else
            {
                _summaryStore.IsHttpsEnabled = true;
                _summaryStore.Port = HttpsPort;
                ConfigurationSummary = string.Format(Resources.TlsSummaryHttps_Port, HttpsPort);
            }

            _summaryStore.Uri = BuildServerUri().Uri.ToString();
        }

        private IReadOnlyList<string> PreviewRecommendedServerHosts(
            IReadOnlyList<SubjectAltName> subjects,
            bool restrictDefaultName)
        {
            // Always returns at least one host: an empty or entirely invalid list gives just
            // localhost.
            if (subjects == null || subjects.Count == 0)
            {
                return new[] { "localhost" };
            }

            // Only names that pass the preferred-host validation are offered.
            var validSubjects = new List<SubjectAltName>(subjects.Where(
                s => UriHelpers.ValidatePreferredHostName(s.Value) == null));
            if (validSubjects.Count == 0)
            {
                return new[] { "localhost" };
            }

            SubjectAltName defaultHost = null;
            // With restrictDefaultName, the lead host must be a detected name (only when remote
            // connections are allowed) or a loopback name; if none of the names qualify, localhost
            // is appended and leads. Otherwise the first DNS name leads, or the first name if
            // there is no DNS name.
            if (restrictDefaultName)
            {
                var detectedNames = _remoteStore.AreRemoteConnectionsAllowed
                    ? _detectedServerNames
                    : Enumerable.Empty<SubjectAltName>();
                defaultHost = FindMatchingSubjectName(detectedNames, validSubjects);
                if (defaultHost == null)
                {
                    defaultHost = new SubjectAltName(SubjectAltName.NameType.DnsName, "localhost");
                    validSubjects.Add(defaultHost);
                }
            }
            else
            {
                defaultHost = validSubjects.FirstOrDefault(name => name.Type == SubjectAltName.NameType.DnsName) ??
                              validSubjects[0];
            }

            // The default host sorts first; the others follow CompareSubjectAltNames.
            validSubjects.Sort((name1, name2) =>
            {
                if (ReferenceEquals(name1, defaultHost))
                {
                    return -1;
                }

                if (ReferenceEquals(name2, defaultHost))
                {
                    return 1;
                }

                return CompareSubjectAltNames(name1, name2);
            });

            return validSubjects.Select(subject => subject.Value).ToList().AsReadOnly();
        }

        private static int CompareSubjectAltNames(SubjectAltName name1, SubjectAltName name2)
        {
            if (ReferenceEquals(name1, name2))
            {
                return 0;
            }

            switch (name1.Type)
            {
                case SubjectAltName.NameType.DnsName:
                    switch (name2.Type)
                    {
                        case SubjectAltName.NameType.DnsName:
                            if (name1.Value == "localhost")
                            {
                                return 1;
                            }

                            if (name2.Value == "localhost")
                            {
                                return -1;
                            }

                            return string.Compare(name1.Value, name2.Value, StringComparison.CurrentCultureIgnoreCase);
                        default:
                            if (name1.Value == "localhost")
                            {
                                return IPAddress.IsLoopback(IPAddress.Parse(name2.Value)) ? -1 : 1;
                            }

                            return -1;
                    }
                default:
                    switch (name2.Type)
                    {
                        case SubjectAltName.NameType.DnsName:
                            if (name2.Value == "localhost")
                            {
                                return IPAddress.IsLoopback(IPAddress.Parse(name1.Value)) ? 1 : -1;
                            }

                            return 1;
                        default:
                            return CompareIPAddresses(
                                IPAddress.Parse(name1.Value),
                                IPAddress.Parse(name2.Value));
                    }
            }
        }

        private static int CompareIPAddresses(IPAddress addr1, IPAddress addr2)
        {
            // Non-loopback addresses come first, because false sorts before true.
            var diff = IPAddress.IsLoopback(addr1).CompareTo(IPAddress.IsLoopback(addr2));
            if (diff != 0)
            {
                return diff;
            }

            var i = 0;
            var bytes1 = addr1.GetAddressBytes();
            var bytes2 = addr2.GetAddressBytes();
            diff = bytes1.Length.CompareTo(bytes2.Length);
            while (diff == 0 && i < bytes1.Length)
            {
                diff = bytes1[i].CompareTo(bytes2[i]);
                i++;
            }

            return diff;
        }
    }
}
