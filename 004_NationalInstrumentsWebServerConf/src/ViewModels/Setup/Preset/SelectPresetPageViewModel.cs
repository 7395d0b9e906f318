using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// The view model for the 'Select a Preset' page. Allows the user to directly select a preset
    /// to deploy on or enter the 'Help Me Choose' help flow.
    /// </summary>
    public sealed class SelectPresetPageViewModel : PresetHelpPageViewModel
    {
        private PresetType _preset;
        private readonly IPageProviderViewModel[] _providers;

        /// <summary>
        /// Raised when the user decides they'd like to select a custom configuration
        /// by clicking the link on the page.
        /// </summary>
        public event EventHandler CustomSelected;

        /// <summary>
        /// Create a new instance of <see cref="SelectPresetPageViewModel"/>.
        /// </summary>
        /// <param name="providers">Page providers. Used to notify we've selected a preset.</param>
        public SelectPresetPageViewModel(IEnumerable<IPageProviderViewModel> providers) :
            base(Resources.SelectPresetPage)
        {
            // The providers are copied once, so later changes to the source sequence are not seen.
            _providers = providers.ToArray();
            IsEnabled = true;
            // Set directly because the Preset setter runs only when the value changes. A fresh
            // page with the default preset would otherwise never set it.
            CanNavigatePast = true;
            SelectCustomCommand = new RelayCommand(OnCustomSelected);
        }

        /// <summary>
        /// Gets or sets the selected preset.
        /// </summary>
        public PresetType Preset
        {
            get => _preset;
            set
            {
                if (_preset != value)
                {
                    _preset = value;
                    OnPropertyChanged();

                    // notify page providers of preset change, the help page providers will use this to enable
                    // and disable their pages based upon the preset that is selected
                    foreach (var provider in _providers)
                    {
                        // This notifies every provider, including the preset provider that owns
                        // this page, so the help pages can be toggled within the same assignment.
                        provider.SelectPreset(_preset);
                    }
                    CanMoveNext = true;
                    // Moving past this page is allowed only once a real preset is chosen, None
                    // blocks it.
                    CanNavigatePast = (_preset != PresetType.None);
                }

            }
        }

        /// <summary>
        /// Gets the command that is invoked when the user clicks on the link to select a custom
        /// configuration.
        /// </summary>
        public ICommand SelectCustomCommand { get; }

        /// <inheritdoc />
        public override void Activating()
        {
            base.Activating();

            // This page overrides the base rule that Next stays off, since its forward step is a
            // plain wizard move.
            CanMoveNext = true;
            if (_preset == PresetType.Help)
            {
                // Coming back here with Help selected reopens the help flow at client access with
                // the later questions reset. The direction is None, so no page change is
                // requested.
                OnNavigating(NavigationDirection.None, enableClientAccess: true,
                    enableNetworkType: false, enableDataProtection: false);
            }
        }

        /// <inheritdoc />
        public override void ValidateNext()
        {
            // A null result means the preset passes validation.
            SetValidationResult(_preset == PresetType.None ? Resources.SelectPresetRequiredError : null);
        }

        /// <inheritdoc />
        protected override void OnIsEnabledChanged()
        {
            // Also replaces the base behaviour, so Next stays enabled whatever the enabled state
            // is.
            CanMoveNext = true;
        }

        /// <summary>
        /// Code behind for the custom link. Raises the <see cref="CustomSelected"/> event.
        /// </summary>
        private void OnCustomSelected()
        {
            CustomSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}
