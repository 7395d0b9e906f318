using System.Diagnostics;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Run a process and return a AsyncTask object to use while the
        /// process is running.
        /// </summary>
        /// <param name="process"></param>
        /// <returns>AsyncTask object to use while the process is running.</returns>
        public static Task RunAsync(this Process process)
        {
            // TrySetResult tolerates Exited firing more than once.
            var taskCompletion = new TaskCompletionSource<bool>();
            // This must be set before Start, or Exited is never raised.
            process.EnableRaisingEvents = true;

            process.Exited += (s, e) =>
            {
                taskCompletion.TrySetResult(true);
            };

            // If Start throws, the exception reaches the caller directly and the task is never
            // returned.
            process.Start();

            return taskCompletion.Task;
        }
    }
}
