/*
 * Defines the messages the TLS settings view model sends to ask its view for certificate prompts.
 * These cover what to do with an old certificate, a certificate password, confirming a signing
 * request deletion, and where to save the root certificate. Each message carries the data its
 * prompt needs plus a callback through which the view hands back the answer. Every static Send
 * builds the message and dispatches it, using Messenger.Default unless a messenger is passed. Each
 * one always tags the message with the shared Token, so only recipients registered with that token
 * receive it.
 */
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using System;
using System.Security;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    public static class TlsSettingsMessages
    {
        /// <summary>
        /// Matched by reference, so a recipient must register with this very object, not with an
        /// equal one.
        /// </summary>
        public static readonly Object Token = new Object();

        /// <summary>
        ///     A message that is sent when the view model wants to ask what to do with the
        ///     certificate being replaced or removed: keep, delete or export it.
        /// </summary>
        public sealed class ShowCertificateRemovalPrompt : MessageWithCallback
        {
            public ShowCertificateRemovalPrompt(bool exportOnly, Certificate cert, Action<CertificateReplacementMode, string, string> callback)
                : base(callback)
            {
                // For prompts without a replacement certificate, NewCertificate is set to
                // Certificate.NullCertificate rather than being left null.
                IsExportOnly = exportOnly;
                OldCertificate = cert;
                NewCertificate = Certificate.NullCertificate;
            }

            /// <summary>
            /// IsExportOnly is never set here, so it stays false for a replace or remove prompt.
            /// </summary>
            public ShowCertificateRemovalPrompt(Certificate oldCert, Certificate newCert, Action<CertificateReplacementMode, string, string> callback)
                : base(callback)
            {
                NewCertificate = newCert;
                OldCertificate = oldCert;
            }

            public bool IsExportOnly { get; }

            public Certificate OldCertificate { get; }

            public Certificate NewCertificate { get; }

            /// <summary>
            /// Packs the answer in the callback's parameter order (mode, then export path, then
            /// password) before handing it to the base class.
            /// </summary>
            public void Execute(CertificateReplacementMode mode, string exportPath, string password)
            {
                base.Execute(new object[] { mode, exportPath, password });
            }

            /// <summary>
            /// Picks the export-only constructor, so the receiver can tell this prompt apart by
            /// IsExportOnly and a NullCertificate as NewCertificate.
            /// </summary>
            public static void Send(bool exportOnly, Certificate cert, Action<CertificateReplacementMode, string, string> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowCertificateRemovalPrompt(exportOnly, cert, callback), Token);
            }

            public static void Send(Certificate oldCert, Certificate newCert, Action<CertificateReplacementMode, string, string> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowCertificateRemovalPrompt(oldCert, newCert, callback), Token);
            }
        }

        /// <summary>
        ///     A message that is sent when the view model wants to prompt for the password of a certificate.
        /// </summary>
        public sealed class ShowCertificatePasswordPrompt : MessageAction<SecureString>
        {
            /// <summary>
            /// allowPasswordEntry and showErrors are only stored here, for the receiving view to
            /// read.
            /// </summary>
            public ShowCertificatePasswordPrompt(Certificate certificate, bool allowPasswordEntry, bool showErrors, Action<SecureString> callback)
                : base(callback)
            {
                AllowPasswordEntry = allowPasswordEntry;
                Certificate = certificate;
                ShowCertificateErrors = showErrors;
            }

            public bool AllowPasswordEntry { get; }

            public Certificate Certificate { get; }

            public bool ShowCertificateErrors { get; }

            /// <summary>
            /// Shorthand that turns on both password entry and error display.
            /// </summary>
            public static void Send(Certificate certificate, Action<SecureString> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowCertificatePasswordPrompt(certificate, true, true, callback), Token);
            }

            public static void Send(Certificate certificate, bool allowPasswordEntry, bool showErrors, Action<SecureString> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowCertificatePasswordPrompt(certificate, allowPasswordEntry, showErrors, callback), Token);
            }
        }

        /// <summary>
        ///     A message that is sent when the view model wants to confirm a
        ///     certificate signing request deletion.
        /// </summary>
        public sealed class ShowConfirmDeleteCsrPrompt : MessageAction<bool>
        {
            /// <summary>
            /// Carries nothing but the callback, and the bool passed to it carries the
            /// confirmation.
            /// </summary>
            public ShowConfirmDeleteCsrPrompt(Action<bool> callback)
                : base(callback)
            {
            }

            public static void Send(Action<bool> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowConfirmDeleteCsrPrompt(callback), Token);
            }
        }

        /// <summary>
        ///     A message that is sent when the view model wants to export the root certificate.
        /// </summary>
        public sealed class ShowExportCertificateRootPrompt : MessageAction<SaveDestination>
        {
            /// <summary>
            /// The default file name is only a suggestion to the view, and the chosen destination
            /// comes back as a SaveDestination through the callback.
            /// </summary>
            public ShowExportCertificateRootPrompt(string defaultFileName, Action<SaveDestination> callback)
                : base(callback)
            {
                DefaultFileName = defaultFileName;
            }

            public string DefaultFileName { get; }

            public static void Send(string defaultFileName, Action<SaveDestination> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new ShowExportCertificateRootPrompt(defaultFileName, callback), Token);
            }
        }
    }
}
