/*
 * The final wizard page. It snapshots the providers so their summaries can be listed, and it
 * shares the wizard's change-to-page command so entries can jump back. It enables itself because
 * the wizard uses the last page as the finish target.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup.Preset;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class SummaryPageViewModel : PageViewModel
    {
        public SummaryPageViewModel(IEnumerable<IPageProviderViewModel> providers, ICommand changeToPageCommand)
            : base(Properties.Resources.SummaryPage)
        {
            ChangeToPageCommand = changeToPageCommand;
            Providers = providers.ToArray();
            IsEnabled = true;
        }

        public ICommand ChangeToPageCommand { get; }

        public IReadOnlyList<IPageProviderViewModel> Providers { get; }
    }
}
