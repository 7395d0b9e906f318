/*
 * Asks whether remote traffic uses plain HTTP or HTTPS in the preset flow. Each choice writes one
 * preset to the shared recommendation page, InsecureRemote or SecureRemote, and then navigates
 * onward.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset
{
    public class DataProtectionPageViewModel : PresetHelpPageViewModel
    {
        private readonly PresetRecommendationPageViewModel _recommendationPage;

        public DataProtectionPageViewModel(PresetRecommendationPageViewModel recommendationPage)
                : base(Properties.Resources.DataProtectionPage)
           {
               _recommendationPage = recommendationPage;
               SelectHttpCommand = new RelayCommand(DoSelectHttp);
               SelectHttpsCommand = new RelayCommand(DoSelectHttps);
           }

        public ICommand SelectHttpCommand { get; }

        public ICommand SelectHttpsCommand { get; }

        private void DoSelectHttp()
        {
            // The preset is stored before navigating, so the next page sees the choice already
            // made.
            _recommendationPage.Preset = PresetType.InsecureRemote;
            OnNavigating();
        }

        private void DoSelectHttps()
        {
            _recommendationPage.Preset = PresetType.SecureRemote;
            OnNavigating();
        }
    }
}
