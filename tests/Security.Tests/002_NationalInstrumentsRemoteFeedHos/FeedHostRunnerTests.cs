/*
 * Runs RemoteFeedHost's Main in-process against a temporary feed folder. One test serves files
 * over HTTP on a free loopback port until console input closes, and the other expects a usage
 * message and a nonzero result without arguments. Console.In and Console.Error are process-wide,
 * so each is swapped only for the test and restored in a finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Security.Tests.RemoteFeedHost
{
    /// <summary>
    /// xUnit does not run tests of the Console collection in parallel, which keeps these Console
    /// redirections from overlapping.
    /// </summary>
    [Collection("Console")]
    public class FeedHostRunnerTests
    {
        [Fact]
        public void Main_ServesTheFeedFolder_UntilInputCloses()
        {
            var feed = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(feed, "Packages"), "Package: a");
            File.WriteAllText(Path.Combine(feed, "a.ipk"), "payload");
            // Binding port 0 lets the system choose a free port; the listener is stopped so that
            // Main can take the same port through its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var prefix = "http://127.0.0.1:" + port + "/";

            var input = new AnonymousInput();
            var oldIn = Console.In;
            Console.SetIn(input);
            try
            {
                var run = Task.Run(() => NationalInstruments.RemoteFeedHost.Program.Main(new[] { feed, prefix }));
                string body = null;
                // Main starts on a worker task, so the first downloads may fail before it listens;
                // up to 50 tries 100 ms apart give it about five seconds.
                for (var i = 0; i < 50 && body == null; i++)
                {
                    try { body = new WebClient().DownloadString(prefix + "Packages"); }
                    catch (WebException) { Task.Delay(100).Wait(); }
                }
                Assert.Equal("Package: a", body);
                var missing = Assert.Throws<WebException>(() => new WebClient().DownloadString(prefix + "b.ipk"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);

                // Closing the input makes the blocked ReadLine return null, which the test expects
                // Main to treat as its cue to stop and return 0 within 10 seconds.
                input.Close();
                Assert.True(run.Wait(10000));
                Assert.Equal(0, run.Result);
            }
            finally
            {
                Console.SetIn(oldIn);
            }
        }

        [Fact]
        public void Main_WithoutArguments_PrintsUsageAndFails()
        {
            var oldErr = Console.Error;
            var err = new StringWriter();
            Console.SetError(err);
            try
            {
                Assert.NotEqual(0, NationalInstruments.RemoteFeedHost.Program.Main(new string[0]));
            }
            finally
            {
                Console.SetError(oldErr);
            }
            Assert.StartsWith("usage:", err.ToString());
        }

        /// <summary>Console input that blocks until it is closed.</summary>
        private sealed class AnonymousInput : TextReader
        {
            private readonly TaskCompletionSource<bool> closed = new TaskCompletionSource<bool>();
            /// <summary>
            /// Blocks until Close completes the task, then reports end of input.
            /// </summary>
            public override string ReadLine() { closed.Task.Wait(); return null; }
            public override void Close() => closed.TrySetResult(true);
        }
    }
}
