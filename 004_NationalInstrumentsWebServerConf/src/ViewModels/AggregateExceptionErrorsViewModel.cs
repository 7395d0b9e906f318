/*
 * Turns an AggregateException into displayable error entries, one for each exception left after
 * flattening, plus a summary description. Each entry shows its exception's own message as the
 * description and the innermost cause's message as the details, never has a file, line or
 * resolution, and can copy its text to the clipboard.
 */
using GalaSoft.MvvmLight.CommandWpf;
using NationalInstruments.Web.ServerConfiguration.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// A class that represents an <see cref="AggregateException" /> that can be displayed in the UI.
    /// </summary>
    internal class AggregateExceptionErrorsViewModel : IConfigurationErrorsViewModel
    {
        public AggregateExceptionErrorsViewModel(AggregateException ex)
        {
            // Flatten unwraps nested AggregateExceptions, so each leaf exception gets its own
            // entry instead of one entry per wrapper.
            var exceptions = ex.Flatten().InnerExceptions;
            var errors = new List<ExceptionErrorViewModel>(exceptions.Count);
            foreach (var inner in exceptions)
            {
                errors.Add(new ExceptionErrorViewModel(inner));
            }

            Errors = errors;
            // One error lends its own message as the title; zero or two or more errors use the
            // generic multiple-errors text.
            Description = (errors.Count == 1) ? errors[0].Description : Resources.MultipleErrorsTitle;
        }

        public string Description { get; }

        public IReadOnlyList<IConfigurationErrorViewModel> Errors { get; }

        private class ExceptionErrorViewModel : IConfigurationErrorViewModel
        {
            private bool _hasInner;

            public ExceptionErrorViewModel(Exception ex)
            {
                var inner = ex;
                // Follows the chain to the innermost cause; for A wrapping B wrapping C,
                // Description is A's message and Details is C's. With no inner exception, both are
                // the same message and _hasInner stays false.
                while (inner.InnerException != null)
                {
                    _hasInner = true;
                    inner = inner.InnerException;
                }

                Description = ex.Message;
                Details = inner.Message;
            }

            public string Description { get; }

            public string Details { get; }

            public string File => null;

            public string FileName => null;

            public bool HasFile => false;

            public bool HasLine => false;

            public bool HasResolution => false;

            public int LineNumber => 0;

            public string Resolution => null;

            public ICommand BrowseToFileCommand => null;

            public ICommand CopyErrorCommand => new RelayCommand(DoCopyError);

            private void DoCopyError()
            {
                // Copy both the overall error and the cause if the exception had a chained inner exception.
                Clipboard.SetText(_hasInner ? Description + "\n" + Details : Details);
            }
        }
    }
}
