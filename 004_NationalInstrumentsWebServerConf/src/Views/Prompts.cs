/*
 * Turns messages from the view models into modal dialogs, message boxes and file pickers. Register
 * subscribes one handler under five tokens, and OnMessage picks a case by the message's runtime
 * type. The helpers Owner, ShowDialog, Ask and SavePath all parent each prompt to the active
 * window when there is one. A message type that matches no case gets no reply.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Models.Tls;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Answers every message the view models send with a modal dialog, calling the message's
    /// Execute before returning (the senders read the answer right after Send). A dialog closed
    /// without an answer cancels: NotSet, null or false.
    /// </summary>
    internal sealed class Prompts
    {
        /// <summary>
        /// Resolves typed account names to Windows objects for BrowseForWindowObjects; the Sid of
        /// each object found is what goes back in the reply.
        /// </summary>
        private readonly IWindowsObjectFactory _accounts = new WindowsObjectFactory();

        public void Register(IMessenger messenger)
        {
            foreach (var token in new[] { MainViewModelMessages.Token, AuthenticationSettingsViewModelMessages.Token, RoleStoreMessages.Token, TlsSettingsMessages.Token, ReplaceCertificateMessages.Token })
            {
                // receiveDerivedMessagesToo is true, so every subclass of MessageBase arrives
                // here. keepTargetAlive holds this instance strongly, so the registration lasts
                // even when nothing else references it.
                messenger.Register<MessageBase>(this, token, true, OnMessage, keepTargetAlive: true);
            }
        }

        /// <summary>
        /// The focused window, or null when none of the application's windows is active; each
        /// prompt then opens without an owner.
        /// </summary>
        private static Window Owner => Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);

        private static bool? ShowDialog(Window window)
        {
            window.Owner = Owner;
            return window.ShowDialog();
        }

        /// <summary>
        /// With an owner, the box uses the owner's title as its caption; without one, it falls back
        /// to the fixed caption.
        /// </summary>
        private static MessageBoxResult Ask(string question, MessageBoxButton buttons)
        {
            var owner = Owner;
            return owner == null ? MessageBox.Show(question, "Web Server Configuration", buttons, MessageBoxImage.Question)
                : MessageBox.Show(owner, question, owner.Title, buttons, MessageBoxImage.Question);
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled; callers treat null as no
        /// answer.
        /// </summary>
        private static string SavePath(string defaultFileName, string filter)
        {
            var dialog = new SaveFileDialog { FileName = defaultFileName, Filter = filter };
            return dialog.ShowDialog(Owner) == true ? dialog.FileName : null;
        }

        private void OnMessage(MessageBase message)
        {
            switch (message)
            {
                case MainViewModelMessages.ShowConfigurationErrors m:
                    ShowDialog(new ConfigurationErrorsWindow(m.Content));
                    break;
                case MainViewModelMessages.ShowPresetWizard m:
                    ShowDialog(new SetupWizardWindow(m.Content.CreateSetupWizard(false)));
                    break;
                case AuthenticationSettingsViewModelMessages.ShowReplaceApiKeyPrompt m:
                    // Yes maps to ReplaceExisting and No to AddAdditional; Cancel or closing the
                    // box maps to NotSet.
                    var answer = Ask($"This user has {m.ExistingCount} API key(s). Replace them (Yes) or add another key (No)?", MessageBoxButton.YesNoCancel);
                    m.Execute(answer == MessageBoxResult.Yes ? ApiKeyReplacementMode.ReplaceExisting
                        : answer == MessageBoxResult.No ? ApiKeyReplacementMode.AddAdditional : ApiKeyReplacementMode.NotSet);
                    break;
                case RoleStoreMessages.ShowWindowsProviderDisabledPrompt m:
                    m.Execute(Ask("Windows authentication is disabled. Enable it?", MessageBoxButton.YesNo) == MessageBoxResult.Yes);
                    break;
                case RoleStoreMessages.BrowseForWindowObjects m:
                    var names = new InputWindow("Windows Users and Groups", m.MultiSelect ? "Account names, one a line:" : "Account name:", false);
                    // Each non-empty line is trimmed and looked up, and names that resolve to
                    // nothing or to an object without a Sid are dropped. For the input
                    // "ops\r\n\r\n admins " the lookups are "ops" and "admins". The query is lazy,
                    // so with single selection Take(1) stops after the first resolved Sid and
                    // later lines are never looked up. Cancel replies null, which differs from the
                    // empty array sent when nothing resolves.
                    m.Execute(ShowDialog(names) == true
                        ? names.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(n => _accounts.GetObjectFromName(n.Trim())?.Sid)
                            .Where(sid => sid != null).Take(m.MultiSelect ? int.MaxValue : 1).ToArray()
                        : null);
                    break;
                case TlsSettingsMessages.ShowCertificateRemovalPrompt m:
                    // The dialog edits this view model. Its Mode counts only when the dialog
                    // returns true, while ExportPath and Password are passed either way.
                    var replacement = new ReplaceCertificateViewModel(m.OldCertificate, m.NewCertificate, m.IsExportOnly);
                    var accepted = ShowDialog(new ReplaceCertificateWindow(replacement)) == true;
                    m.Execute(accepted ? replacement.Mode : CertificateReplacementMode.NotSet, replacement.ExportPath, replacement.Password);
                    break;
                case TlsSettingsMessages.ShowCertificatePasswordPrompt m:
                    // When requested, each certificate error goes on its own line above the
                    // password label.
                    var errors = m.ShowCertificateErrors ? string.Join(Environment.NewLine, m.Certificate.Errors) + Environment.NewLine : string.Empty;
                    var password = new InputWindow(m.Certificate.Name ?? m.Certificate.Path, errors + "Certificate password:", true);
                    // When entry is not allowed, the box is disabled and the reply is null even if
                    // the dialog is confirmed.
                    password.InputPasswordBox.IsEnabled = m.AllowPasswordEntry;
                    m.Execute(ShowDialog(password) == true && m.AllowPasswordEntry ? password.Password : null);
                    break;
                case TlsSettingsMessages.ShowConfirmDeleteCsrPrompt m:
                    m.Execute(Ask("Delete the pending certificate signing request?", MessageBoxButton.YesNo) == MessageBoxResult.Yes);
                    break;
                case TlsSettingsMessages.ShowExportCertificateRootPrompt m:
                    var rootPath = SavePath(m.DefaultFileName, Properties.Resources.PemFileType);
                    // A cancelled save dialog yields null rather than a destination.
                    m.Execute(rootPath == null ? null : new SaveDestination(rootPath));
                    break;
                case ReplaceCertificateMessages.SelectCertificatePath m:
                    m.Execute(SavePath(m.DefaultFileName, m.FileType));
                    break;
                case X509CertificateReader.ViewCertificateMessage m:
                    var owner = Owner;
                    // The native certificate dialog takes a window handle; IntPtr.Zero is passed
                    // when no window is active.
                    X509Certificate2UI.DisplayCertificate(m.Content, owner == null ? IntPtr.Zero : new WindowInteropHelper(owner).Handle);
                    break;
                case X509CertificateReader.ViewCertificateSigningRequestMessage m:
                    var p = m.Content.Parameters;
                    // Lists the request's subject fields, key size, hash and one subject
                    // alternative name per line, captioned with the request's name or else its
                    // path; no owner window is given here.
                    MessageBox.Show($"{p.CommonName}\nO={p.Organization}, OU={p.OrganizationalUnit}, L={p.Locality}, S={p.State}, C={p.Country}\n"
                        + $"{p.Bits} bits, {p.Hash}\n{string.Join("\n", p.SubjectAltNames)}", m.Content.Name ?? m.Content.Path);
                    break;
            }
        }
    }
}
