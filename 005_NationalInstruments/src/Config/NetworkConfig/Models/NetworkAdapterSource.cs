/*
 * Wraps one adapter's property bag. Mode and wireless network are read from and written to the bag
 * directly, while the address, key, connection and certificate fields are row models over the same
 * bag. The dirty state combines the mode and network flags with every row's IsDirty.
 * IsDirtyChanged fires only when that combined value flips, and NetworkSettingsModel listens for
 * it. The choice models reach back through Item, Bag and WlanNetworks to refresh their lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Config.Constants;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// One network adapter of the target: its mode, network and address rows over the adapter's bag.
    /// </summary>
    public class NetworkAdapterSource : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the non-null rows, whose IsDirty feeds the adapter's dirty state: five for a wired
        /// adapter, seven for a wireless one.
        /// </summary>
        private readonly SingleValuePropertyModel[] _rows;
        /// <summary>
        /// Set by the AdapterMode and WirelessNetwork setters and never cleared here; a clean state
        /// comes only from building a new source.
        /// </summary>
        private bool _isModeDirty;
        private bool _isNetworkDirty;
        private bool _isDirty;

        public NetworkAdapterSource(NetworkItem item, PropertyBag bag)
        {
            Item = item;
            Bag = bag;
            // Item and Bag must already be set: the list reads the bag, and the
            // AdapterModeChoiceModel constructor reads the supported modes from it straight away.
            ReadWlanNetworks();
            AdapterModeChoices = new AdapterModeChoiceModel(this);
            WirelessNetworkChoices = new WirelessNetworkChoiceModel(this);

            IPv4Address = new SingleValuePropertyModel(bag, NetworkAttribute.TcpIPv4Address0);
            SubnetMask = new SingleValuePropertyModel(bag, NetworkAttribute.TcpIPv4Subnet);
            Gateway = new SingleValuePropertyModel(bag, NetworkAttribute.TcpIPv4Gateway);
            DnsServer = new SingleValuePropertyModel(bag, NetworkAttribute.TcpIPv4DnsServer);
            SecurityKey = new SingleValuePropertyModel(bag, NetworkAttribute.WlanSecurityKey);

            // Connection status and client certificate exist only for wireless adapters; on other
            // adapters they stay null.
            if (IsAdapterWireless)
            {
                ConnectionStatus = new ConnectionPropertyModel(bag, this) { ChoiceOptions = CreateConnectionStatusOptions() };
                ClientCertificate = new ClientCertificatePropertyModel(bag, item);
            }

            // Null rows are filtered out so that UpdateIsDirty and the subscriptions need no null
            // checks.
            _rows = new[] { IPv4Address, SubnetMask, Gateway, DnsServer, SecurityKey, ConnectionStatus, ClientCertificate }
                .Where(row => row != null).ToArray();
            foreach (var row in _rows)
            {
                row.IsDirtyChanged += this.Row_IsDirtyChanged;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<IsDirtyChangedEventArgs> IsDirtyChanged;

        internal NetworkItem Item { get; private set; }

        internal PropertyBag Bag { get; private set; }

        internal WlanNetworkList WlanNetworks { get; private set; }

        public string RawAdapterName
        {
            get { return (string)Bag.GetPropertyOrDefault(AttributeTag.DriverUserAlias0, string.Empty); }
        }

        public bool IsAdapterWireless
        {
            get { return (uint)Bag.GetPropertyOrDefault(NetworkAttribute.AdapterType, 0u) == (uint)AdapterType.Wlan; }
        }

        public AdapterMode AdapterMode
        {
            get { return (AdapterMode)(uint)Bag.GetPropertyOrDefault(NetworkAttribute.AdapterMode, 0u); }
            set
            {
                Bag.SetProperty(NetworkAttribute.AdapterMode, (uint)value, true);
                _isModeDirty = true;
                OnPropertyChanged("AdapterMode");
                UpdateIsDirty();
            }
        }

        public AdapterModeChoiceModel AdapterModeChoices { get; private set; }

        public WirelessNetworkChoiceModel WirelessNetworkChoices { get; private set; }

        public WlanNetwork WirelessNetwork
        {
            get
            {
                string selection = (string)Bag.GetPropertyOrDefault(NetworkAttribute.WirelessNetworkSelection, null);
                // An empty selection, or one naming a network not in the current list, falls back
                // to the connected network, which is null when no SSID is connected.
                return (string.IsNullOrEmpty(selection) ? null : WlanNetworks.Find(selection)) ?? WlanNetworks.ConnectedNetwork;
            }
            set
            {
                // Clearing stores an empty string, so afterwards the getter returns the connected
                // network.
                Bag.SetProperty(NetworkAttribute.WirelessNetworkSelection, value == null ? string.Empty : value.SSID, true);
                _isNetworkDirty = true;
                OnPropertyChanged("WirelessNetwork");
                UpdateIsDirty();
            }
        }

        public SingleValuePropertyModel IPv4Address { get; private set; }

        public SingleValuePropertyModel SubnetMask { get; private set; }

        public SingleValuePropertyModel Gateway { get; private set; }

        public SingleValuePropertyModel DnsServer { get; private set; }

        public SingleValuePropertyModel SecurityKey { get; private set; }

        public ConnectionPropertyModel ConnectionStatus { get; private set; }

        public ClientCertificatePropertyModel ClientCertificate { get; private set; }

        public bool IsDirty
        {
            get { return _isDirty; }
        }

        public bool IsAddressDirty
        {
            // Only the four address rows count here; edits to the security key, connection status
            // or certificate do not make this true.
            get { return IPv4Address.IsDirty || SubnetMask.IsDirty || Gateway.IsDirty || DnsServer.IsDirty; }
        }

        /// <summary>
        /// Reads the wireless networks from the bag again.
        /// </summary>
        internal void ReadWlanNetworks()
        {
            // A fresh list replaces the old one. WirelessNetwork is raised because its getter
            // looks the selection up in this list.
            WlanNetworks = new WlanNetworkList(Bag);
            OnPropertyChanged("WirelessNetwork");
        }

        private static ChoiceOptionList CreateConnectionStatusOptions()
        {
            return new ChoiceOptionList
            {
                new ChoiceOption(StringLibrary.ConnectionStatusNotConnected, (uint)WlanConnectionStatus.NotConnected),
                new ChoiceOption(StringLibrary.ConnectionStatusConnected, (uint)WlanConnectionStatus.Connected),
                new ChoiceOption(StringLibrary.ConnectionStatusAssociating, (uint)WlanConnectionStatus.Associating),
                new ChoiceOption(StringLibrary.ConnectionStatusAuthenticating, (uint)WlanConnectionStatus.Authenticating),
                new ChoiceOption(StringLibrary.ConnectionStatusConnectionFailed, (uint)WlanConnectionStatus.ConnectionFailed),
                new ChoiceOption(StringLibrary.ConnectionStatusAuthenticationFailed, (uint)WlanConnectionStatus.AuthenticationFailed),
                new ChoiceOption(StringLibrary.ConnectionStatusScanning, (uint)WlanConnectionStatus.Scanning),
                new ChoiceOption(StringLibrary.ConnectionStatusAccessPoint, 101u),
            };
        }

        private void Row_IsDirtyChanged(object sender, IsDirtyChangedEventArgs e)
        {
            UpdateIsDirty();
        }

        private void UpdateIsDirty()
        {
            // Recomputed from every source on each change, so a row returning to clean can clear
            // the flag unless the mode or network was set.
            bool isDirty = _isModeDirty || _isNetworkDirty || _rows.Any(row => row.IsDirty);
            // The event fires only on a transition, so further edits to an already dirty adapter
            // raise nothing.
            if (isDirty != _isDirty)
            {
                _isDirty = isDirty;
                IsDirtyChanged?.Invoke(this, new IsDirtyChangedEventArgs(isDirty));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
