using NationalInstruments.Web.ServerConfiguration.Models;
using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// EventArgs for the <see cref="ApplicationNotifier.CommitIssueChanged"/> event.
    /// </summary>
    internal class CommitIssueChangedEventArgs : EventArgs
    {
        public CommitIssueChangedEventArgs(CommitIssue issue, StoreTypes stores)
        {
            // stores is the union over all open issues, not only the stores of this issue.
            Issue = issue;
            StoreTypes = stores;
        }

        /// <summary>
        /// Gets the current commit issue.
        /// </summary>
        public CommitIssue Issue { get; }

        /// <summary>
        /// Gets the stores that have issues.
        /// </summary>
        public StoreTypes StoreTypes { get; }
    }
}
