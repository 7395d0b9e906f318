/*
 * Drives the certificate step of TLS setup. Depending on the settings mode, it checks that one of
 * three things is ready: an installed certificate with its key, a selected existing certificate,
 * or names for a self-signed certificate. On finish it runs the matching install or generate
 * command. For self-signed certificates the user either edits names directly or picks name
 * categories (hostnames, addresses, localhost), which are kept as flags. Public mode forces name
 * editing, and names are reset at the next activation. Once activated, the page recomputes whether
 * it can be navigated past on every relevant settings or name change.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;
using static NationalInstruments.Web.ServerConfiguration.ViewModels.Tls.DetectedNameTypes;
using static NationalInstruments.Web.ServerConfiguration.ViewModels.Tls.TlsMode;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class TlsCertificatePageViewModel : PageViewModel
    {
        /// <summary>
        /// Stays false until the first Activating call; until then UpdateNavigation does nothing
        /// and no settings handlers are attached.
        /// </summary>
        private bool _activated;
        /// <summary>
        /// Public mode as of the last activation. When it differs from _publicMode, a name reset is
        /// still pending, and self-signed mode blocks navigating past.
        /// </summary>
        private bool _lastActiveAsPublic;
        private bool _publicMode;
        private bool _usingCustomNames;
        /// <summary>
        /// Starts with all categories included; ValidateNext turns these flags into the names used
        /// for the certificate.
        /// </summary>
        private DetectedNameTypes _includedNames;

        public TlsCertificatePageViewModel(ITlsSettingsViewModel data)
            : base(Properties.Resources.TlsCertificatePage)
        {
            PageData = data;
            ToggleNameCustomizationCommand = new RelayCommand(DoToggleNameCustomization, CanToggleNameCustomization);
            _includedNames = DetectedNameTypes.All;
        }

        public bool IsCustomizingNames
        {
            get { return _usingCustomNames; }
            set
            {
                if (_usingCustomNames != value)
                {
                    _usingCustomNames = value;
                    OnPropertyChanged(nameof(IsCustomizingNames));
                    // Any change to name editing marks the page as able to move next again before
                    // navigation is recomputed.
                    CanMoveNext = true;
                    UpdateNavigation();
                }
            }
        }

        public bool IsPublicMode
        {
            get { return _publicMode; }
            // Set from the preset. The name reset and forced customization wait until the next
            // Activating call.
            set
            {
                if (_publicMode != value)
                {
                    _publicMode = value;
                    OnPropertyChanged(nameof(IsPublicMode));

                    // Moving between modes will result in different behavior,
                    // but should also likely change the page's availability.
                    UpdateNavigation();
                }
            }
        }

        public bool IncludeHostnamesOnCert
        {
            // Each of these three properties maps to one flag bit and raises a notification only
            // when its bit actually changes.
            get { return _includedNames.HasFlag(Hostnames); }
            set
            {
                if (SetIncludedNameType(Hostnames, value))
                {
                    OnPropertyChanged(nameof(IncludeHostnamesOnCert));
                }
            }
        }

        public bool IncludeAddressesOnCert
        {
            get { return _includedNames.HasFlag(Addresses); }
            set
            {
                if (SetIncludedNameType(Addresses, value))
                {
                    OnPropertyChanged(nameof(IncludeAddressesOnCert));
                }
            }
        }

        public bool IncludeLocalhostOnCert
        {
            get { return _includedNames.HasFlag(Localhost); }
            set
            {
                if (SetIncludedNameType(Localhost, value))
                {
                    OnPropertyChanged(nameof(IncludeLocalhostOnCert));
                }
            }
        }

        public ITlsSettingsViewModel PageData { get; }

        public override void Activating()
        {
            // The reset runs once per change of public mode. Entering public mode resets names
            // with None and then forces editing on. Leaving it turns editing off and then resets
            // names with All.
            if (_publicMode != _lastActiveAsPublic)
            {
                if (_publicMode)
                {
                    if (PageData.ResetSelfSignedNamesCommand.CanExecute(DetectedNameTypes.None))
                    {
                        PageData.ResetSelfSignedNamesCommand.Execute(DetectedNameTypes.None);
                    }
                    // The setter's own UpdateNavigation returns early on the first activation, or
                    // sees the mode still pending; the explicit call below gives the right result.
                    IsCustomizingNames = true;
                }
                else
                {
                    IsCustomizingNames = false;
                    if (PageData.ResetSelfSignedNamesCommand.CanExecute(All))
                    {
                        PageData.ResetSelfSignedNamesCommand.Execute(All);
                    }
                }
                _lastActiveAsPublic = _publicMode;
            }

            // Handlers are attached only once, so repeated activations do not stack subscriptions.
            if (!_activated)
            {
                _activated = true;
                PageData.PropertyChanged += PageDataChanged;
                PageData.SelfSignedNames.CollectionChanged += PageSelfSignedNamesChanged;
            }

            UpdateNavigation();
            if (CanMoveNext)
            {
                // When activating, we may have stale messages due to moving back and forth.
                SetValidationResult(null);
            }
        }

        /// <summary>
        /// Sets a validation message per mode, or null when the page is ready.
        /// </summary>
        public override void ValidateNext()
        {
            switch (PageData.Mode)
            {
                case Installed:
                    if (PageData.InstallExistingAsyncCommand.CanExecute(true))
                    {
                        SetValidationResult(null);
                    }
                    else
                    {
                        // An empty certificate path means the certificate is missing; otherwise
                        // the key file must be what blocks installing.
                        SetValidationResult(string.IsNullOrEmpty(PageData.InstallingCertPath)
                            ? Properties.Resources.TlsCertificateRequiredError
                            : Properties.Resources.TlsKeyFileRequiredError);
                    }
                    break;
                case Existing:
                    SetValidationResult(PageData.HasCertSelected ? null
                        : Properties.Resources.TlsNoCertificateError);
                    break;
                case SelfSigned:
                    // Cleared first and set again below only when needed; PageDataChanged ignores
                    // this property, so these writes do not disturb navigation.
                    PageData.ShouldIncludePreferredHost = false;

                    if (_usingCustomNames)
                    {
                        SetValidationResult(PageData.GenerateSelfSignedCertAsyncCommand.CanExecute(true)
                            ? null : Properties.Resources.TlsNoCustomNamesError);
                    }
                    else if (_includedNames == DetectedNameTypes.None)
                    {
                        SetValidationResult(Properties.Resources.TlsNoSelectedNamesError);
                    }
                    else if (PageData.ResetSelfSignedNamesCommand.CanExecute(_includedNames))
                    {
                        PageData.ResetSelfSignedNamesCommand.Execute(_includedNames);
                        SetValidationResult(PageData.GenerateSelfSignedCertAsyncCommand.CanExecute(true)
                            ? null : Properties.Resources.TlsSelectedNamesMissingError);
                    }
                    else
                    {
                        SetValidationResult(Properties.Resources.TlsSelectedNamesError);
                    }
                    // A public network always needs the preferred host. Otherwise it is included
                    // only when hostnames are picked by category rather than edited.
                    if (_publicMode // Required for connection to a Public network
                        || (!_usingCustomNames && _includedNames.HasFlag(Hostnames)))
                    {
                        PageData.ShouldIncludePreferredHost = true;
                    }
                    break;
                // Every mode other than Installed, Existing and SelfSigned passes validation.
                default:
                    SetValidationResult(null);
                    break;
            }
        }
        
        /// <summary>
        /// Returns the execution task of the install or generate command for the wizard to await.
        /// Existing mode needs no work. Any other mode yields a task that is already faulted with
        /// InvalidOperationException, so finishing fails on this page.
        /// </summary>
        public override System.Threading.Tasks.Task FinishingAsync()
        {
            AsyncCommand.IAsyncCommand command;
            switch( PageData.Mode )
            {
                case Installed:
                    command = PageData.InstallExistingAsyncCommand;
                    break;
                case Existing:
                    return System.Threading.Tasks.Task.CompletedTask;
                case SelfSigned:
                    command = PageData.GenerateSelfSignedCertAsyncCommand;
                    break;
                default:
                    return System.Threading.Tasks.Task.FromException(new System.InvalidOperationException());
            }

            command.Execute(true);

            return command.Execution.Task;
        }

        public ICommand ToggleNameCustomizationCommand { get; }

        private bool CanToggleNameCustomization()
        {
            // Editing cannot be toggled in public mode, because Activating forces it on there.
            return !_publicMode;
        }

        private void DoToggleNameCustomization()
        {
            IsCustomizingNames = !_usingCustomNames;
        }

        private void PageDataChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipping this property keeps ValidateNext's own writes from marking the page movable
            // in the middle of validation.
            if (e.PropertyName == nameof(PageData.ShouldIncludePreferredHost))
            {
                return;
            }
            CanMoveNext = true;
            UpdateNavigation();
        }

        private void PageSelfSignedNamesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CanMoveNext = true;
            UpdateNavigation();
        }

        /// <summary>
        /// Returns false, with no change, when the bit already holds the requested value. Otherwise
        /// it sets or clears the bit; for example, clearing Addresses from All leaves Hostnames and
        /// Localhost.
        /// </summary>
        private bool SetIncludedNameType(DetectedNameTypes flag, bool value)
        {
            if (_includedNames.HasFlag(flag) == value)
            {
                return false;
            }

            if (value)
            {
                _includedNames |= flag;
            }
            else
            {
                _includedNames &= ~flag;
            }

            CanMoveNext = true;
            UpdateNavigation();
            return true;
        }

        /// <summary>
        /// Recomputes CanNavigatePast, which the wizard checks for jumps and finishing. Installed
        /// mode needs the install command to be runnable. Self-signed mode is blocked while a name
        /// reset is pending; after that, edited names need the generate command to be runnable, and
        /// category mode needs at least one category. Existing mode needs a selected certificate,
        /// and any other mode is blocked.
        /// </summary>
        private void UpdateNavigation()
        {
            if (!_activated)
            {
                return;
            }

            switch (PageData.Mode)
            {
                case Installed:
                    CanNavigatePast = PageData.InstallExistingAsyncCommand.CanExecute(true);
                    break;
                case SelfSigned:
                    if (_publicMode != _lastActiveAsPublic)
                    {
                        CanNavigatePast = false;
                    }
                    else if (_usingCustomNames)
                    {
                        CanNavigatePast = PageData.GenerateSelfSignedCertAsyncCommand.CanExecute(true);
                    }
                    else
                    {
                        CanNavigatePast = _includedNames != DetectedNameTypes.None;
                    }
                    break;
                case Existing:
                    CanNavigatePast = PageData.HasCertSelected;
                    break;
                default:
                    CanNavigatePast = false;
                    break;
            }
        }
    }
}
