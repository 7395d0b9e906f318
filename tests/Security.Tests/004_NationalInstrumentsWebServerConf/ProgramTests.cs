using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using Xunit;
using Cfg = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    /// <summary>
    /// The start: mono on the launcher as built in its own output folder, and the load-error flow as Program
    /// joins ServerConfiguration and ApplicationLoadErrorViewModel (the dialogs themselves need WPF).
    /// </summary>
    [Collection(nameof(ViewModelTests))]
    public sealed class ProgramTests
    {
        private static (int ExitCode, string Error) Launch(params string[] args)
        {
            // For an output folder such as X/bin/Release/net48, configuration is "Release". The
            // launcher is looked up under the same configuration name.
            var testOutput = Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location);
            var configuration = Path.GetFileName(Path.GetDirectoryName(testOutput));
            var launcher = Path.GetFullPath(Path.Combine(testOutput, "../../../../..", "003_NationalInstrumentsWebServerConf/bin",
                configuration, "net48/NationalInstruments.Web.ServerConfiguration.Launcher.exe"));
            var info = new ProcessStartInfo("mono", $"\"{launcher}\" {string.Join(" ", args)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(info))
            {
                // Stdout is drained in the background so a full pipe cannot block the child while
                // stderr is read to its end.
                process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, error);
            }
        }

        [Fact]
        public void Launcher_WithUnknownArguments_PrintsTheUsage_AndExitsWithOne()
        {
            var (exitCode, error) = Launch("a", "b", "c");
            Assert.Equal(1, exitCode);
            // Three unknown arguments give the usage text on stderr and exit code 1.
            Assert.StartsWith("usage: ", error.Trim());
        }

        [Fact]
        public async Task Launcher_OnAFolder_ReachesTheGui_WhoseFailureTheReporterWrites()
        {
            var root = await AppModelTests.CompleteFolder();
            // The root is quoted because the arguments are joined with spaces into one command
            // line.
            var (exitCode, error) = Launch($"\"{root}\"", "--read-only");
            Assert.NotEqual(0, exitCode);
            // The reporter's line (Mono's own report of the same exception starts with "[ERROR]").
            Assert.Matches("(?m)^System.IO.FileNotFoundException: .*'PresentationFramework", error);
        }

        [Fact]
        public async Task LoadError_IsRepaired_ThenTheConfigurationLoads()
        {
            var root = await AppModelTests.CompleteFolder();
            // Load needs openssl.exe in the root, linked like htpasswd.exe.
            TlsCertificateTests.Run("ln", $"-s \"{TlsCertificateTests.Run("which", "openssl").Trim()}\" \"{Path.Combine(root, "openssl.exe")}\"");
            var htpasswd = Path.Combine(root, "conf/.htpasswd");
            // A missing .htpasswd makes Load throw FileNotFoundException.
            File.Delete(htpasswd);
            var data = Path.Combine(root, "data/data.sqlite");
            // An empty defaults database still gives a non-empty data store after repair.
            File.WriteAllBytes(data + ".defaults", new byte[0]);
            using (var cfg = new Cfg(root))
            {
                var ex = Assert.Throws<FileNotFoundException>(() => cfg.Load());
                var repair = new ApplicationLoadErrorViewModel(cfg, ex).RepairConfigurationAsyncCommand.ExecuteAsync(null);
                // Mono's WindowsBase has no Dispatcher.BeginInvoke(…, priority): the last step, which sets
                // DialogResult, throws once the files are restored.
                await Assert.ThrowsAsync<NotImplementedException>(() => repair);
                Assert.Equal(File.ReadAllText(htpasswd + ".defaults"), File.ReadAllText(htpasswd));
                Assert.True(new FileInfo(data).Length > 0);
                // After repair, the same instance loads without throwing.
                Assert.NotNull(cfg.Load());
            }
        }
    }
}
