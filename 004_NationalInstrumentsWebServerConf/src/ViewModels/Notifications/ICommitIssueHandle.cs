using System;
using NationalInstruments.Web.ServerConfiguration.Models;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// An open issue that blocks the commit of its stores; disposing it closes it.
    /// </summary>
    public interface ICommitIssueHandle : IDisposable
    {
        CommitIssue Issue { get; }

        StoreTypes StoreTypes { get; }

        void SetIssue(CommitIssue issue);

        void Close();
    }
}
