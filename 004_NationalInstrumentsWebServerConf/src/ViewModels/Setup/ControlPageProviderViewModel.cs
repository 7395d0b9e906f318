/*
 * Adds no wizard pages and contributes one summary line, chosen once at construction: a restart
 * notice if the server is already running, otherwise a start notice. Custom mode and every preset
 * simply mark the server as enabled.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class ControlPageProviderViewModel : ViewModel, IPageProviderViewModel
    {
        private readonly IServerControlViewModel _data;


        public ControlPageProviderViewModel(IServerControlViewModel data)
        {
            _data = data;
            Pages = Enumerable.Empty<IPageViewModel>();

            // The summary is fixed here and does not follow later changes to the running state.
            if (data.IsServerRunning)
            {
                FinishSummary = new SummaryEntry[] 
                {
                    new SummaryEntry(Resources.ControlPageSummaryRestart), 
                }; 
            }
            else
            {
                FinishSummary = new SummaryEntry[]
                {
                    new SummaryEntry(Resources.ControlPageSummaryStart), 
                }; 
            }
        }


        public IEnumerable<SummaryEntry> FinishSummary { get; }

        public IEnumerable<IPageViewModel> Pages { get; }


        public void ConfigureCustomMode()
        {
            _data.IsServerEnabled = true;
        }

        public void SelectPreset(PresetType preset)
        {
            _data.IsServerEnabled = true;
        }
    }
}
