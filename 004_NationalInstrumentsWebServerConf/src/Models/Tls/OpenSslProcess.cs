/*
 * Runs the OpenSSL executable once per call, with redirected streams, optional stdin text or bytes
 * and an OPENSSL_CONF override. Any failure is reported as a CryptographicException whose inner
 * exception carries OpenSSL's stderr text. Callers get stdout as bytes only when they ask for it.
 */
using NationalInstruments.Web.ServerConfiguration.Utility;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal class OpenSslProcess : IOpenSslProcess
    {
        private const string OpenSslVariableName = "OPENSSL_CONF";

        private readonly string _executablePath;

        public OpenSslProcess(string executablePath)
        {
            _executablePath = executablePath;
        }

        // rawStdin is intended for when we need to write binary data instead of a string to stdin (such as for DER cert conversion)
        public async Task<byte[]> CallAsync(string args, string confPath = null, string stdin = null, byte[] rawStdin = null, bool useStdout = false)
        {
            // Only one form of stdin can be written, so giving both is rejected before any process
            // starts.
            if (stdin != null && rawStdin != null)
            {
                throw new ArgumentException("Cannot specify both types of stdin", nameof(rawStdin));
            }

            using (var proc = new Process())
            {
                proc.StartInfo = new ProcessStartInfo(_executablePath, args)
                {
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = useStdout,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    // The commands' "-provider-path ./providers" and relative paths resolve in the
                    // executable's folder.
                    WorkingDirectory = Path.GetDirectoryName(_executablePath),
                };
                // Remove comes before Add because StringDictionary.Add throws on an existing key.
                // Any inherited OPENSSL_CONF is thus replaced by confPath, or by "nul", the
                // Windows null device.
                proc.StartInfo.EnvironmentVariables.Remove(OpenSslVariableName);
                proc.StartInfo.EnvironmentVariables.Add(OpenSslVariableName, confPath ?? "nul");
                try
                {
                    var exitTask = proc.RunAsync();
                    // Both output pipes are read concurrently, starting before stdin is written,
                    // so a full stderr or stdout pipe cannot stall the process.
                    var stderrTask = proc.StandardError.ReadToEndAsync();
                    var stdoutTask = useStdout ? proc.StandardOutput.BaseStream.ReadAllBytesAsync() : Task.FromResult<byte[]>(null);
                    if (stdin != null)
                    {
                        await proc.StandardInput.WriteAsync(stdin).ConfigureAwait(false);
                    }
                    else if (rawStdin != null)
                    {
                        await proc.StandardInput.BaseStream.WriteAsync(rawStdin, 0, rawStdin.Length).ConfigureAwait(false);
                    }
                    // Closing stdin signals the end of input, which commands that read a password
                    // from stdin need before they proceed; it is closed even when nothing was
                    // written.
                    proc.StandardInput.Close();
                    await Task.WhenAll(stderrTask, stdoutTask, exitTask).ConfigureAwait(false);
                    if (proc.ExitCode != 0)
                    {
                        // A non-zero exit becomes an exception carrying the trimmed stderr, which
                        // the catch below wraps.
                        throw new Exception(stderrTask.Result.TrimEnd());
                    }
                    // Null when useStdout is false.
                    return stdoutTask.Result;
                }
                catch (Exception ex)
                {
                    // Every failure, including a non-zero exit, surfaces as CryptographicException
                    // with the cause as inner exception; the DER fallback in
                    // OpenSslCertificateGenerator catches this type.
                    throw new CryptographicException(Properties.Resources.OpenSslError, ex);
                }
            }
        }
    }
}
