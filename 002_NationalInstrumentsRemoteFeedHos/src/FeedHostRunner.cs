/*
 * Serves the files under one folder over HTTP with an HttpListener until standard input reaches
 * its end or Ctrl+C is pressed. RunAsync checks the arguments and starts the listener on the given
 * or default prefix. It then waits for either the next request or a shared stop signal. Each
 * request goes to Serve before the next is awaited, so requests are answered one at a time. Serve
 * maps the URL path onto the folder and answers GET and HEAD with the file's bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace NationalInstruments.RemoteConfiguration.FeedHosting
{
    /// <summary>
    /// Hosts a feed (a folder of packages) over HTTP for remote systems to fetch from, until its
    /// input closes or Ctrl+C is pressed.
    /// </summary>
    public static class FeedHostRunner
    {
        private const string DefaultPrefix = "http://127.0.0.1:8125/";

        public static async Task<int> RunAsync(string[] args)
        {
            // Exactly one or two arguments are accepted, and the first must be an existing folder;
            // otherwise usage is printed and the exit code is 2.
            if (args.Length < 1 || args.Length > 2 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: NationalInstruments.RemoteFeedHost FEEDDIR [" + DefaultPrefix + "]");
                return 2;
            }
            var root = Path.GetFullPath(args[0]);
            var prefix = args.Length > 1 ? args[1] : DefaultPrefix;
            // A prefix without a trailing slash gets one, since HttpListener only accepts prefixes
            // that end in '/'.
            if (!prefix.EndsWith("/", StringComparison.Ordinal))
            {
                prefix += "/";
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Hosting feed " + root + " at " + prefix);

            var stop = new TaskCompletionSource<bool>();
            Console.CancelKeyPress += (s, e) =>
            {
                // Cancelling the event keeps the process alive, so the loop can return 0 and the
                // finally block can close the listener.
                e.Cancel = true;
                stop.TrySetResult(true);
            };
            var input = Task.Run(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                stop.TrySetResult(true);
            });

            try
            {
                while (true)
                {
                    var next = listener.GetContextAsync();
                    if (await Task.WhenAny(next, stop.Task).ConfigureAwait(false) == stop.Task)
                    {
                        return 0;
                    }
                    Serve(root, await next.ConfigureAwait(false));
                }
            }
            finally
            {
                listener.Close();
            }
        }

        private static void Serve(string root, HttpListenerContext context)
        {
            var response = context.Response;
            var method = context.Request.HttpMethod;
            var relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            // Resolving '..' segments first lets the check below reject any path outside root; the
            // root itself also fails that check, so a request for '/' gets 404.
            var path = Path.GetFullPath(Path.Combine(root, relative));
            if (method != "GET" && method != "HEAD")
            {
                response.StatusCode = 405;
            }
            else if (!path.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(path))
            {
                response.StatusCode = 404;
            }
            else
            {
                var bytes = File.ReadAllBytes(path);
                response.ContentType = "application/octet-stream";
                response.ContentLength64 = bytes.Length;
                if (method == "GET")
                {
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
            response.Close();
        }
    }
}
