/*
 * Assembles the remote-access part of the setup wizard: a server-name page followed by a CORS
 * page, both writing to the same remote settings. Presets set whether remote and public
 * connections are allowed and which page is enabled, while custom mode resets to local-only
 * access. The summary is rebuilt after each preset and whenever the settings report a CORS or host
 * change. It states the connection scope, flags insecure access when TLS is off, and adds the
 * server address when remote access has a host.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    internal class RemotePageProviderViewModel : ViewModel, IPageProviderViewModel
    {
        private readonly CorsPageViewModel _corsPage;
        private readonly ServerNamePageViewModel _namePage;
        private readonly IRemoteSettingsViewModel _data;
        private readonly ObservableCollection<SummaryEntry> _summary;
        private readonly ITlsSettingsViewModel _tls;


        public RemotePageProviderViewModel(IRemoteSettingsViewModel data, ITlsSettingsViewModel tls)
        {
            _data = data;
            _tls = tls;

            _summary = new ObservableCollection<SummaryEntry>();
            _corsPage = new CorsPageViewModel(data);
            _namePage = new ServerNamePageViewModel(data, tls);

            Pages = new IPageViewModel[] { _namePage, _corsPage };
            // Keeps the summary current when the pages edit CORS or the host after a preset was
            // chosen.
            data.PropertyChanged += DataPropertyChanged;
        }


        public IEnumerable<SummaryEntry> FinishSummary => _summary;

        public IEnumerable<IPageViewModel> Pages { get; }


        public void ConfigureCustomMode()
        {
            _data.AreRemoteConnectionsAllowed = false;
            _data.ArePublicConnectionsAllowed = false;
            _data.CorsMode = CorsMode.Disable;

            // The host returns to its default only if the command allows it in the current state.
            if (_data.UseDefaultCustomServerHostCommand.CanExecute(null))
                _data.UseDefaultCustomServerHostCommand.Execute(null);
        }

        public void SelectPreset(PresetType preset)
        {
            switch (preset)
            {
                // Help only disables both pages and leaves the remote settings as they were.
                case PresetType.Help:
                    _namePage.IsEnabled = false;
                    _corsPage.IsEnabled = false;
                    break;

                case PresetType.InsecureRemote:
                case PresetType.SecureRemote:
                    _data.AreRemoteConnectionsAllowed = true;
                    _data.ArePublicConnectionsAllowed = false;
                    _namePage.IsEnabled = true;
                    _namePage.IsPublicMode = false;
                    _corsPage.IsEnabled = false;
                    break;

                case PresetType.PublicNetwork:
                    _data.AreRemoteConnectionsAllowed = true;
                    _data.ArePublicConnectionsAllowed = true;
                    _namePage.IsEnabled = true;
                    _namePage.IsPublicMode = true;
                    _corsPage.IsEnabled = false;
                    break;

                case PresetType.SimpleLocal:
                    _data.AreRemoteConnectionsAllowed = false;
                    _data.ArePublicConnectionsAllowed = false;
                    _namePage.IsEnabled = false;
                    // Enabling the CORS page also writes its remembered local-origin choice into
                    // the settings.
                    _corsPage.IsEnabled = true;

                    if (_data.UseDefaultCustomServerHostCommand.CanExecute(null))
                        _data.UseDefaultCustomServerHostCommand.Execute(null);
                    break;
            }

            UpdateSummary();
        }


        private void DataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_data.CorsMode) || e.PropertyName == nameof(_data.CurrentServerHost))
            {
                UpdateSummary();
            }
        }

        private void UpdateSummary()
        {
            _summary.Clear();

            // Entries link to the CORS page only while it is enabled; a null owner makes
            // SummaryEntry record no link.
            CorsPageViewModel cors = _corsPage.IsEnabled ? _corsPage : null;
            string corsText = _data.CorsMode == CorsMode.Disable
                ? Resources.RemotePageSummaryCorsDisabled
                : Resources.RemotePageSummaryCorsEnabled;

            if (_data.AreRemoteConnectionsAllowed)
            {
                // With remote access and TLS disabled the insecure wording is used: remote but not
                // public with TLS off gives RemotePageSummaryInsecureRemote_Cors filled with the
                // CORS text.
                bool isInsecure = _tls.Mode == TlsMode.Disabled;

                if (_data.ArePublicConnectionsAllowed)
                {
                    _summary.Add(new SummaryEntry(
                        string.Format(isInsecure
                            ? Resources.RemotePageSummaryInsecurePublic_Cors
                            : Resources.RemotePageSummaryPublic_Cors, corsText),
                        cors));
                }
                else
                {
                    _summary.Add(new SummaryEntry(
                        string.Format(isInsecure
                            ? Resources.RemotePageSummaryInsecureRemote_Cors
                            : Resources.RemotePageSummaryRemote_Cors, corsText),
                        cors));
                }
            }
            else
            {
                _summary.Add(new SummaryEntry(
                    string.Format(Resources.RemotePageSummaryLocal_Cors, corsText),
                    cors));
            }

            if (_data.AreRemoteConnectionsAllowed && !string.IsNullOrEmpty(_data.CurrentServerHost))
            {
                // Scheme and other parts come from the TLS settings; only the host comes from the
                // remote settings.
                UriBuilder uriBuilder = _tls.BuildServerUri();
                uriBuilder.Host = _data.CurrentServerHost;

                try
                {
                    // Reading Uri with an invalid host throws UriFormatException, which drops the
                    // address line instead of failing the whole summary.
                    _summary.Add(new SummaryEntry(
                        string.Format(Resources.RemotePageSummaryAvailable_Url, uriBuilder.Uri.ToString()), 
                        _namePage));
                }
                catch (UriFormatException) { }
            }
        }
    }
}
