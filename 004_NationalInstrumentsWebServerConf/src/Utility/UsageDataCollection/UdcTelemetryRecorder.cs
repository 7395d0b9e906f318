using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;

namespace NationalInstruments.Web.ServerConfiguration.Utility.UsageDataCollection
{
    internal sealed class UdcTelemetryRecorder : ITelemetryRecorder
    {
        private static readonly object _instanceLock = new object();
        private static UdcTelemetryRecorder _instance;

        private int _isStarted;
        private int _isStopped;

        private UdcTelemetryRecorder()
        {
        }

        public static UdcTelemetryRecorder Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    // Created lazily under the lock; Dispose clears it, so a later access creates
                    // a new recorder.
                    _instance = _instance ?? new UdcTelemetryRecorder();

                    return _instance;
                }
            }
        }

        internal static bool HasInstance => _instance != null;

        public void Start(string clientId) => StartDataLogging(clientId, null);

        public void Record(string key, string value, string uniqueIdentifier)
        {
            using (var safeValue = SafeUtf8StringHandle.AllocateHandle(value))
            {
                // The current session identifier is already sent by the Ceip service.
                // We just need to provide the session and user identifier to
                // the recording calls.
                SafeCeipNativeCall(() => NativeMethods.UDCLogUsageData(
                    key,
                    safeValue,
                    uniqueIdentifier,
                    NativeMethods.LogMessageFrequency.MediumFrequency,
                    NativeMethods.LogMessageSize.Medium));
            }
        }

        private static string GetLocationId()
        {
            using (var globalServerConfiguration = new SharedModels.GlobalServerConfiguration())
            {
                var id = globalServerConfiguration.ReadLocationID();
                if (string.IsNullOrEmpty(id))
                {
                    // Generate an ID and write it to disk in case collection is turned on in the future.
                    // Note that it will not include any information used to generate this ID (like server name); just a random GUID.
                    id = Guid.NewGuid().ToString();
                    // If the ID cannot be saved, a fixed placeholder is used so that no unsaved
                    // random ID is reported.
                    if (!globalServerConfiguration.WriteLocationID(id))
                    {
                        id = "temporary";
                    }
                }

                return id;
            }
        }

        public void Dispose()
        {
            // Interlocked.Exchange ensures UDCStop runs at most once.
            if (Interlocked.Exchange(ref _isStopped, 1) == 0)
            {
                SafeCeipNativeCall(NativeMethods.UDCStop);
            }

            lock (_instanceLock)
            {
                if (ReferenceEquals(_instance, this))
                {
                    _instance = null;
                }
            }
        }

        /// <summary>
        /// Start the client's session for the usage data collection backend (managed code).
        /// </summary>
        /// <param name="clientId">Identifier of the calling application.</param>
        /// <param name="version">The version to report, or null to use the assembly file version.</param>
        public void StartDataLogging(string clientId, string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                // Default to the assembly file version.
                version = Assembly.GetExecutingAssembly().GetCustomAttributes<AssemblyFileVersionAttribute>().FirstOrDefault()?.Version;
                if (string.IsNullOrEmpty(version))
                {
                    version = "unknown";
                }
            }
            // Interlocked.Exchange ensures that only the first call starts the session and records
            // the version.
            if (Interlocked.Exchange(ref _isStarted, 1) == 0)
            {
                // GetLocationId is called inside the guarded action, so a TypeLoadException from
                // UDCStart is also swallowed.
                SafeCeipNativeCall(() => NativeMethods.UDCStart(clientId, GetLocationId(), string.Empty, default(int)));

                // At least once per session, report a version number.
                Record("NIWS_CONFIG_VERSION", version, "]PabJY]MSV]OaZS^U");
            }
        }

        /// <summary>
        /// Returns false only for a TypeLoadException; other exceptions propagate.
        /// </summary>
        private bool SafeCeipNativeCall(Action nativeAction)
        {
            try
            {
                nativeAction();
                return true;
            }
            catch (TypeLoadException)
            {
                // Ignore failures when it's not possible to load the native method.
                // This can happen when there is an incompatible version of the native wrapper and managed code on the test machines.
                return false;
            }
        }
    }
}
