/*
 * Read-only facts about the machine's network identity, given as arrays: its names, its IP
 * addresses and the TCP endpoints that are listening.
 */
using System.Net;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// The machine's names, addresses and listeners.
    /// </summary>
    public interface INetworkProperties
    {
        IPEndPoint[] ActiveTcpListeners { get; }

        IPAddress[] AddressList { get; }

        string[] DnsHostNames { get; }

        string HostName { get; }

        string MachineName { get; }

        string WindowsDomainName { get; }
    }
}
