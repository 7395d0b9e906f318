/*
 * A store for the server's system service: it reports a status with a change event and is started
 * or stopped through ControlAsync with ServiceControlModes flags.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    /// <summary>
    /// The system service that runs the server.
    /// </summary>
    public interface ISystemService : IStore
    {
        event EventHandler StatusChanged;

        bool IsEnabled { get; set; }

        ServiceStatus Status { get; }

        Task ControlAsync(ServiceControlModes modes, CancellationToken token);

        void RefreshState();
    }
}
