/*
 * Turns load errors into rows for the error dialog. Each row has the message and the innermost
 * exception's message, the file and line, and a resolution. Two commands copy the text and open
 * Explorer at the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// The errors found while loading the configuration, one row each.
    /// </summary>
    internal sealed class LoadErrorsViewModel : IConfigurationErrorsViewModel
    {
        /// <param name="errors">The load errors.</param>
        /// <param name="configExists">As passed by the main window: true means saving writes the files and resolves the errors.</param>
        public LoadErrorsViewModel(IEnumerable<ILoadError> errors, bool configExists)
        {
            // The header is picked by configExists alone, the same for every row.
            Description = configExists ? Resources.LoadErrorsResolvedHeader : Resources.LoadErrorsHeader;
            // Null errors give an empty list; ToList fixes the rows once, at construction.
            Errors = (errors ?? Enumerable.Empty<ILoadError>()).Select(e => (IConfigurationErrorViewModel)new LoadErrorViewModel(e)).ToList();
        }

        public string Description { get; }

        public IReadOnlyList<IConfigurationErrorViewModel> Errors { get; }

        private sealed class LoadErrorViewModel : IConfigurationErrorViewModel
        {
            public LoadErrorViewModel(ILoadError error)
            {
                // Walks to the deepest exception: for error → A → B, inner stops at B and Details
                // becomes B's message. With no inner exception, Details stays null.
                var inner = error.InnerException;
                while (inner?.InnerException != null)
                {
                    inner = inner.InnerException;
                }

                Description = error.Message;
                Details = inner?.Message;
                File = error.FilePath;
                LineNumber = error.LineNumber;
                Resolution = error.Resolution;
                // Copies Description alone when there are no Details, otherwise Description and
                // Details on two lines.
                CopyErrorCommand = new RelayCommand(() => Clipboard.SetText(Details == null ? Description : Description + "\n" + Details));
                // The command is enabled only when HasFile is true, so DoBrowseToFile runs only
                // with a non-empty path.
                BrowseToFileCommand = new RelayCommand(DoBrowseToFile, () => HasFile);
            }

            public string Description { get; }

            public string Details { get; }

            public string File { get; }

            /// <summary>
            /// Null when there is no file, so views can bind it without a guard.
            /// </summary>
            public string FileName => HasFile ? Path.GetFileName(File) : null;

            public bool HasFile => !string.IsNullOrEmpty(File);

            /// <summary>
            /// LineNumber of zero or less means no line is shown.
            /// </summary>
            public bool HasLine => LineNumber > 0;

            public bool HasResolution => !string.IsNullOrEmpty(Resolution);

            public int LineNumber { get; }

            public string Resolution { get; }

            public ICommand BrowseToFileCommand { get; }

            public ICommand CopyErrorCommand { get; }

            private void DoBrowseToFile()
            {
                try
                {
                    // Builds explorer's full path from the Windows folder, not by a PATH search.
                    var explorerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe");
                    // "/select," with the quoted path opens the folder with the file highlighted;
                    // the quotes keep a path with spaces as one argument. The using disposes the
                    // Process object at once and does not wait for Explorer.
                    using (var _ = Process.Start(explorerPath, "/select,\"" + File + "\""))
                    {
                    }
                }
                catch (Exception)
                {
                    // Browsing is a convenience; a missing explorer leaves the dialog as it is.
                }
            }
        }
    }
}
