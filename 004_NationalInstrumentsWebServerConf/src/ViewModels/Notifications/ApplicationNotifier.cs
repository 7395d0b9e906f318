using NationalInstruments.Web.ServerConfiguration.Models;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications
{
    /// <summary>
    /// An mechanism for notifying various parties throughout the application that 
    /// various information events have occurred, like if the model has changed.
    /// </summary>
    internal class ApplicationNotifier : IApplicationNotifier
    {
        /// <summary>
        /// These stacks hold the nesting order of the handles. Only the top handle may end its
        /// state, and handles that close below it are popped later.
        /// </summary>
        private readonly Stack<BusyHandle> _activeHandles;
        private readonly Stack<CommitIssueHandle> _issueHandles;

        public ApplicationNotifier()
        {
            _activeHandles = new Stack<BusyHandle>();
            _issueHandles = new Stack<CommitIssueHandle>();
        }

        #region IApplicationNotifier implementations

        /// <summary>
        /// Event raised when the model has changed.
        /// </summary>
        public event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>
        /// Raise the <see cref="ModelChanged"/> when a model is modified.
        /// </summary>
        public void OnModelChanged(StoreTypes stores, bool serverRestartRequired)
        {
            ModelChanged?.Invoke(this, new ModelChangedEventArgs(stores, serverRestartRequired));
        }

        /// <summary>
        /// Create and return a new handle that can be used to notify the application that issues occurred on the commit.
        /// </summary>
        /// <returns>A new handle to notify on commit issues.</returns>
        public ICommitIssueHandle CreateCommitIssue(CommitIssue issue, StoreTypes stores)
        {
            return new CommitIssueHandle(this, issue, stores);
        }

        /// <summary>
        /// Create and return a new handle that can be used to notify the application that it is busy.
        /// </summary>
        /// <returns>A new handle to notify on busy status.</returns>
        public IBusyHandle BeginBusySession(BusyAction initialAction)
        {
            return new BusyHandle(this, initialAction);
        }

        /// <summary>
        /// Event raised when the notifier enters the busy state.
        /// </summary>
        public event EventHandler BusyStarted;

        /// <summary>
        /// Event raised when the 'Busy Action' of the application changes.
        /// </summary>
        public event EventHandler<BusyActionChangedEventArgs> BusyActionChanged;

        /// <summary>
        /// Event raised when the notifier returns to a non-busy state.
        /// </summary>
        public event EventHandler BusyStopped;

        /// <summary>
        /// Event raised when we enter a busy state. Notifies observers that we entered a busy state.
        /// </summary>
        protected void OnBusyStarted()
        {
            BusyStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when our busy status fundamentally changes. Notifies observers what 
        /// the application is busy doing.
        /// </summary>
        /// <param name="action">Current high-level activity.</param>
        protected void OnBusyStatusChanged(BusyAction action)
        {
            BusyActionChanged?.Invoke(this, new BusyActionChangedEventArgs(action));
        }

        /// <summary>
        /// Event raised when we exit the busy state. Notifies observers that all of the application's
        /// subsystems are currently idle. 
        /// </summary>
        protected void OnBusyStopped()
        {
            BusyStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handle a change in the busy action. Changes in the busy action maintain a stack of
        /// actions that reflect nested busy statuses posted via the handle.
        /// </summary>
        /// <param name="handle">Handle posting the busy status change.</param>
        /// <param name="action">Action posted to the notifier via the handle.</param>
        private void ReportBusyActionChange(BusyHandle handle, BusyAction action)
        {
            // we're leaving the busy state, walk the stack
            // until we're making a meaningful change, or have an empty stack
            if (BusyAction.NoAction == action)
            {
                // only the handle on top of the stack can leave the busy state
                if (_activeHandles.Count == 0 || !ReferenceEquals(_activeHandles.Peek(), handle))
                {
                    // A handle closing while it is not on top is left on the stack with NoAction.
                    // It is removed once the handles above it close.
                    return;
                }

                // Pops the closing handle and any handles beneath it that had already closed out
                // of order. The first handle still busy becomes the current action.
                while (_activeHandles.Count > 0 && BusyAction.NoAction == _activeHandles.Peek().Action)
                {
                    _activeHandles.Pop();
                }

                // if we have busy handles still active, it means they've
                // posted changes earlier that weren't actually a 'startup' action, i.e.
                // we were already busy and had already raised the current action. Restore
                // the state to whatever the most recent action is.
                if (_activeHandles.Count > 0)
                {
                    OnBusyStatusChanged(_activeHandles.Peek().Action);
                }

                // nothing left, we are no longer busy
                else
                {
                    OnBusyStatusChanged(BusyAction.NoAction);
                    // Listeners see the NoAction action change before BusyStopped.
                    OnBusyStopped();
                }
            }
            // we're entering the busy state, stay busy and push us
            // onto the stack
            else
            {
                // Every action change pushes the handle again, so one handle can appear on the
                // stack several times. Example: begin Load, then SetAction Save, gives two
                // entries, and the handle is cleared when its Action reads NoAction during the
                // pop.
                _activeHandles.Push(handle);
                // BusyStarted is raised only on the transition from an empty stack, and it comes
                // before the first action change.
                if (_activeHandles.Count == 1)
                {
                    // about to go from resting to busy
                    OnBusyStarted();
                }

                // notify any observers of busy action changes
                OnBusyStatusChanged(action);
            }
        }

        /// <inheritdoc />
        public event EventHandler<CommitIssueChangedEventArgs> CommitIssueChanged;

        /// <inheritdoc />
        public event EventHandler CommitIssuesResolved;
        #endregion

        #region Helper methods
        /// <summary>
        /// Event raised when the current commit has an issue.
        /// </summary>
        protected void OnCommitIssueChanged(CommitIssue issue, StoreTypes stores)
        {
            CommitIssueChanged?.Invoke(this, new CommitIssueChangedEventArgs(issue, stores));
        }

        /// <summary>
        /// Event raised when the current commit no longer has any issues.
        /// </summary>
        protected void OnCommitIssuesResolved()
        {
            CommitIssuesResolved?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Helper Classes

        /// <summary>
        /// Helper class for reporting busy presence to the containing notifier object.
        /// </summary>
        private sealed class BusyHandle : IBusyHandle
        {
            private readonly ApplicationNotifier _notifier;
            private BusyAction _action;
            private bool _disposed;

            /// <summary>
            /// Create a new instance of <see cref="BusyHandle"/>.
            /// </summary>
            /// <param name="notifier">The notifier this handle reports to.</param>
            /// <param name="initialAction">Immediately set the given action on the notifier.</param>
            public BusyHandle(ApplicationNotifier notifier, BusyAction initialAction)
            {
                _notifier = notifier;
                _disposed = false;

                _action = initialAction;
                // An initial NoAction handle is never pushed. Its Action setter then ignores all
                // later changes, so SetAction and Close do nothing for it.
                _notifier.ReportBusyActionChange(this, initialAction);
            }

            public BusyAction Action
            {
                get => _action;
                private set
                {
                    // a handle that never entered the busy state was never put on the stack,
                    // so it can't post any further changes
                    if (_action != BusyAction.NoAction)
                    {
                        _action = value;
                        _notifier.ReportBusyActionChange(this, value);
                    }
                }
            }

            /// <inheritdoc />
            public void SetAction(BusyAction action)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                // this action will only be raised if we're already in the busy state,
                // you can't post NoAction once you've posted a real action. we'll resume whatever
                // state you left off at
                Action = action;
            }

            /// <inheritdoc />
            public void Close()
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                // we must pop ourselves off the notifier's stack, raise change
                Action = BusyAction.NoAction;
            }

            /// <inheritdoc />
            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                Close();
                // _disposed is set after Close, so Close's own disposed check passes the first
                // time. A second Dispose returns quietly, while a second Close after Dispose
                // throws.
                _disposed = true;
            }
        }
        #endregion

        #region Helper Classes

        /// <summary>
        /// Helper class for reporting commit issues to the containing notifier object.
        /// </summary>
        private sealed class CommitIssueHandle : ICommitIssueHandle
        {
            private readonly ApplicationNotifier _notifier;
            private bool _disposed;

            /// <summary>
            /// Gets the current issue associated with this handle.
            /// </summary>
            public CommitIssue Issue { get; private set; }

            /// <summary>
            /// Gets the type of store this handle is associated with.
            /// </summary>
            public StoreTypes StoreTypes { get; }

            /// <summary>
            /// Gets a flag that indicates whether or not the handle should be removed from the
            /// application notifier's handle stack.
            /// </summary>
            public bool IsClosed
            {
                get;
                private set;
            }

            /// <summary>
            /// Create a new instance of <see cref="CommitIssueHandle"/>.
            /// </summary>
            /// <param name="notifier">The notifier this handle reports to.</param>
            /// <param name="initialIssue">Immediately set the given issue on the notifier.</param>
            /// <param name="stores">The type of stores involved in the commit.</param>
            public CommitIssueHandle(ApplicationNotifier notifier, CommitIssue initialIssue, StoreTypes stores)
            {
                _notifier = notifier;
                _disposed = false;

                Issue = initialIssue;
                StoreTypes = stores;
                // Reported from the constructor, so creating the handle raises CommitIssueChanged
                // right away.
                _notifier.ReportCommitIssueChange(this);
            }

            /// <inheritdoc />
            public void SetIssue(CommitIssue issue)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                Issue = issue;

                // Every SetIssue pushes the handle again. The stack can hold the same handle
                // several times, and the union of stores is unaffected by duplicates.
                _notifier.ReportCommitIssueChange(this);
            }

            /// <inheritdoc />
            public void Close()
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                // IsClosed is set before reporting, so the pop loop can remove this handle, along
                // with handles below it that closed earlier.
                IsClosed = true;

                _notifier.ReportCommitIssueResolved(this);
            }

            /// <inheritdoc />
            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                Close();
                _disposed = true;
            }
        }

        #endregion
        #region Commit issue helpers

        /// <summary>
        /// This is the union of StoreTypes flags over every issue handle still on the stack.
        /// Handles that are closed but not yet popped are included too.
        /// </summary>
        private StoreTypes GetStoresWithIssues()
        {
            var stores = StoreTypes.None;
            foreach (var handle in _issueHandles)
            {
                stores |= handle.StoreTypes;
            }
            return stores;
        }

        /// <summary>
        /// Handle a change in the commit issue. Commit issues maintain a stack of
        /// issues that reflect nested issues posted via the handle.
        /// </summary>
        /// <param name="handle">Handle posting the commit issue change.</param>
        private void ReportCommitIssueChange(CommitIssueHandle handle)
        {
            _issueHandles.Push(handle);
            OnCommitIssueChanged(handle.Issue, GetStoresWithIssues());
        }

        /// <summary>
        /// Handle a resolved commit issue. Commit issues maintain a stack of
        /// issues that reflect nested issues posted via the handle.
        /// </summary>
        /// <param name="handle">Handle posting the resolved commit issue.</param>
        private void ReportCommitIssueResolved(CommitIssueHandle handle)
        {
            // only the handle on top of the stack can resolve issues
            if (_issueHandles.Count == 0 || !ReferenceEquals(_issueHandles.Peek(), handle))
            {
                // A non-top handle that closes stays on the stack, flagged closed, until the
                // handles above it are resolved.
                return;
            }

            // Duplicate entries of one handle all read IsClosed, so the loop removes every one of
            // them together.
            while (_issueHandles.Count > 0 && _issueHandles.Peek().IsClosed)
            {
                _issueHandles.Pop();
            }

            // raise a new issue event for the most recent issue
            if (_issueHandles.Count > 0)
            {
                OnCommitIssueChanged(_issueHandles.Peek().Issue, GetStoresWithIssues());
            }

            // no more issues
            else
            {
                // Raised only when the stack becomes empty; otherwise listeners get the next issue
                // still open.
                OnCommitIssuesResolved();
            }
        }
        #endregion

    }
}
