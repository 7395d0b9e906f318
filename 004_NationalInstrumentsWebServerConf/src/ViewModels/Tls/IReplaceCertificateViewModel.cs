using System.ComponentModel;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// The prompt shown before a certificate is replaced: keep, export or remove the old one.
    /// </summary>
    public interface IReplaceCertificateViewModel : INotifyPropertyChanged
    {
        CertificateReplacementMode Mode { get; set; }

        string ExportPath { get; }

        string Password { get; set; }

        bool? DialogResult { get; }
    }
}
