using System.Globalization;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// Common base class for ViewModels that allow customization of a server port.
    /// </summary>
    public abstract class ServerPortPageViewModel : PageViewModel
    {
        /// <summary>
        /// The text as typed, kept separately so the field keeps the user's text while PortValue
        /// holds the parsed number.
        /// </summary>
        private string _portString;


        /// <summary>
        /// Gets a value indicating whether the configured port number may conflict with other servers.
        /// </summary>
        public abstract bool IsPortConflicted { get; }
        
        /// <summary>
        /// Gets the command used to revert the port to its default value.
        /// </summary>
        public abstract ICommand ResetPortCommand { get; }

        /// <summary>
        /// Gets or sets the port value as an integer.
        /// </summary>
        protected abstract int PortValue { get; set; }


        /// <summary>
        /// Create a new ServerPortPageViewModel instance.
        /// </summary>
        /// <param name="data">The ViewModel that contains TLS settings.</param>
        /// <param name="port">The current port value.</param>
        /// <param name="defaultPort">The default port value.</param>
        /// <param name="scheme">The URI scheme to configure.</param>
        protected ServerPortPageViewModel(ITlsSettingsViewModel data, int port, int defaultPort, string scheme)
            : base(string.Format(Resources.PortPage_Scheme, scheme))
        {
            PageData = data;
            Scheme = scheme;
            // The page is shown only when the port already differs from its default.
            IsVisible = port != defaultPort;
            // The current UI culture is used so that formatting matches the culture used by
            // int.Parse.
            _portString = port.ToString(CultureInfo.CurrentUICulture);
        }


        /// <summary>
        /// Gets the ViewModel that contains port settings.
        /// </summary>
        public ITlsSettingsViewModel PageData { get; }

        /// <summary>
        /// Gets the URI scheme to configure.
        /// </summary>
        public string Scheme { get; }

        /// <summary>
        /// Gets or sets the server port.
        /// </summary>
        public string Port
        {
            get { return _portString; }
            set
            {
                if (_portString != value)
                {
                    _portString = value;
                    OnPropertyChanged(nameof(Port));

                    // The flag is cleared before parsing. If int.Parse throws on text that is not
                    // a number, the flag stays false and ValidateNext reports the port error.
                    CanNavigatePast = false;
                    PortValue = int.Parse(value, CultureInfo.CurrentUICulture);
                    CanNavigatePast = true;
                    CanMoveNext = true;
                }
            }
        }


        /// <summary>
        /// Called to validate the port value before navigating to the next page.
        /// </summary>
        public override void ValidateNext()
        {
            SetValidationResult(CanNavigatePast ? null : Resources.PortInvalidError);
        }


        /// <summary>
        /// Called when <see cref="PortValue"/> is updated to propagate changes to the view.
        /// </summary>
        protected void OnPortValueChanged()
        {
            // The number is written back as text. The Port setter then skips the parse when the
            // text has not changed.
            Port = PortValue.ToString(CultureInfo.CurrentUICulture);
        }
    }
}
