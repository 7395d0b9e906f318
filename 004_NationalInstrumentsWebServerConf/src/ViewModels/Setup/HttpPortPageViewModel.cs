/*
 * Fits the generic port page to the plain HTTP port of the shared TLS settings. The base gets the
 * current HTTP port, its default and the label "HTTP". The port value, conflict flag and reset
 * command are read from and written to the settings. Settings change notifications are relayed, so
 * the page refreshes when the HTTP port or its conflict state changes from elsewhere.
 */
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public sealed class HttpPortPageViewModel : ServerPortPageViewModel
    {
        public HttpPortPageViewModel(ITlsSettingsViewModel data)
            : base(data, data.HttpPort, TlsSettingsViewModel.DefaultHttpPort, "HTTP")
        {
            // The handler stays attached for as long as the settings object lives; nothing here
            // detaches it.
            data.PropertyChanged += PageDataPropertyChanged;
        }

        public override bool IsPortConflicted => PageData.IsHttpPortConflicted;

        public override ICommand ResetPortCommand => PageData.ResetHttpPortCommand;

        protected override int PortValue
        {
            get { return PageData.HttpPort; }
            set { PageData.HttpPort = value; }
        }

        private void PageDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every other settings property is ignored; only the HTTP port and its conflict flag
            // affect this page.
            switch (e.PropertyName)
            {
                case nameof(PageData.HttpPort):
                    OnPortValueChanged();
                    break;
                case nameof(PageData.IsHttpPortConflicted):
                    OnPropertyChanged(nameof(IsPortConflicted));
                    break;
            }
        }
    }
}
