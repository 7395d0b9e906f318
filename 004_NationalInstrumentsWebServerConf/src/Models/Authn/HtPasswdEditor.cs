/*
 * Changes a user's password in a password file by running an external program. The arguments name
 * the file and the user, and the password is written to the program's standard input rather than
 * placed on the command line. A non-zero exit, or any failure while running the program, is raised
 * as an exception under one message, with the cause as the inner exception.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Utility;
using Resources = NationalInstruments.Web.ServerConfiguration.Properties.Resources;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    internal class HtPasswdEditor : IUserEditor
    {
        private readonly string _exe;

        public HtPasswdEditor(string pathToExe)
        {
            _exe = pathToExe;
        }

        public Task ChangePasswordAsync(string pathToConf, string user, string password)
        {
            var args = $"-i {QuoteArgument(pathToConf)} {QuoteArgument(user)}";
            return CallHtPasswdAsync(args, password);
        }

        private static string QuoteArgument(string value)
        {
            // Follows the Windows command-line quoting rule. Backslashes before a quote are
            // doubled and the quote is escaped, and trailing backslashes are doubled so they don't
            // escape the closing quote. For example, C:\dir\ becomes "C:\dir\\" and a"b becomes
            // "a\"b", while null gives an empty quoted argument.
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            return "\"" + Regex.Replace(escaped, @"(\\+)$", "$1$1") + "\"";
        }

        private async Task CallHtPasswdAsync(string args, string stdin = null)
        {
            using (var proc = new Process())
            {
                proc.StartInfo = new ProcessStartInfo(_exe, args)
                {
                    RedirectStandardError = true,
                    RedirectStandardInput = stdin != null,
                    CreateNoWindow = true,
                    UseShellExecute = false
                };
                try
                {
                    var exitTask = proc.RunAsync();
                    // Standard error is read concurrently, before input is written and before
                    // waiting for exit, so a full error pipe cannot stall the child process.
                    var stderrTask = proc.StandardError.ReadToEndAsync();

                    if (stdin != null)
                    {
                        await proc.StandardInput.WriteAsync(stdin).ConfigureAwait(false);
                        // Closing the input stream marks the end of the password.
                        proc.StandardInput.Close();
                    }

                    var stderr = await stderrTask.ConfigureAwait(false);
                    await exitTask.ConfigureAwait(false);

                    if (proc.ExitCode != 0)
                    {
                        throw new Exception(stderr);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(Resources.ChangePasswordError, ex);
                }
            }
        }
    }
}
