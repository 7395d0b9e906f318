/*
 * Reads a stream from its current position to its end into a new byte array, without resuming on
 * the caller's synchronization context.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    internal static class StreamExtensions
    {
        public static async Task<byte[]> ReadAllBytesAsync(this Stream stream)
        {
            // 4096 is only the starting capacity. The buffer grows as needed, and ToArray returns
            // only the bytes written.
            using (var memory = new MemoryStream(4096))
            {
                await stream.CopyToAsync(memory)
                    .ConfigureAwait(continueOnCapturedContext: false);
                return memory.ToArray();
            }
        }
    }
}
