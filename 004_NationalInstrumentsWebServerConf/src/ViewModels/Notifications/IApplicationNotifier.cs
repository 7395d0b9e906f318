using NationalInstruments.Web.ServerConfiguration.Models;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// What the view models tell the application: a changed model, an issue that blocks the
    /// commit, a busy session.
    /// </summary>
    public interface IApplicationNotifier
    {
        void OnModelChanged(StoreTypes stores, bool serverRestartRequired);

        ICommitIssueHandle CreateCommitIssue(CommitIssue issue, StoreTypes stores);

        IBusyHandle BeginBusySession(BusyAction initialAction);
    }
}
