/*
 * Backs the dialog that asks what to do with a TLS certificate that is being exported, replaced or
 * removed. The constructor fixes the title and header from the export flag and from whether the
 * new certificate has a path. The view binds Mode, Password and ConfirmPassword, and
 * AcceptCertificateCommand stays disabled until CanAcceptCertificate allows it. On accept, the
 * export modes first ask for a target file through a message and record it in ExportPath.
 * DialogResult becomes true only if that prompt was not abandoned. The view and open-folder
 * commands pass their work to messages or to Windows Explorer.
 */
using System;
using System.Diagnostics;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using System.IO;
using System.Windows;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    public class ReplaceCertificateViewModel : ViewModel, IReplaceCertificateViewModel
    {
        private bool? _result;
        private CertificateReplacementMode _mode;

        private readonly Certificate _oldCert;
        private readonly Certificate _newCert;

        /// <summary>
        /// Only UseExisting blocks acceptance outright, and ExportPfx also needs matching
        /// passwords, as CanAcceptCertificate shows.
        /// </summary>
        public CertificateReplacementMode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    OnPropertyChanged(nameof(Mode));
                }
            }
        }

        public string ExportPath { get; private set; }

        public string Password { get; set; }

        public bool? DialogResult
        {
            get { return _result; }
            // Only DoAcceptCertificate sets this, and always to true, so this class never makes it
            // false.
            private set
            {
                if (_result != value)
                {
                    _result = value;
                    OnPropertyChanged(nameof(DialogResult));
                }
            }
        }

        /// <summary>
        /// A null path marks a missing new certificate, and the constructor uses the same test to
        /// choose between replace and remove.
        /// </summary>
        public bool HasNewCertificate => _newCert.Path != null;

        public string OldCertPath => _oldCert.Path;

        public string OldCertName => _oldCert.Name;

        public string NewCertName => _newCert.Name;

        public bool IsExportOnly { get; }

        public bool IsOldCertTrusted => _oldCert.IsTrusted;

        public bool IsNewCertTrusted => _newCert.IsTrusted;

        public bool IsOldCertSelfSigned => _oldCert.IsSelfSigned;

        public bool IsNewCertSelfSigned => _newCert.IsSelfSigned;

        public string OperationDescription { get; }

        public string OperationTitle { get; }

        public string ConfirmPassword { get; set; }

        public System.Windows.Input.ICommand OpenOldCertificatePathCommand => new RelayCommand(DoOpenOldPath);

        /// <summary>
        /// Enabled only when the certificate carries a message to send, which DoViewCertificate
        /// forwards unchanged.
        /// </summary>
        public System.Windows.Input.ICommand ViewOldCertificateCommand => new RelayCommand((() => DoViewCertificate(_oldCert)), () => _oldCert.ViewMessage != null);

        public System.Windows.Input.ICommand ViewNewCertificateCommand => new RelayCommand((() => DoViewCertificate(_newCert)), () => _newCert.ViewMessage != null);

        public System.Windows.Input.ICommand AcceptCertificateCommand => new RelayCommand(DoAcceptCertificate, CanAcceptCertificate);

        public ReplaceCertificateViewModel(Certificate oldCert, Certificate newCert, bool exportOnly = false)
        {
            _oldCert = oldCert;
            _newCert = newCert;
            IsExportOnly = exportOnly;
            // Export-only is checked first, so an export dialog gets the export title even if
            // newCert has a path; newCert is read here only when exportOnly is false.
            if (exportOnly)
            {
                OperationTitle = Resources.ExportCertificateTitle;
                OperationDescription = Resources.ExportCertificateHeader;
            }
            else if (_newCert.Path != null)
            {
                OperationTitle = Resources.ReplaceCertificateTitle;
                OperationDescription = Resources.ReplaceCertificateHeader;
            }
            else
            {
                OperationTitle = Resources.RemoveCertificateTitle;
                OperationDescription = Resources.RemoveCertificateHeader;
            }
        }

        private void DoOpenOldPath()
        {
            try
            {
                var explorerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe");
                // The path is wrapped in quotes so a path with spaces stays one argument, and
                // /select makes Explorer open the folder with the file highlighted.
                var args = "/select,\"" + _oldCert.Path + "\"";
                // The using only releases the process handle and does not wait for Explorer.
                using (var _ = Process.Start(explorerPath, args))
                {
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(Resources.ShowCertificateError_Message, exception.Message), Resources.ShowCertificateTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DoAcceptCertificate()
        {
            // Cleared first so that a path from an earlier accept cannot survive a cancelled
            // prompt.
            ExportPath = null;
            bool cancel = false;
            if (Mode == CertificateReplacementMode.ExportPfx)
            {
                // Suggests the old file name with a .pfx extension, so C:\certs\server.pem becomes
                // server.pfx; the callback stores the chosen path, and if ExportPath is still null
                // once Send returns, the accept is treated as cancelled.
                ReplaceCertificateMessages.SelectCertificatePath.Send(Path.GetFileNameWithoutExtension(_oldCert.Path) + ".pfx", Resources.PfxFileType, path => ExportPath = path);
                cancel = ExportPath == null;
            }
            else if (Mode == CertificateReplacementMode.ExportPem)
            {
                // PEM export keeps the old file name as is, for example server.pem.
                ReplaceCertificateMessages.SelectCertificatePath.Send(Path.GetFileName(_oldCert.Path), Resources.PemFileType, path => ExportPath = path);
                cancel = ExportPath == null;
            }

            // Modes other than the two exports skip the prompt and always accept.
            if (!cancel)
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// For example, ExportPfx with Password "abc" and ConfirmPassword "abc" is allowed, "abc"
        /// with "ab" is not, and an empty password never is; UseExisting is always refused, and any
        /// other mode is always allowed.
        /// </summary>
        private bool CanAcceptCertificate() => Mode != CertificateReplacementMode.UseExisting && (Mode != CertificateReplacementMode.ExportPfx || (!string.IsNullOrEmpty(Password) && Password == ConfirmPassword));

        private void DoViewCertificate(Certificate cert)
        {
            // Sent on ReplaceCertificateMessages.Token, so only recipients registered with that
            // token receive it.
            Messenger.Default.Send<MessageBase>(cert.ViewMessage, ReplaceCertificateMessages.Token);
        }
    }
}
