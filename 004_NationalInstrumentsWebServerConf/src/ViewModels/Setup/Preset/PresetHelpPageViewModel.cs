using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// View model that base page view models in the navigation help flow extend.
    /// Provides common properties specific to the preset help flow.
    /// </summary>
    public abstract class PresetHelpPageViewModel : PageViewModel
    {
        /// <summary>
        /// Event raised by a help page view model when it wants to navigate to another page.
        /// For example, 'Client Access' is 'yes', contains flags that indicate which pages
        /// should be enabled.
        /// </summary>
        public EventHandler<PresetHelpNavigationEventArgs> Navigating;

        /// <summary>
        /// Creates a new instance of <see cref="PresetHelpPageViewModel"/>.
        /// </summary>
        /// <param name="name">The name of the page to store on the <see cref="PresetHelpPageViewModel.Name"/> property.</param>
        protected PresetHelpPageViewModel(string name) : base(name)
        {
            ReturnToPresetsCommand = new RelayCommand(DoReturnToPresets);
        }

        /// <summary>
        /// Gets the command that is invoked when the user decides they'd like to return to preset selection.
        /// </summary>
        public ICommand ReturnToPresetsCommand { get; }

        /// <inheritdoc />
        public override void Activating()
        {
            base.Activating();
            // navigating forwards is done via the recommendation page
            CanMoveNext = false;
        }

        /// <inheritdoc />
        protected override void OnIsEnabledChanged()
        {
            // A page that is re-enabled later must again wait for an answer before Next is
            // allowed. Disabling the page leaves CanMoveNext untouched.
            if (IsEnabled)
            {
                // navigating forwards is done via the recommendation page
                CanMoveNext = false;
            }
        }

        /// <summary>
        /// Derived types can override this method to add additional logic when navigating in the preset help flow.
        /// </summary>
        /// <param name="direction">Direction the user wishes to navigate in the preset help flow.</param>
        /// <param name="enableClientAccess">Flag for whether or not to enable the client access page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        /// <param name="enableNetworkType">Flag for whether or not to enable the network type page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        /// <param name="enableDataProtection">Flag for whether or not to enable the data protection page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        protected virtual void OnNavigating(NavigationDirection direction = NavigationDirection.Next,
            bool? enableClientAccess = null, bool? enableNetworkType = null, bool? enableDataProtection = null)
        {
            // Only a forward navigation unlocks Next. Back and None leave CanMoveNext as it was.
            if (direction == NavigationDirection.Next)
            {
                CanMoveNext = true;
            }

            var args = new PresetHelpNavigationEventArgs(direction,
                enableClientAccess, enableNetworkType, enableDataProtection);
            // Navigating is a public field, not an event. Any holder can replace or clear the
            // handlers, so nothing is raised if it is null.
            Navigating?.Invoke(this, args);
        }

        private void DoReturnToPresets()
        {
            // Clears every help page so that only preset selection stays reachable. The
            // recommendation page is then synced off by the page provider.
            OnNavigating(NavigationDirection.Back, enableClientAccess: false, enableNetworkType: false, enableDataProtection: false);
        }
    }
}
