/*
 * Holds a local-origin CORS choice and mirrors it into the remote settings only while the page is
 * enabled.
 */
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class CorsPageViewModel : PageViewModel
    {
        private readonly IRemoteSettingsViewModel _data;
        private bool _corsEnabled;


        public CorsPageViewModel(IRemoteSettingsViewModel data)
            : base(Resources.CorsPage)
        {
            _data = data;

            _corsEnabled = true;
            // Hidden even when enabled; CORS stays off until enabling the page applies the
            // remembered choice.
            IsVisible = false;
            _data.CorsMode = CorsMode.Disable;
        }


        public bool IsLocalCorsEnabled
        {
            get { return _corsEnabled; }
            set
            {
                if (_corsEnabled != value)
                {
                    _corsEnabled = value;
                    OnPropertyChanged(nameof(IsLocalCorsEnabled));

                    if (IsEnabled)
                    {
                        _data.CorsMode = value ? CorsMode.EnableLocalOrigin : CorsMode.Disable;
                    }
                }
            }
        }


        protected override void OnIsEnabledChanged()
        {
            // With the choice left at its default of true, enabling the page writes
            // EnableLocalOrigin and disabling it writes Disable.
            _data.CorsMode = (IsEnabled && _corsEnabled) ? CorsMode.EnableLocalOrigin : CorsMode.Disable;
        }
    }
}
