using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The configuration summary: one row per settings area.
    /// </summary>
    public interface IConfigurationSummaryViewModel
    {
        IReadOnlyList<IConfigurationSummaryItem> Rows { get; }
    }
}
