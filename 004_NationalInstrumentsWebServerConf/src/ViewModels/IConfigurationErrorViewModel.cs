/*
 * Exposes one configuration error to the views as read-only properties: the description and
 * details, the file and line it points to, a resolution, three matching boolean properties, and
 * commands to browse to the file or copy the error.
 */
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// One configuration error: its message, details, file, line and resolution.
    /// </summary>
    public interface IConfigurationErrorViewModel
    {
        string Description { get; }

        string Details { get; }

        string File { get; }

        string FileName { get; }

        bool HasFile { get; }

        bool HasLine { get; }

        bool HasResolution { get; }

        int LineNumber { get; }

        string Resolution { get; }

        ICommand BrowseToFileCommand { get; }

        ICommand CopyErrorCommand { get; }
    }
}
