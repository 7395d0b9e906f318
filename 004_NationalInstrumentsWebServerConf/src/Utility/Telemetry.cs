/*
 * Keeps at most one active telemetry recorder for the process and forwards named values to it.
 * StartRecording, under a lock, starts a recorder (the UDC singleton by default) and returns a
 * disposable wrapper. Disposing that wrapper, or calling StopRecording, disposes the recorder and
 * frees the slot for a new session. Record and RecordObject do nothing while no recorder is
 * active. HashUserValue turns values into Base64 SHA-1 digests.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using NationalInstruments.Web.ServerConfiguration.Utility.UsageDataCollection;
using Newtonsoft.Json;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    public static class Telemetry
    {
        /// <summary>
        /// Written only under _wrapperLock, but read without the lock by IsRecording and the record
        /// methods.
        /// </summary>
        private static DisposableRecorderWrapper _wrapper;

        private static readonly object _wrapperLock = new object();

        public static bool IsRecording => _wrapper != null;

        public static IDisposable StartRecording(string clientId, ITelemetryRecorder recorder = null)
        {
            lock (_wrapperLock)
            {
                if (_wrapper != null)
                {
                    throw new InvalidOperationException("Telemetry is already being recorded.");
                }

                recorder = recorder ?? UsageDataCollection.UdcTelemetryRecorder.Instance;
                // Start runs before the wrapper is stored, so if it throws, nothing is recorded
                // and a later call may try again.
                recorder.Start(clientId);

                return _wrapper = new DisposableRecorderWrapper(recorder);
            }
        }

        public static void StopRecording() => _wrapper?.Dispose();

        public static string HashUserValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // Null, empty or whitespace values come back unhashed.
                return value;
            }

            using (var provider = new SHA1CryptoServiceProvider())
            {
                var input = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(provider.ComputeHash(input));
            }
        }

        public static string HashUserValueIfNot(string value, params string[] nonUserValues)
        {
            if (Array.IndexOf(nonUserValues, value) >= 0)
            {
                return value;
            }

            return HashUserValue(value);
        }

        public static void Record(string name, string value, string uniqueIdentifier)
        {
            _wrapper?.Recorder.Record(name, value, uniqueIdentifier);
        }

        public static void RecordObject(string name, object value, string uniqueIdentifier)
        {
            // Reads the field once, so a concurrent stop cannot null it between the check and the
            // call.
            var wrapper = _wrapper;

            if (wrapper != null)
            {
                // The result is ignored. If serialization throws a JsonException, the recorded
                // value is the error prefix plus the exception message.
                UsageDataSerializer.TrySerializeUsageDataEventValue(value, out var serializedValue);

                wrapper.Recorder.Record(name, serializedValue, uniqueIdentifier);
            }
        }

        private sealed class DisposableRecorderWrapper : IDisposable
        {
            private bool _disposed;

            public DisposableRecorderWrapper(ITelemetryRecorder recorder)
            {
                Recorder = recorder;
            }

            public ITelemetryRecorder Recorder { get; }

            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                lock (_wrapperLock)
                {
                    Recorder.Dispose();

                    // Clears the slot only if it still holds this wrapper, so disposing a stale
                    // wrapper leaves a newer session running.
                    if (ReferenceEquals(_wrapper, this))
                    {
                        _wrapper = null;
                    }
                }

                _disposed = true;
            }
        }
    }
}
