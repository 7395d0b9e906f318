using System;
using GalaSoft.MvvmLight.Messaging;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// Messages the replace-certificate prompt sends to the views.
    /// </summary>
    public static class ReplaceCertificateMessages
    {
        public static readonly object Token = new object();

        /// <summary>
        /// Asks for the path the replaced certificate is exported to.
        /// </summary>
        public sealed class SelectCertificatePath : MessageAction<string>
        {
            public SelectCertificatePath(string defaultFileName, string fileType, Action<string> callback) : base(callback)
            {
                DefaultFileName = defaultFileName;
                FileType = fileType;
            }

            public string DefaultFileName { get; }

            public string FileType { get; }

            public static void Send(string defaultFileName, string fileType, Action<string> callback, IMessenger messenger = null)
            {
                (messenger ?? Messenger.Default).Send(new SelectCertificatePath(defaultFileName, fileType, callback), Token);
            }
        }
    }
}
