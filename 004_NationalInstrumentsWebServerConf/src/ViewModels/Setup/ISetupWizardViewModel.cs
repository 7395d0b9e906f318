/*
 * Setup wizard contract: its ordered pages and selected page, navigation and help commands, and
 * the dialog result and setup result it ends with; PropertyChanged lets bindings follow them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using AsyncCommand;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// The setup wizard: its pages, navigation and result.
    /// </summary>
    public interface ISetupWizardViewModel : INotifyPropertyChanged
    {
        IMainWindowViewModel Configuration { get; }

        bool? DialogResult { get; }

        IReadOnlyList<IPageViewModel> Pages { get; }

        SetupResult Result { get; }

        IPageViewModel SelectedPage { get; }

        ICommand CloseWizardCommand { get; }

        ICommand LaunchHelpCommand { get; }

        ICommand PreviousPageCommand { get; }

        ICommand NextPageCommand { get; }

        ICommand ChangeToPageCommand { get; }

        ICommand ViewErrorDetailsCommand { get; }

        /// <summary>
        /// The only asynchronous command here, so finishing can be awaited while the other commands
        /// run synchronously.
        /// </summary>
        IAsyncCommand FinishAsyncCommand { get; }

        bool MoveToNextPage(bool visitHidden);
    }
}
