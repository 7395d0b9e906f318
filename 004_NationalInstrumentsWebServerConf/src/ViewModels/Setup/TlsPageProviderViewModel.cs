/*
 * Groups the TLS wizard pages over one shared settings object: certificate, HTTP port and HTTPS
 * port, in that order. A chosen preset becomes page enablement plus a TLS mode. Secure presets
 * enable the certificate and HTTPS pages and pick Existing when a certificate is already selected,
 * otherwise SelfSigned. Plain presets enable only the HTTP page and disable TLS. Help disables all
 * three pages. A summary list is rebuilt whenever the mode or the port in use changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    internal class TlsPageProviderViewModel : ViewModel, IPageProviderViewModel
    {
        private readonly HttpPortPageViewModel _httpPortPage;
        private readonly HttpsPortPageViewModel _httpsPortPage;
        private readonly TlsCertificatePageViewModel _certificatePage;
        private readonly ObservableCollection<SummaryEntry> _summary;

        public TlsPageProviderViewModel(ITlsSettingsViewModel data)
        {
            PageData = data;

            data.PropertyChanged += OnDataPropertyChanged;
            _httpPortPage = new HttpPortPageViewModel(data);
            _httpsPortPage = new HttpsPortPageViewModel(data);
            _certificatePage = new TlsCertificatePageViewModel(data);
            _summary = new ObservableCollection<SummaryEntry>();
            // This order sets where the pages appear in the wizard's list, with the certificate
            // page first.
            Pages = new IPageViewModel[] { _certificatePage, _httpPortPage, _httpsPortPage };
        }

        public ITlsSettingsViewModel PageData { get; }

        public IEnumerable<IPageViewModel> Pages { get; }

        public IEnumerable<SummaryEntry> FinishSummary => _summary;

        public void ConfigureCustomMode()
        {
            // Custom mode always starts from TLS disabled.
            PageData.Mode = TlsMode.Disabled;
        }

        public void SelectPreset(PresetType preset)
        {
            switch (preset)
            {
                case PresetType.Help:
                    _certificatePage.IsEnabled = false;
                    _httpPortPage.IsEnabled = false;
                    _httpsPortPage.IsEnabled = false;
                    break;
                case PresetType.PublicNetwork:
                case PresetType.SecureRemote:
                    _certificatePage.IsEnabled = true;
                    // Only PublicNetwork turns public mode on; the certificate page applies the
                    // change at its next activation.
                    _certificatePage.IsPublicMode = preset == PresetType.PublicNetwork;
                    _httpPortPage.IsEnabled = false;
                    _httpsPortPage.IsEnabled = true;
                    PageData.Mode = PageData.HasCertSelected ? TlsMode.Existing : TlsMode.SelfSigned;
                    break;
                case PresetType.InsecureRemote:
                case PresetType.SimpleLocal:
                    _certificatePage.IsEnabled = false;
                    _httpPortPage.IsEnabled = true;
                    _httpsPortPage.IsEnabled = false;
                    PageData.Mode = TlsMode.Disabled;
                    break;
            }

            // The summary is rebuilt for every preset, including Help, where the mode is left as
            // it was.
            UpdateSummary();
        }

        private void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the port of the active scheme matters: the HTTP port while TLS is disabled, and
            // the HTTPS port otherwise.
            if (e.PropertyName == nameof(PageData.Mode)
                || (PageData.Mode == TlsMode.Disabled && e.PropertyName == nameof(PageData.HttpPort))
                || (PageData.Mode != TlsMode.Disabled && e.PropertyName == nameof(PageData.HttpsPort)))
            {
                UpdateSummary();
            }
        }

        /// <summary>
        /// Clears the list, then adds one entry for the mode, linked to the page that edits it;
        /// with TLS on, an HTTPS port entry follows. For example, SelfSigned on port 443 gives a
        /// self-signed entry for the certificate page and an HTTPS entry formatted with 443 for the
        /// HTTPS page. An unrecognised mode leaves the list empty.
        /// </summary>
        private void UpdateSummary()
        {
            _summary.Clear();
            switch (PageData.Mode)
            {
                case TlsMode.Disabled:
                    _summary.Add(
                        new SummaryEntry(string.Format(Properties.Resources.TlsPageSummaryHttp_Port, PageData.HttpPort),
                            _httpPortPage));
                    break;
                case TlsMode.SelfSigned:
                    _summary.Add(new SummaryEntry(Properties.Resources.TlsPageSummarySelfSigned, _certificatePage));
                    break;
                case TlsMode.Installed:
                    _summary.Add(new SummaryEntry(Properties.Resources.TlsPageSummaryInstallCertificate,
                        _certificatePage));
                    break;
                case TlsMode.Existing:
                    _summary.Add(new SummaryEntry(Properties.Resources.TlsPageSummaryKeepCertificate, _certificatePage));
                    break;
                default:
                    return;
            }

            if (PageData.Mode != TlsMode.Disabled)
            {
                _summary.Add(new SummaryEntry(
                    string.Format(Properties.Resources.TlsPageSummaryHttps_Port, PageData.HttpsPort),
                    _httpsPortPage));
            }
        }
    }
}
