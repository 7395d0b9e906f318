using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// A list of configuration errors under a description.
    /// </summary>
    public interface IConfigurationErrorsViewModel
    {
        string Description { get; }

        IReadOnlyList<IConfigurationErrorViewModel> Errors { get; }
    }
}
