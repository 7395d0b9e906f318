/*
 * Builds the five pages of the preset flow and routes all of their navigation through one handler,
 * which applies each page's enable flags and turns the direction into NextPageRequested or
 * PreviousPageRequested. The provider adds itself to the select page's provider list, so setting a
 * preset there calls back SelectPreset, which switches the help pages on for Help and off for any
 * other preset. The recommendation page is shared state: the question pages write the recommended
 * preset onto it, and accepting it copies that preset back to the select page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// Page provider view model for the preset provider. Facilitates the navigation help
    /// flow as well as allowing selection of a preset directly.
    /// </summary>
    public sealed class PresetPageProviderViewModel : IPageProviderViewModel
    {
        private readonly ClientAccessPageViewModel _clientAccessPage;
        private readonly DataProtectionPageViewModel _dataProtectionPage;
        private readonly NetworkTypePageViewModel _networkTypePage;
        /// <summary>
        /// Handed to the three question pages so their answers can set its Preset.
        /// </summary>
        private readonly PresetRecommendationPageViewModel _recommendationPage;
        private readonly SelectPresetPageViewModel _selectPresetPage;

        /// <inheritdoc />
        public event EventHandler CustomSelected;

        /// <inheritdoc />
        public event EventHandler NextPageRequested;

        /// <inheritdoc />
        public event EventHandler PreviousPageRequested;

        /// <summary>
        /// Create a new instance of <see cref="PresetPageProviderViewModel"/>.
        /// </summary>
        /// <param name="providers">Page providers.</param>
        public PresetPageProviderViewModel(IEnumerable<IPageProviderViewModel> providers)
        {
            // Built first because the recommendation page needs it, and that page in turn must
            // exist before the question pages.
            _selectPresetPage = new SelectPresetPageViewModel(
                // providers will call SelectPreset(preset) on every provider which this instance will
                // consume to determine whether or not to enable the help page -- we must provide it in the
                // set of providers
                providers.Concat(new[] {this}));
            _selectPresetPage.CustomSelected += OnCustomSelected;
            _selectPresetPage.Navigating += OnHelpPageNavigating;

            _recommendationPage = new PresetRecommendationPageViewModel(_selectPresetPage);
            _recommendationPage.CustomSelected += OnCustomSelected;
            _recommendationPage.Navigating += OnHelpPageNavigating;

            _dataProtectionPage = new DataProtectionPageViewModel(_recommendationPage);
            _dataProtectionPage.Navigating += OnHelpPageNavigating;

            _networkTypePage = new NetworkTypePageViewModel(_recommendationPage);
            _networkTypePage.Navigating += OnHelpPageNavigating;

            _clientAccessPage = new ClientAccessPageViewModel(_recommendationPage);
            _clientAccessPage.Navigating += OnHelpPageNavigating;

            // This array fixes the page order that Next and Back requests move through.
            Pages = new IPageViewModel[] {_selectPresetPage, _clientAccessPage, _networkTypePage,
                _dataProtectionPage, _recommendationPage};

            // This provider adds no entries to the finish summary.
            FinishSummary = Enumerable.Empty<SummaryEntry>();
        }

        /// <inheritdoc />
        public IEnumerable<SummaryEntry> FinishSummary { get; }

        /// <inheritdoc />
        public IEnumerable<IPageViewModel> Pages { get; }

        /// <inheritdoc />
        void IPageProviderViewModel.ConfigureCustomMode()
        {
        }

        /// <inheritdoc />
        public void SelectPreset(PresetType preset)
        {
            switch (preset)
            {
                // Only client access and recommendation are switched on here; network type and
                // data protection keep their state until a help page's navigation flags change
                // them.
                case PresetType.Help:
                    _clientAccessPage.IsEnabled = true;
                    _recommendationPage.IsEnabled = true;
                    break;

                case PresetType.PublicNetwork:
                case PresetType.LabNetwork:
                case PresetType.IsolatedNetwork:
                case PresetType.Custom:
                // Every non-help preset turns all four help pages off, leaving only the select
                // page enabled.
                default:
                    _clientAccessPage.IsEnabled = false;
                    _networkTypePage.IsEnabled = false;
                    _dataProtectionPage.IsEnabled = false;
                    _recommendationPage.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the hosting preset on the select page.
        /// </summary>
        /// <param name="preset">The new preset to select.</param>
        public void SetPreset(PresetType preset)
        {
            // Providers are notified only when this differs from the current preset, because the
            // select page's setter ignores an unchanged value.
            _selectPresetPage.Preset = preset;
        }

        /// <summary>
        /// Forwards with the original sender, which may be the select page or the recommendation
        /// page.
        /// </summary>
        private void OnCustomSelected(object sender, EventArgs e)
        {
            CustomSelected?.Invoke(sender, e);
        }

        private void OnNextPageRequested()
        {
            NextPageRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnPreviousPageRequested()
        {
            PreviousPageRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnHelpPageNavigating(object sender, PresetHelpNavigationEventArgs e)
        {
            // A null flag leaves that page unchanged; for example, choosing private on the network
            // type page sends only data protection as true, so only that page is enabled before
            // Next is requested.
            if (e.IsClientAccessEnabled.HasValue)
            {
                _clientAccessPage.IsEnabled = e.IsClientAccessEnabled.Value;
            }

            if (e.IsNetworkTypeEnabled.HasValue)
            {
                _networkTypePage.IsEnabled = e.IsNetworkTypeEnabled.Value;
            }

            if (e.IsDataProtectionEnabled.HasValue)
            {
                _dataProtectionPage.IsEnabled = e.IsDataProtectionEnabled.Value;
            }

            // NavigationDirection.None, sent from Activating, only updates which pages are
            // enabled.
            switch (e.Direction)
            {
                case NavigationDirection.Back:
                    OnPreviousPageRequested();
                    break;

                case NavigationDirection.Next:
                    OnNextPageRequested();
                    break;
            }
            // This runs after the navigation request is raised, so the recommendation page follows
            // client access: returning to presets turns both off, while starting over keeps both
            // on.
            _recommendationPage.IsEnabled = _clientAccessPage.IsEnabled;
        }
    }
}
