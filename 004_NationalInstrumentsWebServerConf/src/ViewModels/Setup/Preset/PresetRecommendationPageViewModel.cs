using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// View model for the even of the preset help flow, 'recommendations'. Recommendations are kind of abstract
    /// here, an initial preset is before showing this page. Sometimes though, you go through the help flow
    /// and the recommendation might change. This page gives the user the option of doing what we recommend
    /// or restarting the flow.
    /// </summary>
    public class PresetRecommendationPageViewModel : PresetHelpPageViewModel
    {
        private readonly SelectPresetPageViewModel _selectPresetPage;
        private PresetType _preset;

        /// <summary>
        /// Raised when the user selects the link to configure the server as 'Custom'.
        /// </summary>
        public event EventHandler CustomSelected;

        /// <summary>
        /// Create a new instance of <see cref="PresetRecommendationPageViewModel"/>.
        /// </summary>
        /// <param name="selectPresetPage">The 'Select a Preset' page view model.</param>
        public PresetRecommendationPageViewModel(SelectPresetPageViewModel selectPresetPage) :
            base(Resources.PresetRecommendationPage)
        {
            _selectPresetPage = selectPresetPage;

            SelectRecommendedCommand = new RelayCommand(DoSelectRecommended);
            StartOverCommand = new RelayCommand(DoStartOver);
            SelectCustomCommand = new RelayCommand(OnCustomSelected);
        }

        /// <summary>
        /// Gets and sets the current preset recommendation. We set the preset instead
        /// of selecting on the 'Select a Preset' page so that we can show that we are
        /// 'showing a recommendation'. ie, we aren't changing the preset right now, just
        /// showing an indication it should be changed.
        /// </summary>
        public PresetType Preset
        {
            get => _preset;
            set
            {
                // Setting the same value raises no PropertyChanged.
                if (_preset != value)
                {
                    _preset = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the command that is invoked when the user decides to accept our recommendation.
        /// </summary>
        public ICommand SelectRecommendedCommand { get; }

        /// <summary>
        /// Gets the command that is invoked when the user decides to return to preset selection
        /// to re-navigate the help flow.
        /// </summary>
        public ICommand StartOverCommand { get; }

        /// <summary>
        /// Gets the command that is invoked when the user selects the link to select a custom
        /// configuration.
        /// </summary>
        public ICommand SelectCustomCommand { get; }

        private void DoSelectRecommended()
        {
            // Applying the recommendation goes through the select page's Preset setter. That
            // setter notifies every provider, and the provider then disables the help pages.
            _selectPresetPage.Preset = _preset;
            // After moving forward, all question pages are closed so that the flow does not show
            // them again.
            OnNavigating(enableClientAccess: false, enableNetworkType: false, enableDataProtection: false);
        }

        private void DoStartOver()
        {
            // start the help flow over from the start
            OnNavigating(NavigationDirection.Back, enableNetworkType: false, enableDataProtection: false);
        }

        private void OnCustomSelected()
        {
            CustomSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}
