using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// Event args for a navigation event in the preset help flow. Contains the
    /// direction to navigate in inside of the flow and properties indicating
    /// whether or not to enable subsequent pages, starting with the page we were navigating from.
    /// </summary>
    public class PresetHelpNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of <see cref="PresetHelpNavigationEventArgs"/>.
        /// </summary>
        /// <param name="direction">Direction navigating in</param>
        /// <param name="enableClientAccess">Flag for whether or not to enable the client access page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        /// <param name="enableNetworkType">Flag for whether or not to enable the network type page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        /// <param name="enableDataProtection">Flag for whether or not to enable the data protection page.
        /// If a value isn't specified (<code>null</code>) the <see cref=" NavigationDirection"/> will be used
        /// to decide whether or not to enable the page.</param>
        public PresetHelpNavigationEventArgs(NavigationDirection direction,
            bool? enableClientAccess, bool? enableNetworkType, bool? enableDataProtection)
        {
            // Each null flag means "leave that page's enabled state unchanged"; only a value that
            // is set overrides it.
            Direction = direction;
            IsClientAccessEnabled = enableClientAccess;
            IsNetworkTypeEnabled = enableNetworkType;
            IsDataProtectionEnabled = enableDataProtection;
        }

        /// <summary>
        /// Gets the direction to navigate in the preset help flow.
        /// </summary>
        public NavigationDirection Direction { get; }

        /// <summary>
        /// Gets whether or not the client access page should be enabled.
        /// </summary>
        public bool? IsClientAccessEnabled { get; }

        /// <summary>
        /// Gets whether or not the data protection page should be enabled.
        /// </summary>
        public bool? IsDataProtectionEnabled { get; }

        /// <summary>
        /// Gets whether or not the network type page should be enabled.
        /// </summary>
        public bool? IsNetworkTypeEnabled { get; }
    }
}
