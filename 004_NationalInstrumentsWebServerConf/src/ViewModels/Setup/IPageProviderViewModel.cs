using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// A setup wizard area: its pages, the summary it adds on finish, and its answer to a chosen preset.
    /// </summary>
    public interface IPageProviderViewModel
    {
        IEnumerable<SummaryEntry> FinishSummary { get; }

        IEnumerable<IPageViewModel> Pages { get; }

        void ConfigureCustomMode();

        void SelectPreset(PresetType preset);
    }
}
