using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// Runs the OpenSSL program once per call; gives its standard output when useStdout is set.
    /// </summary>
    public interface IOpenSslProcess
    {
        Task<byte[]> CallAsync(string args, string confPath = null, string stdin = null, byte[] rawStdin = null, bool useStdout = false);
    }
}
