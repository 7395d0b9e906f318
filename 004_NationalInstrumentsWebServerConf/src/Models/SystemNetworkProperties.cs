/*
 * Reports the local machine's network identity: machine and host names, IP addresses, DNS names,
 * the Windows domain and the active TCP listeners. Addresses and DNS names are built on first read
 * from the interfaces' IP properties and cached under one lock. A network address change clears
 * all three caches, so the next read rebuilds them. The domain name is looked up once through Lazy
 * and never refreshed, and the TCP listeners are queried anew on every read.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    internal class SystemNetworkProperties : INetworkProperties
    {
        private readonly Lazy<string> _domainName;
        private readonly object _networkLock;

        private IPAddress[] _addresses;

        private string[] _dnsNames;

        private IPInterfaceProperties[] _networkProperties;

        public SystemNetworkProperties()
        {
            _networkLock = new object();
            // The lookup waits until WindowsDomainName is first read, and with Lazy's default mode
            // concurrent first reads run it only once.
            _domainName = new Lazy<string>(this.LoadDomainName);

            this.MachineName = Environment.MachineName;

            try
            {
                // HostName stays null if this lookup throws a SocketException.
                this.HostName = Dns.GetHostName();
            }
            catch (SocketException)
            {
                // A badly configured DNS entry may throw something like "No such host is known"
            }

            NetworkChange.NetworkAddressChanged += this.NetworkAddressChanged;
        }

        public IPEndPoint[] ActiveTcpListeners
        {
            get
            {
                try
                {
                    return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
                }
                catch (NetworkInformationException)
                {
                    // If there's an issue loading the properties, return an empty list
                    return Array.Empty<IPEndPoint>();
                }
            }
        }

        public IPAddress[] AddressList
        {
            get
            {
                lock (_networkLock)
                {
                    if (_addresses == null)
                    {
                        try
                        {
                            // Addresses from all interfaces are flattened and duplicates removed,
                            // so an address found on two adapters appears once.
                            _addresses = this.GetNetworkPropertiesWhileLocked()
                                .SelectMany(props => props.UnicastAddresses.Select(addr => addr.Address))
                                .Distinct()
                                .ToArray();
                        }
                        catch (NetworkInformationException)
                        {
                            // If there's an issue loading the properties, return an empty list
                            _addresses = Array.Empty<IPAddress>();
                        }
                    }

                    // A failed load is cached as an empty array as well, so it is not retried
                    // until the network changes.
                    return _addresses;
                }
            }
        }

        public string[] DnsHostNames
        {
            get
            {
                lock (_networkLock)
                {
                    if (_dnsNames == null)
                    {
                        try
                        {
                            // Each interface with a DNS suffix s adds HostName.s; the SortedSet
                            // drops duplicates and keeps the names in order.
                            var names = new SortedSet<string>(
                                from props in this.GetNetworkPropertiesWhileLocked()
                                where !string.IsNullOrEmpty(props.DnsSuffix)
                                select HostName + '.' + props.DnsSuffix);
                            try
                            {
                                // Resolving the empty string looks up the local host, and its
                                // resolved name joins the set; a DNS failure here drops only that
                                // one name.
                                names.Add(Dns.GetHostEntry(string.Empty).HostName);
                            }
                            catch (SocketException)
                            {
                                // A badly configured DNS entry may throw something like "No such host is known"
                            }

                            _dnsNames = names.ToArray();
                        }
                        catch (NetworkInformationException)
                        {
                            // If there's an issue loading the properties, return an empty list
                            _dnsNames = Array.Empty<string>();
                        }
                    }

                    return _dnsNames;
                }
            }
        }

        public string HostName { get; }

        public string MachineName { get; }

        public string WindowsDomainName => _domainName.Value;

        /// <summary>
        /// Must be called with _networkLock held; the interface list is shared by both cached
        /// properties and reset along with them.
        /// </summary>
        private IPInterfaceProperties[] GetNetworkPropertiesWhileLocked()
        {
            if (_networkProperties == null)
            {
                _networkProperties = NetworkInterface.GetAllNetworkInterfaces()
                    .Select(iface => iface.GetIPProperties())
                    .ToArray();
            }

            return _networkProperties;
        }

        private string LoadDomainName()
        {
            try
            {
                // Lazy caches the null result too, so joining a domain later is not seen.
                return Domain.GetComputerDomain().Name;
            }
            catch (Exception)
            {
                // Not in a domain, or lookup denied
                return null;
            }
        }

        private void NetworkAddressChanged(object sender, EventArgs e)
        {
            lock (_networkLock)
            {
                // All three caches are cleared together under the lock, so a reader never combines
                // old addresses with new interface data.
                _addresses = null;
                _dnsNames = null;
                _networkProperties = null;
            }
        }
    }
}
