/*
 * Fits the generic port page to the HTTPS port of the shared TLS settings. The base gets the
 * current HTTPS port, its default and the label "HTTPS". Reads, writes, the conflict flag and the
 * reset command all go through the settings. A settings handler relays changes to the HTTPS port
 * or its conflict flag, so the page stays in step with edits made elsewhere.
 */
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public sealed class HttpsPortPageViewModel : ServerPortPageViewModel
    {
        public HttpsPortPageViewModel(ITlsSettingsViewModel data)
            : base(data, data.HttpsPort, TlsSettingsViewModel.DefaultHttpsPort, "HTTPS")
        {
            data.PropertyChanged += PageDataPropertyChanged;
        }

        public override bool IsPortConflicted => PageData.IsHttpsPortConflicted;

        public override ICommand ResetPortCommand => PageData.ResetHttpsPortCommand;

        protected override int PortValue
        {
            get { return PageData.HttpsPort; }
            set { PageData.HttpsPort = value; }
        }

        private void PageDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications for the HTTP port or any unrelated property fall through without
            // effect.
            switch (e.PropertyName)
            {
                case nameof(PageData.HttpsPort):
                    OnPortValueChanged();
                    break;
                case nameof(PageData.IsHttpsPortConflicted):
                    OnPropertyChanged(nameof(IsPortConflicted));
                    break;
            }
        }
    }
}
