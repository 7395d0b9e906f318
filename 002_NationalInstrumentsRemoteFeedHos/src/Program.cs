/*
 * Entry point that hands the command-line arguments to the feed host runner.
 */
using NationalInstruments.RemoteConfiguration.FeedHosting;

namespace NationalInstruments.RemoteFeedHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Blocks on Result until the run finishes; its value becomes the process exit code.
            return FeedHostRunner.RunAsync(args).Result;
        }
    }
}
