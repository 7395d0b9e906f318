/*
 * Asks whether clients connect locally or remotely in the preset flow. Choosing local fixes the
 * recommendation page's preset to SimpleLocal and navigates on. Choosing remote leaves the preset
 * untouched and navigates with the network-type step enabled.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    public class ClientAccessPageViewModel : PresetHelpPageViewModel
    {
        private readonly PresetRecommendationPageViewModel _recommendationPage;

        public ClientAccessPageViewModel(PresetRecommendationPageViewModel recommendationPage)
               : base(Properties.Resources.ClientAccessPage)
        {
            _recommendationPage = recommendationPage;
            SelectLocalCommand = new RelayCommand(DoSelectLocal);
            SelectRemoteCommand = new RelayCommand(DoSelectRemote);
        }

        public ICommand SelectLocalCommand { get; }

        public ICommand SelectRemoteCommand { get; }

        public override void Activating()
        {
            base.Activating();
            // Activation notifies navigation without moving and with both the network-type and
            // data-protection flags passed as false.
            OnNavigating(NavigationDirection.None, enableNetworkType: false, enableDataProtection: false);
        }

        private void DoSelectLocal()
        {
            _recommendationPage.Preset = PresetType.SimpleLocal;
            OnNavigating();
        }

        /// <summary>
        /// No preset is written here, so the recommendation stays as it was until a later page
        /// picks one.
        /// </summary>
        private void DoSelectRemote()
        {
            OnNavigating(enableNetworkType: true);
        }
    }
}
