/*
 * Drives a Windows service through ServiceController: it reads and writes the start type, starts,
 * stops or kills the service, and polls its state into a ServiceStatus that raises StatusChanged
 * on each change. Load must run first. It reads the status and start type, locks the status at
 * Disabled for a disabled service, and reconciles the result with the configuration summary.
 * Changes to IsEnabled are only remembered until CommitAsync applies them through the native
 * ChangeServiceConfig call. Start and stop poll every 250 ms for up to a minute, and a start that
 * ends in Stopped reports what the service wrote to a temporary startup log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    internal sealed class WindowsService : ISystemService, IDisposable
    {
        private static readonly TimeSpan ServiceControlTimeout = TimeSpan.FromMinutes(1);

        /// <summary>
        /// The polling interval in milliseconds; with the one-minute timeout it allows about 240
        /// polls.
        /// </summary>
        private const int StatusPollInterval = 250;

        private bool _enabled;
        
        /// <summary>
        /// While set, UpdateStatus leaves Status alone, so a disabled service keeps showing
        /// Disabled rather than Stopped; Load sets it and a successful config commit clears it.
        /// </summary>
        private bool _statusLocked;

        /// <summary>
        /// Set only when IsEnabled actually changes value and cleared by Load, so CommitAsync skips
        /// the native call when nothing was edited.
        /// </summary>
        private bool _configChanged;

        private ServiceStatus _status;

        private readonly ServiceController _controller;

        private readonly IConfigurationSummaryStore _summary;
        
        // Log file to use for startup log. Makes sure it doesn't match the name of the daily log files.
        private const string StartupLogName = "startup.log";

        public WindowsService(string serviceName, IConfigurationSummaryStore summary)
        {
            // Thrown before the controller is built: Mono finalizes a half-built ServiceController,
            // and its Dispose then throws on the finalizer thread, which ends the process.
            _controller = new ServiceController(serviceName ?? throw new ArgumentNullException(nameof(serviceName)));
            // The summary may be null, in which case Load skips the consistency check.
            _summary = summary;
        }

        public event EventHandler StatusChanged;

        public bool IsEnabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    _configChanged = true;
                }
            }
        }

        public bool IsReadOnly => false;

        public ServiceStatus Status
        {
            get => _status;
            // Raising StatusChanged only on a real change keeps repeated polls from firing the
            // event.
            private set
            {
                if (_status != value)
                {
                    _status = value;
                    this.OnStatusChanged();
                }
            }
        }

        public void RefreshState()
        {
            this.UpdateStatus();
        }

        public async Task ControlAsync(ServiceControlModes modes, CancellationToken token)
        {
            const ServiceControlModes controlModes =
                ServiceControlModes.StopServer | ServiceControlModes.StartServer | ServiceControlModes.Force;

            // Only the stop, start and force bits count, and they must match one of three
            // combinations exactly; any other mix, such as StopServer with Force, does nothing.
            switch (modes & controlModes)
            {
                case ServiceControlModes.StopServer:
                    await this.StopAsync(token).ConfigureAwait(false);
                    return;

                case ServiceControlModes.StartServer:
                    await this.StartAsync(token).ConfigureAwait(false);
                    return;

                case controlModes:
                    // Force stop server first
                    await this.TerminateAsync(token).ConfigureAwait(false);
                    // TerminateAsync has already waited for Stopped, so the start begins from a
                    // stopped service.
                    await this.StartAsync(token).ConfigureAwait(false);
                    return;
            }
        }

        public IEnumerable<ILoadError> Load()
        {
            // The lock is cleared first so UpdateStatus can read the real state; it is set again
            // below only for a disabled service.
            _statusLocked = false;
            try
            {
                this.UpdateStatus();
                // Any start type other than Disabled, manual start included, counts as enabled.
                this.IsEnabled = _controller.StartType != ServiceStartMode.Disabled;
            }
            catch (Exception e) when (e is Win32Exception || e is InvalidOperationException)
            {
                // Only Win32 and invalid-operation errors become a load error; other exceptions
                // propagate.
                return new[]
                {
                    new HtParseException(Properties.Resources.ServiceLoadError, e)
                };
            }

            if (!_enabled)
            {
                this.Status = ServiceStatus.Disabled;
                _statusLocked = true;
            }

            // Cleared after the reads above, so loading alone never marks the configuration as
            // changed; the summary override below does mark it.
            _configChanged = false;

            // If the configuration summary disagrees with the service's enabled state, the summary wins
            // and a warning explaining the mismatch is reported.
            if (_summary != null && _summary.IsServerEnabled != _enabled)
            {
                // Setting IsEnabled here sets _configChanged, so the next commit writes the
                // summary's value to the service. _enabled already holds the summary's value when
                // read below, so a summary that says enabled selects the unexpectedly-disabled
                // texts.
                this.IsEnabled = _summary.IsServerEnabled;
                return new[]
                {
                    new HtParseException(
                        _enabled
                            ? Properties.Resources.ServiceUnexpectedlyDisabledWarning
                            : Properties.Resources.ServiceUnexpectedlyEnabledWarning,
                        resolution: _enabled
                            ? Properties.Resources.ServiceUnexpectedlyDisabledResolution
                            : Properties.Resources.ServiceUnexpectedlyEnabledResolution)
                };
            }

            return Enumerable.Empty<ILoadError>();
        }

        public Task CommitAsync()
        {
            if (!_configChanged)
            {
                return Task.CompletedTask;
            }

            return this.UpdateConfigAsync();
        }

        public Task CommitDefaultsAsync()
        {
            // Defaults mean disabled; the commit still runs only if _configChanged is set, by this
            // change or an earlier one.
            this.IsEnabled = false;
            return this.CommitAsync();
        }

        private async Task UpdateConfigAsync()
        {
            try
            {
                // A service that is being disabled is stopped before its start type changes.
                if (!this.IsEnabled)
                {
                    await this.StopAsync(CancellationToken.None).ConfigureAwait(false);
                }

                using (var handle = _controller.ServiceHandle)
                {
                    // Enabled maps to automatic start, so a service that was set to manual becomes
                    // automatic on commit.
                    var type = _enabled ? NativeMethods.ServiceStartType.AutomaticStart : NativeMethods.ServiceStartType.Disabled;
                    // uint.MaxValue is the Win32 no-change value for service type and error
                    // control, and the null and zero arguments leave the other settings as they
                    // are, so only the start type changes.
                    var result = NativeMethods.ChangeServiceConfig(
                        handle.DangerousGetHandle(),
                        uint.MaxValue,
                        type,
                        uint.MaxValue,
                        null,
                        null,
                        IntPtr.Zero,
                        null,
                        null,
                        null,
                        null);

                    if (!result)
                    {
                        throw new Win32Exception();
                    }

                    // Clearing the lock lets polling replace Disabled with the real state after
                    // the service is enabled.
                    _statusLocked = false;
                }
            }
            catch (Exception e)
            {
                // Every failure, including one from stopping, is rethrown as a Win32Exception with
                // the commit error message and the original as the inner exception.
                throw new Win32Exception(Properties.Resources.ServiceCommitError, e);
            }
        }

        public void Dispose()
        {
            _controller.Dispose();
        }

        public async Task StopAsync(CancellationToken token)
        {
            _controller.Refresh();
            if (_controller.Status == ServiceControllerStatus.Stopped)
            {
                this.UpdateStatus(false);
                return;
            }

            // A service that is still starting is first waited on until Running; if the start
            // fails and it ends Stopped, the exception is swallowed and the stop counts as done.
            if (_controller.Status == ServiceControllerStatus.StartPending)
            {
                this.UpdateStatus(false);
                try
                {
                    await this.WaitForStatusAsync(ServiceControllerStatus.Running, token, null, true).ConfigureAwait(false);
                }
                catch (InvalidOperationException)
                when (_controller.Status == ServiceControllerStatus.Stopped)
                {
                    return; // Service didn't start and has been marked as stopped
                }
            }

            if (_controller.Status == ServiceControllerStatus.Running)
            {
                // Cancellation is checked only before the stop is sent; after that, only the wait
                // honours the token.
                token.ThrowIfCancellationRequested();
                this.Status = ServiceStatus.Stopping;
                await Task.Run(_controller.Stop).ConfigureAwait(false);
            }

            // Also reached in other states such as Paused, where no stop is sent and the wait runs
            // until Stopped or the one-minute timeout.
            await this.WaitForStatusAsync(ServiceControllerStatus.Stopped, token).ConfigureAwait(false);
        }

        public async Task StartAsync(CancellationToken token)
        {
            _controller.Refresh();
            if (_controller.Status == ServiceControllerStatus.Running)
            {
                this.UpdateStatus(false);
                return;
            }

            // A service that is stopping is allowed to finish before it is started again.
            if (_controller.Status == ServiceControllerStatus.StopPending)
            {
                this.UpdateStatus(false);
                await this.WaitForStatusAsync(ServiceControllerStatus.Stopped, token).ConfigureAwait(false);
            }

            Stream logFile = null;
            try
            {
                if (_controller.Status == ServiceControllerStatus.Stopped)
                {
                    token.ThrowIfCancellationRequested();
                    this.Status = ServiceStatus.Starting;
                    using (var globalConfig = new SharedModels.GlobalServerConfiguration())
                    {
                        // Use a log file that will delete itself on close.
                        var logPath = Path.Combine(globalConfig.ReadLogPath(), StartupLogName);
                        // Read, write and delete sharing let the service open and write the same
                        // file while this handle is held; the file is removed when the handle is
                        // disposed in finally.
                        logFile = new FileStream(
                            logPath,
                            FileMode.Create,
                            FileAccess.ReadWrite,
                            FileShare.Read | FileShare.Write | FileShare.Delete,
                            4096,
                            FileOptions.DeleteOnClose);

                        // The path is handed to the service in its start arguments; this handle is
                        // what WaitForStatusAsync reads if the service stops during start-up.
                        await Task.Run(() => _controller.Start(new[] { "-E", logPath })).ConfigureAwait(false);
                    }
                }

                // Also reached when the service was in another state, in which case logFile is
                // null and a failure carries no log text.
                await this.WaitForStatusAsync(ServiceControllerStatus.Running, token, logFile, true).ConfigureAwait(false);
            }
            finally
            {
                logFile?.Dispose();
            }
        }
        
        public Task TerminateAsync(CancellationToken token)
        {
            try
            {
                // GetProcess returns null when the service is stopped or its process cannot be
                // confirmed; nothing is killed then, but the wait still runs.
                using (var process = this.GetProcess())
                {
                    try
                    {
                        if (process != null)
                        {
                            this.Status = ServiceStatus.Stopping;
                            // Kill throws InvalidOperationException when the process has already
                            // exited; that is ignored because the wait below then sees Stopped.
                            process.Kill();
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from querying the service come back in a faulted task rather than as a
                // throw.
                return Task.FromException(e);
            }

            return this.WaitForStatusAsync(ServiceControllerStatus.Stopped, token);
        }

        private Process GetProcess()
        {
            using (var handle = _controller.ServiceHandle)
            {
                NativeMethods.SERVICE_STATUS_PROCESS status = new NativeMethods.SERVICE_STATUS_PROCESS();
                var result = NativeMethods.QueryServiceStatusEx(
                    handle,
                    NativeMethods.SC_STATUS_TYPE.PROCESS_INFO,
                    ref status,
                    (uint)Marshal.SizeOf(status),
                    out _);
                if (!result)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                if (status.dwCurrentState == NativeMethods.SERVICE_STATE.STOPPED)
                {
                    return null;
                }

                // The service may stop and another process may start with the same id before GetProcessById
                // returns, so the service status is queried again afterwards to confirm the process still belongs
                // to the service.
                Process process;
                try
                {
                    process = Process.GetProcessById((int)status.dwProcessId);
                }
                catch (ArgumentException)
                {
                    // Process doesn't exist
                    return null;
                }

                try
                {
                    // Check we still have the same service/process
                    var result2 = NativeMethods.QueryServiceStatusEx(
                        handle,
                        NativeMethods.SC_STATUS_TYPE.PROCESS_INFO,
                        ref status,
                        (uint)Marshal.SizeOf(status),
                        out _);
                    if (!result2)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    if (status.dwCurrentState == NativeMethods.SERVICE_STATE.STOPPED ||
                        status.dwProcessId != process.Id)
                    {
                        // Service is stopped, or changed process
                        return null;
                    }

                    var retVal = process;
                    process = null; // Don't dispose it
                    return retVal;
                }
                finally
                {
                    // Disposes the process only when it is not returned; the caller owns a
                    // returned process and disposes it.
                    process?.Dispose();
                }
            }
        }

        /// <summary>
        /// Polls until the controller reaches the requested status. With checkForStopped, landing
        /// on Stopped while waiting for another status throws, with the trimmed log text as the
        /// inner exception when there is any; the reader leaves the stream open. Passing the
        /// one-minute limit throws TimeoutException, and cancellation comes from Task.Delay.
        /// </summary>
        private async Task WaitForStatusAsync(ServiceControllerStatus status, CancellationToken token, Stream logFile = null, bool checkForStopped = false)
        {
            var startTime = DateTime.UtcNow;
            for (;;)
            {
                this.UpdateStatus();
                if (_controller.Status == status)
                {
                    return;
                }

                if (checkForStopped && _controller.Status == ServiceControllerStatus.Stopped)
                {
                    string log = null;
                    if (logFile != null)
                    {
                        using (var reader = new StreamReader(logFile, Encoding.UTF8, true, 1024, true))
                        {
                            log = await reader.ReadToEndAsync();
                            log = log.Trim();
                        }
                    }
                    throw new InvalidOperationException(Properties.Resources.ServerFailedToStartError, string.IsNullOrEmpty(log) ? null : new InvalidOperationException(log));
                }

                if (DateTime.UtcNow - startTime > ServiceControlTimeout)
                {
                    throw new System.TimeoutException();
                }

                await Task.Delay(StatusPollInterval, token).ConfigureAwait(false);
            }
        }

        private void UpdateStatus(bool needRefresh = true)
        {
            // While locked, the status stays Disabled and the controller is not even refreshed.
            if (_statusLocked)
            {
                return;
            }

            if (needRefresh)
            {
                _controller.Refresh();
            }

            // Paused and other states are not mapped and leave Status unchanged.
            switch (_controller.Status)
            {
                case ServiceControllerStatus.Running:
                    this.Status = ServiceStatus.Running;
                    break;

                case ServiceControllerStatus.StartPending:
                    this.Status = ServiceStatus.Starting;
                    break;

                case ServiceControllerStatus.Stopped:
                    this.Status = ServiceStatus.Stopped;
                    break;

                case ServiceControllerStatus.StopPending:
                    this.Status = ServiceStatus.Stopping;
                    break;
            }
        }

        private void OnStatusChanged()
        {
            this.StatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
