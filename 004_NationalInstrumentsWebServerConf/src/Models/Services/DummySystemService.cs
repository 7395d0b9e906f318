/*
 * Stands in for a service that could not be found, reporting the stored load error and a status
 * that is always Disabled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    /// <summary>
    /// A service that has no actual backing on the system: can only be disabled, all controls fail.
    /// </summary>
    internal class DummySystemService : ISystemService
    {
        private readonly ILoadError _error;

        public DummySystemService(ILoadError error)
        {
            _error = error;
        }

        /// <summary>
        /// Subscriptions are discarded because the status never changes.
        /// </summary>
        public event EventHandler StatusChanged
        {
            add { }
            remove { }
        }

        public bool IsEnabled { get; set; }

        public bool IsReadOnly => false;

        public ServiceStatus Status => ServiceStatus.Disabled;

        public Task CommitAsync()
        {
            return Task.CompletedTask;
        }

        public Task CommitDefaultsAsync()
        {
            return Task.CompletedTask;
        }

        public IEnumerable<ILoadError> Load()
        {
            this.IsEnabled = false;
            // Each Load resets IsEnabled and returns the same single error.
            return new[] { _error };
        }

        public Task ControlAsync(ServiceControlModes modes, CancellationToken token)
        {
            // The load error becomes the inner exception only when it is an Exception; otherwise
            // the inner exception is null.
            return Task.FromException(
                new InvalidOperationException(
                    Properties.Resources.ServerControlUnavailableError, _error as Exception));
        }

        public void RefreshState()
        {
        }
    }
}
