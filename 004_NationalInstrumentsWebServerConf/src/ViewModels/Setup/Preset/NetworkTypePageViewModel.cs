using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    /// <summary>
    /// View model for the page that allows the user to specify the 'Network Type' of
    /// the network the server will be installed in. Can be specified as 'Public' or
    /// 'Private'. 
    /// </summary>
    public class NetworkTypePageViewModel : PresetHelpPageViewModel
    {
        // reference to the recommendation page so that the selection can be remembered
        private readonly PresetRecommendationPageViewModel _recommendationPage;

        public NetworkTypePageViewModel(PresetRecommendationPageViewModel recommendationPage) :
            base(Resources.NetworkTypePage)
        {
            _recommendationPage = recommendationPage;
            SelectPublicCommand = new RelayCommand(DoSelectPublic);
            SelectPrivateCommand = new RelayCommand(DoSelectPrivate);
        }

        /// <summary>
        /// Gets a command that is called when the user decides the network type is public.
        /// </summary>
        public ICommand SelectPublicCommand { get; }

        /// <summary>
        /// Gets a command that is called when the user decides the network type is private.
        /// </summary>
        public ICommand SelectPrivateCommand { get; }

        /// <inheritdoc />
        public override void Activating()
        {
            base.Activating();
            // Passing None raises the event without requesting a page change. An explicit false
            // keeps the data protection page off until the user answers this page again.
            OnNavigating(NavigationDirection.None, enableDataProtection: false);
        }

        private void DoSelectPublic()
        {
            // Based on this answer, recommend the 'Public Network' preset
            _recommendationPage.Preset = PresetType.PublicNetwork;
            // Leaves the data protection flag null, so the page provider keeps that page's current
            // state. The recommendation page then follows in the page order.
            OnNavigating();
        }

        private void DoSelectPrivate()
        {
            // A private network needs one more answer, so the data protection page is enabled
            // before moving on. No preset is recommended on this branch.
            OnNavigating(enableDataProtection: true);
        }
    }
}
