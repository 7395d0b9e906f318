/*
 * Stands in for a firewall rule that could not be reached. Load clears both flags and reports the
 * stored error, while commits do nothing and complete at once, so changes to the properties stay
 * only in memory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Remote
{
    internal class DummyFirewallRule : ISystemFirewallRule
    {
        private readonly ILoadError _error;

        public DummyFirewallRule(ILoadError error)
        {
            _error = error;
        }

        public bool IsEnabled { get; set; }

        public bool IsReadOnly => false;

        public bool IsPublicAllowed { get; set; }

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
            this.IsEnabled = this.IsPublicAllowed = false;
            return new[] { _error };
        }
    }
}
