/*
 * Drives the setup wizard. It builds one ordered page list: the preset pages, then the
 * authentication, TLS, remote and control provider pages, then a closing summary page. A selected
 * index walks through that list. Forward moves validate every page they pass and skip disabled
 * pages, and backward moves skip invisible ones. The starting preset is inferred from the current
 * configuration. Finishing runs each enabled page's FinishingAsync in order and then commits.
 * Closing the wizard without completing reverts an already configured server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using AsyncCommand;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Tls;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    internal class SetupWizardViewModel : ViewModel, ISetupWizardViewModel
    {
        private bool? _result;
        /// <summary>
        /// Kept in step with _selectedPage; every navigation method updates both together.
        /// </summary>
        private int _selectedPageIndex;
        private IPageViewModel _selectedPage;
        private readonly List<IPageViewModel> _pages;
        private readonly PresetPageProviderViewModel _presetProvider;
        private readonly IPageProviderViewModel[] _providers;

        public SetupWizardViewModel(
            IMainWindowViewModel configuration,
            Models.IAppModel model,
            bool exitingOnCancel)
        {
            // Refuses a read-only model before any state or page is created.
            if (model.IsReadOnly)
            {
                throw new InvalidOperationException(Properties.Resources.ModifyingReadOnlyConfigurationException);
            }
            Configuration = configuration;
            IsExitingOnCancel = exitingOnCancel;

            CloseWizardCommand = new RelayCommand(DoCloseWizard);
            LaunchHelpCommand = configuration.LaunchHelpCommand;
            FinishAsyncCommand = new AsyncRelayCommand(DoFinishAsync, CanFinish);
            NextPageCommand = new RelayCommand(() => MoveToNextPage(visitHidden: false), CanNextPage);
            PreviousPageCommand = new RelayCommand(DoPreviousPage, CanPreviousPage);
            ChangeToPageCommand = new RelayCommand<IPageViewModel>(DoChangeToPage, CanChangeToPage);
            ViewErrorDetailsCommand = new RelayCommand<AggregateException>(DoViewErrorDetails);

            // Array order decides the order of provider pages in the wizard and the order the
            // summary page lists them.
            _providers = new IPageProviderViewModel[]
            {
                new AuthenticationPageProviderViewModel(
                    configuration.AuthenticationSettings,
                    configuration.RoleStore,
                    model.WindowsObjectFactory),
                new TlsPageProviderViewModel(configuration.TlsSettings),
                new RemotePageProviderViewModel(
                    configuration.RemoteSettings,
                    configuration.TlsSettings),
                new ControlPageProviderViewModel(
                    configuration.ServerControl)
            };
            _presetProvider = new PresetPageProviderViewModel(_providers);
            _presetProvider.CustomSelected += OnCustomSelected;
            _presetProvider.NextPageRequested += OnNextPageRequested;
            _presetProvider.PreviousPageRequested += OnPreviousPageRequested;

            // The summary page must stay last, because CanFinish and DoFinishAsync treat the last
            // index as the finish target.
            _pages = new List<IPageViewModel>(_presetProvider.Pages);
            foreach (var provider in _providers)
            {
                _pages.AddRange(provider.Pages);
            }
            _pages.Add(new SummaryPageViewModel(_providers, ChangeToPageCommand));
            _selectedPageIndex = 0;
            // Assigning the field skips the SelectedPage setter, so the first page is activated
            // without a change notification and without being marked visible.
            _selectedPage = _pages[0];
            Pages = _pages.AsReadOnly();
            _selectedPage.Activating();

            // The preset is inferred this way: an unconfigured server gets Help. With TLS
            // disabled, remote access gives InsecureRemote and no remote access gives SimpleLocal.
            // With TLS on, remote plus public access gives PublicNetwork, and anything else gives
            // SecureRemote.
            if (!configuration.IsServerConfigured)
            {
                _presetProvider.SetPreset(PresetType.Help);
            }
            else
            {
                if (configuration.TlsSettings.Mode == TlsMode.Disabled)
                {
                    var preset = configuration.RemoteSettings.AreRemoteConnectionsAllowed
                        ? PresetType.InsecureRemote
                        : PresetType.SimpleLocal;
                    _presetProvider.SetPreset(preset);
                }
                else if (configuration.RemoteSettings.AreRemoteConnectionsAllowed
                    && configuration.RemoteSettings.ArePublicConnectionsAllowed)
                {
                    _presetProvider.SetPreset(PresetType.PublicNetwork);
                }
                else
                {
                    _presetProvider.SetPreset(PresetType.SecureRemote);
                }
            }
        }

        public IMainWindowViewModel Configuration { get; }

        public bool? DialogResult
        {
            get { return _result; }
            private set
            {
                if (_result != value)
                {
                    _result = value;
                    OnPropertyChanged(nameof(DialogResult));
                }
            }
        }

        public bool IsExitingOnCancel { get; }

        public IReadOnlyList<IPageViewModel> Pages { get; }

        public SetupResult Result { get; private set; }

        public IPageViewModel SelectedPage
        {
            get { return _selectedPage; }
            // Every page that becomes selected through this setter is marked visible, which is
            // what later lets DoPreviousPage and non-hidden forward moves stop on it.
            private set
            {
                if (!ReferenceEquals(_selectedPage, value))
                {
                    _selectedPage = value;
                    _selectedPage.IsVisible = true;
                    OnPropertyChanged(nameof(SelectedPage));
                }
            }
        }

        public ICommand CloseWizardCommand { get; }
        public ICommand LaunchHelpCommand { get; }
        public ICommand PreviousPageCommand { get; }
        public ICommand NextPageCommand { get; }
        public ICommand ChangeToPageCommand { get; }
        public ICommand ViewErrorDetailsCommand { get; }
        public IAsyncCommand FinishAsyncCommand { get; }

        /// <summary>
        /// With visitHidden false, the scan looks for the next visible page; with true, it looks
        /// for the next enabled page. MoveForwardToPage then validates along the way, so a page may
        /// refuse to move and the result is false.
        /// </summary>
        public bool MoveToNextPage(bool visitHidden)
        {
            if (!CanNextPage())
            {
                return false;
            }

            var nextPageIndex = _selectedPageIndex + 1;
            while (!(visitHidden
                ? Pages[nextPageIndex].IsEnabled
                : Pages[nextPageIndex].IsVisible))
            {
                nextPageIndex++;
            }

            return MoveForwardToPage(nextPageIndex);
        }

        /// <summary>
        /// Validation can change CanMoveNext, so that flag is read only after ValidateNext has run.
        /// </summary>
        private bool ValidatePage(IPageViewModel page)
        {
            page.ValidateNext();

            return page.CanMoveNext;
        }

        /// <summary>
        /// Any result other than Completed, including Custom, reverts a configured server when the
        /// wizard closes.
        /// </summary>
        private void DoCloseWizard()
        {
            if (Result == SetupResult.Unknown)
            {
                Result = SetupResult.Canceled;
            }

            if (Result != SetupResult.Completed && Configuration.IsServerConfigured)
            {
                Configuration.Revert();
            }
        }

        private void OnCustomSelected(object sender, EventArgs e)
        {
            // Custom mode is pushed to every provider only for an unconfigured server; a
            // configured one keeps its current settings.
            if (!Configuration.IsServerConfigured)
            {
                foreach (var provider in _providers)
                {
                    provider.ConfigureCustomMode();
                }
            }

            Result = SetupResult.Custom;
            DialogResult = true;
        }

        private bool CanNextPage()
        {
            return _selectedPageIndex + 1 < Pages.Count && _selectedPage.CanMoveNext;
        }

        private bool CanPreviousPage()
        {
            return _selectedPageIndex > 0;
        }

        /// <summary>
        /// Backward moves never validate. The loop steps down until it reaches a visible page.
        /// </summary>
        private void DoPreviousPage()
        {
            do
            {
                _selectedPageIndex--;
            } while (!Pages[_selectedPageIndex].IsVisible);
            var page = Pages[_selectedPageIndex];
            SelectedPage = page;
            page.Activating();
        }

        /// <summary>
        /// A backward target passes at once, because the loop below does not run. For a forward
        /// jump from index 2 to 5, pages 2, 3 and 4 are checked. An enabled page must be able to
        /// move next, and a visible page must allow navigating past; &amp;&amp; binds tighter than
        /// ||.
        /// </summary>
        private bool CanChangeToPage(IPageViewModel page)
        {
            if (page?.IsEnabled != true)
            {
                return false;
            }

            var lastPageIndex = _pages.IndexOf(page);

            // Validate the current page and all before the target are valid.
            for (var i = _selectedPageIndex; i < lastPageIndex; i++)
            {
                var p = _pages[i];
                if (p.IsEnabled && !p.CanMoveNext || p.IsVisible && !p.CanNavigatePast)
                {
                    return false;
                }
            }

            return true;
        }

        private void DoChangeToPage(IPageViewModel page)
        {
            if (ReferenceEquals(page, _selectedPage))
            {
                return;
            }

            var nextPageIndex = _pages.IndexOf(page);
            // Backward jumps set the index directly, with no validation. Forward jumps go through
            // MoveForwardToPage so every page in between is validated.
            if (nextPageIndex < _selectedPageIndex)
            {
                _selectedPageIndex = nextPageIndex;
                SelectedPage = Pages[nextPageIndex];
                SelectedPage.Activating();
            }
            else
            {
                MoveForwardToPage(nextPageIndex);
            }
        }

        private bool CanFinish()
        {
            // Finishing needs both a valid path to the summary page and the summary page itself
            // allowing navigation past it.
            var lastPage = _pages[_pages.Count - 1];
            return CanChangeToPage(lastPage) && lastPage.CanNavigatePast;
        }

        /// <summary>
        /// Also validates the summary page itself before any page's finishing work starts.
        /// </summary>
        private async Task DoFinishAsync()
        {
            // The user should end up on the last page and receive any appropriate warnings.
            if (!MoveForwardToPage(_pages.Count - 1) || !ValidatePage(_selectedPage))
            {
                return;
            }

            // Parallel execution would be preferable, but would make it harder to pinpoint exceptions.
            for (var i = 0; i < _pages.Count; i++)
            {
                var page = _pages[i];
                // Disabled pages are skipped, so pages switched off by the preset do no finishing
                // work.
                if (page.IsEnabled)
                {
                    var pageTask = page.FinishingAsync();
                    try
                    {
                        await pageTask;
                    }
                    catch (Exception)
                    {
                        // The failing page becomes selected, so the user lands on it.
                        _selectedPageIndex = i;
                        SelectedPage = page;
                        // A single inner exception is rethrown as is. With several, Wait rethrows
                        // the whole AggregateException, the type that ViewErrorDetailsCommand
                        // accepts. Either way, the loop ends and nothing is committed.
                        if (pageTask.Exception.InnerExceptions.Count == 1)
                        {
                            throw;
                        }

                        // This allows the user to see the page with the error as soon as any exception
                        // occurs while still seeing all exceptions in the AggregateException upon finish.
                        pageTask.Wait();
                    }
                }
            }

            // Result and DialogResult change only when the commit reports success; otherwise the
            // wizard stays open with its result unchanged.
            if (await Configuration.CommitAsync(allowServerRestart: true))
            {
                Result = SetupResult.Completed;
                DialogResult = true;
            }
        }

        private void DoViewErrorDetails(AggregateException ex)
        {
            MainViewModelMessages.ShowConfigurationErrors.Send(new AggregateExceptionErrorsViewModel(ex));
        }

        /// <summary>
        /// Steps forward one enabled page at a time. It validates the active page before leaving it
        /// and activates each page it reaches. It stops at the first page that fails, which is left
        /// selected so the user sees its errors. For example, from 1 to 4 with page 3 failing, it
        /// activates 2 and then 3, stops on 3 and returns false. Only the final page goes through
        /// the SelectedPage setter, so intermediate pages are not marked visible.
        /// </summary>
        private bool MoveForwardToPage(int index)
        {
            if (index == _selectedPageIndex)
            {
                return true;
            }

            var activePage = SelectedPage;
            while (activePage.CanMoveNext && ValidatePage(activePage))
            {
                do
                {
                    _selectedPageIndex++;
                    activePage = _pages[_selectedPageIndex];
                } while (!activePage.IsEnabled);
                activePage.Activating();

                if (_selectedPageIndex >= index)
                {
                    break;
                }
            }
            SelectedPage = activePage;

            return _selectedPageIndex == index;
        }

        /// <summary>
        /// Requests raised by the preset pages are honoured only when the matching wizard command
        /// could run.
        /// </summary>
        private void OnNextPageRequested(object sender, EventArgs e)
        {
            if (CanNextPage())
            {
                MoveToNextPage(visitHidden: false);
            }
        }

        private void OnPreviousPageRequested(object sender, EventArgs e)
        {
            if (CanPreviousPage())
            {
                DoPreviousPage();
            }
        }
    }
}
