using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// ViewModel for the page that allows the user to configure the server host name.
    /// </summary>
    public sealed class ServerNamePageViewModel : PageViewModel, INotifyDataErrorInfo
    {
        private readonly IRemoteSettingsViewModel _data;
        private readonly ITlsSettingsViewModel _tls;
        /// <summary>
        /// Non-null once the user types a host name. Null means the first recommended host is used
        /// as the default.
        /// </summary>
        private string _customName;
        private bool _haveNameError;
        private IReadOnlyList<string> _recommendedServerHosts;


        /// <summary>
        /// Create a new ViewModel for setting the server host name.
        /// </summary>
        /// <param name="data">The ViewModel that contains settings for remote connections.</param>
        /// <param name="tls">The TLS ViewModel instance.</param>
        public ServerNamePageViewModel(IRemoteSettingsViewModel data, ITlsSettingsViewModel tls)
            : base(Resources.ServerNamePage)
        {
            _data = data;
            _data.ErrorsChanged += DataErrorsChanged;
            _data.PropertyChanged += DataPropertyChanged;
            _tls = tls;

            IsVisible = false;
            UseDefaultCustomServerHostCommand = new RelayCommand(DoUseDefaultCustomServerHost, CanUseDefaultCustomServerHost);
        }


        /// <summary>
        /// Raised when validation errors have changed.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { _data.ErrorsChanged += value; }
            remove { _data.ErrorsChanged -= value; }
        }


        /// <summary>
        /// Gets or sets the server host that will be used to access the server in a web browser.
        /// </summary>
        public string CurrentServerHost
        {
            get { return _data.CurrentServerHost; }
            set
            {
                if (_data.CurrentServerHost != value)
                {
                    // Whatever the user enters, even an empty string, is kept as the custom name.
                    // EndEditCurrentServerHost turns an empty one back into the default.
                    _customName = value;
                    _data.CurrentServerHost = value;
                    OnPropertyChanged(nameof(CurrentServerHost));
                    CanMoveNext = true;
                }
            }
        }

        /// <summary>
        /// Gets a list of recommended server host names for this machine.
        /// </summary>
        public IReadOnlyList<string> RecommendedServerHosts
        {
            get { return _recommendedServerHosts; }
            private set
            {
                _recommendedServerHosts = value;
                OnPropertyChanged(nameof(RecommendedServerHosts));

                // A recommendation refresh overwrites the host only when the user has not picked
                // one. This assumes the list is not empty.
                if (_customName == null)
                {
                    _data.CurrentServerHost = value[0];
                    OnPropertyChanged(nameof(CurrentServerHost));
                }
            }
        }

        /// <summary>
        /// Gets the command used to reset the host name to the default value.
        /// </summary>
        public ICommand UseDefaultCustomServerHostCommand { get; }


        /// <summary>
        /// Gets a value indicating whether or not validation errors are present.
        /// </summary>
        public bool HasErrors
        {
            get { return _data.HasErrors; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether or not connections over public networks are allowed.
        /// </summary>
        /// <remarks>
        /// Used to determine whether or not to set a default server host.
        /// This does not affect the value of <see cref="IRemoteSettingsViewModel.ArePublicConnectionsAllowed"/>.
        /// </remarks>
        public bool IsPublicMode { get; set; }


        /// <summary>
        /// Called when editing the server host name is completed.  This method determines whether or
        /// not to use the default name.
        /// </summary>
        public void EndEditCurrentServerHost()
        {
            if (string.IsNullOrEmpty(CurrentServerHost))
            {
                CurrentServerHost = _recommendedServerHosts[0];
                _customName = null;
            }
        }

        /// <summary>
        /// Retrieves a collection of validation errors for the specified property or object.
        /// </summary>
        /// <param name="propertyName">The name of the property to retrieve validation errors for, 
        /// or <see langword="null"/> or <see cref="string.Empty"/> to retrieve validation errors for 
        /// the entire object.</param>
        /// <returns>The validation errors for the property or object.</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            return _data.GetErrors(propertyName);
        }


        /// <inheritdoc/>
        public override void Activating()
        {
            // The list is rebuilt on every activation from the current TLS mode, so changes made
            // on earlier pages show up.
            RecommendedServerHosts = _tls.PreviewRecommendedServerHosts(_tls.Mode, !IsPublicMode);
            CanNavigatePast = !_haveNameError;

            if (CanMoveNext)
                SetValidationResult(null);
        }

        /// <inheritdoc/>
        public override void ValidateNext()
        {
            if (_haveNameError)
            {
                // The first validation message from the settings is shown, or a generic one if
                // none is given.
                string error = _data.GetErrors(nameof(CurrentServerHost))?.OfType<string>().FirstOrDefault();
                SetValidationResult(error ?? Resources.ServerNamePageInvalidHostNameError);
            }
            else
            {
                SetValidationResult(null);
            }
        }

        /// <inheritdoc/>
        public override Task FinishingAsync()
        {
            // Outside public mode, an untouched default is replaced with the settings' own default
            // host.
            if (!IsPublicMode && _customName == null)
            {
                if (_data.UseDefaultCustomServerHostCommand.CanExecute(null))
                    _data.UseDefaultCustomServerHostCommand.Execute(null);
            }

            return Task.CompletedTask;
        }


        private bool CanUseDefaultCustomServerHost()
        {
            return _customName != null;
        }

        private void DoUseDefaultCustomServerHost()
        {
            CurrentServerHost = _recommendedServerHosts[0];
            _customName = null;
        }


        private void DataErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CurrentServerHost))
            {
                // A null error list counts as no error.
                _haveNameError = _data.GetErrors(e.PropertyName)?.OfType<object>().Any() == true;
                CanNavigatePast = !_haveNameError;
            }
        }

        private void DataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HasErrors))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }
    }
}
