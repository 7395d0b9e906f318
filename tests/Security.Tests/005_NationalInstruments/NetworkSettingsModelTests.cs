/*
 * Tests the network settings model over an in-memory system item with two adapters. One is a
 * primary wired adapter with a static IPv4 address and two supported modes; the other is a
 * wireless adapter connected to one of two available networks. Open builds the model as the view
 * factory does, records every IsDirtyChanged value, and reads the adapters with Revert(false).
 * Tests either change the item's attribute dictionaries and open a new model, or drive the model
 * and check the item's ApplyCount and the values written back. The certificate service supplies
 * client certificates for the certificate choice test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ImxWpfNetworkItemNative;
using NationalInstruments.Config.Constants;
using NationalInstruments.Config.NetworkConfig;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Config.NetworkConfig.Models;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.SystemApi;
using TargetWebService;
using Xunit;

namespace Security.Tests.NetworkConfig
{
    public class NetworkSettingsModelTests : IDisposable
    {
        readonly CertificateService _service = new CertificateService();
        readonly NetworkSystemItem _item;
        readonly List<bool> _dirtyChanges = new List<bool>();

        public NetworkSettingsModelTests()
        {
            // The item is connected and both readable and writable, so the model allows edits. Its
            // target host points at the certificate service.
            _item = new NetworkSystemItem { Connected = true, CanRead = true, CanWrite = true, TargetHost = _service.HostAndPort };
            // Each adapter is a dictionary keyed by attribute id, with enumeration values stored
            // as uint. The supported modes are one OR'd flag value.
            _item.Adapters.Add(new Dictionary<int, object>
            {
                [AttributeTag.DriverUserAlias0.Id] = "eth0",
                [NetworkAttribute.AdapterType.Id] = (uint)AdapterType.Ethernet,
                [NetworkAttribute.AdapterMode.Id] = (uint)AdapterMode.TcpIpEthernet,
                [NetworkAttribute.SupportedAdapterModes.Id] = (uint)(AdapterMode.Disabled | AdapterMode.TcpIpEthernet),
                [NetworkAttribute.TcpIPv4Address0.Id] = "10.1.1.2",
                [NetworkAttribute.TcpIPv4Subnet.Id] = "255.255.255.0",
                [NetworkAttribute.AdapterIsPrimary.Id] = true,
            });
            var wlan = new Dictionary<int, object>
            {
                [AttributeTag.DriverUserAlias0.Id] = "wlan0",
                [NetworkAttribute.AdapterType.Id] = (uint)AdapterType.Wlan,
                [NetworkAttribute.AdapterMode.Id] = (uint)AdapterMode.TcpIpWlan,
                [NetworkAttribute.AdapterIsPrimary.Id] = false,
                [NetworkAttribute.WlanConnectionStatus.Id] = 1u,
                [NetworkAttribute.WlanCurrentSsid.Id] = "lab-ap",
            };
            // The available network names are stored through SetList, using the list's first-entry
            // id and count id.
            NetworkSystemItem.SetList(wlan, NetworkAttribute.WlanAvailableSsid0.Id, NetworkAttribute.WlanAvailableCount.Id, "lab-ap", "guest");
            _item.Adapters.Add(wlan);
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        // As NetworkSettingsViewFactory.CreateView builds it and RegisterViewSite starts it.
        NetworkSettingsModel Open()
        {
            // Every call builds a new model, so a test that changes the item afterwards must call
            // Open again to see the new values.
            var model = new NetworkSettingsModel(new NetworkItem(_item, new Guid(NetworkSettingsViewFactory.ViewId)));
            model.RegisterWarningDisplay(new WarningSpy());
            model.IsDirtyChanged += (s, e) => _dirtyChanges.Add(e.IsDirty);
            model.Revert(false);
            return model;
        }

        [Fact]
        public void Refresh_ReadsTheAdapters()
        {
            var model = Open();

            Assert.Equal(new[] { "eth0", "wlan0" }, model.NetworkAdapters.Select(a => a.RawAdapterName));
            var eth0 = model.NetworkAdapters[0];
            Assert.False(eth0.IsAdapterWireless);
            Assert.True(model.NetworkAdapters[1].IsAdapterWireless);
            Assert.Equal(AdapterMode.TcpIpEthernet, eth0.AdapterMode);
            // The OR'd supported-mode flags come back as separate choices, disabled first.
            Assert.Equal(new[] { AdapterMode.Disabled, AdapterMode.TcpIpEthernet }, eth0.AdapterModeChoices.Choices);
            Assert.Equal("10.1.1.2", eth0.IPv4Address.Value);
            Assert.Equal(new[] { "lab-ap", "guest" }, model.NetworkAdapters[1].WirelessNetworkChoices.Choices.Select(n => n.SSID));
            Assert.Equal("lab-ap", model.NetworkAdapters[1].WirelessNetwork.SSID);
            Assert.True(model.CanWrite);
            Assert.Null(model.Status);
        }

        [Fact]
        public void WirelessChoices_AreReadAgainWhenTheListOpens()
        {
            var wlan0 = Open().NetworkAdapters[1];
            // Saved networks are added to the wireless adapter after the model was built. Opening
            // the choice list reads them again: available networks come first, then saved ones not
            // already listed, so guest appears once.
            NetworkSystemItem.SetList(_item.Adapters[1], NetworkAttribute.WlanSavedNetworksSsid0.Id, NetworkAttribute.WlanSavedNetworksCount.Id, "home", "guest");
            wlan0.WirelessNetworkChoices.BeginChoiceUpdate();
            Assert.Equal(new[] { "lab-ap", "guest", "home" }, wlan0.WirelessNetworkChoices.Choices.Select(n => n.SSID));
        }

        [Fact]
        public void Refresh_WaitsForTheHostsRefresh()
        {
            // While the host's refresh is still running, the model waits and lists no adapters.
            // The refresh-completed result then loads both adapters.
            _item.RefreshInProgress = true;
            var model = Open();
            Assert.True(model.IsRefreshing);
            Assert.Empty(model.NetworkAdapters);

            model.OnRefreshCompleted(new ViewOperationResult { Command = ItemOperation.Refresh });
            Assert.False(model.IsRefreshing);
            Assert.Equal(2, model.NetworkAdapters.Count);
        }

        [Fact]
        public void Status_TellsWhyTheSettingsCannotChange()
        {
            // With the web server offline, the status explains that. A disconnected target takes
            // precedence and gives the target-offline message instead.
            _item.WebServerStatus = SystemWebServerStatus.Offline;
            Assert.Equal(StringLibrary.StatusWebServerUnavailable, Open().Status.Message);
            _item.Connected = false;
            Assert.Equal(StringLibrary.StatusTargetOffline, Open().Status.Message);
        }

        [Fact]
        public void Edit_MarksTheAdapterDirty()
        {
            var model = Open();
            // Editing the IPv4 address raises exactly one dirty change, with the value true.
            // Choosing another wireless network makes that adapter dirty without marking its
            // address dirty.
            model.NetworkAdapters[0].IPv4Address.Value = "10.1.1.3";
            Assert.Equal(new[] { true }, _dirtyChanges);
            Assert.True(model.NetworkAdapters[0].IsAddressDirty);

            var wlan0 = model.NetworkAdapters[1];
            wlan0.WirelessNetwork = wlan0.WirelessNetworkChoices.Choices[1];
            Assert.True(wlan0.IsDirty);
            Assert.False(wlan0.IsAddressDirty);
            Assert.Equal("guest", wlan0.WirelessNetwork.SSID);
        }

        [Fact]
        public void Save_AppliesDirtyAdaptersAndRereadsOnSuccessOnly()
        {
            var model = Open();
            // A save with nothing dirty applies nothing. After one edit, a save applies once and
            // writes the new address into the item's dictionary.
            model.BeginSave();
            Assert.Equal(0, _item.ApplyCount);

            model.NetworkAdapters[0].IPv4Address.Value = "10.1.1.3";
            model.BeginSave();
            Assert.Equal(1, _item.ApplyCount);
            Assert.Equal("10.1.1.3", _item.Adapters[0][NetworkAttribute.TcpIPv4Address0.Id]);

            // A save result carrying an error code leaves the model dirty. A result without one
            // clears it, so the recorded dirty changes are exactly true, then false.
            model.OnSaveCompleted(new ViewOperationResult { Command = ItemOperation.Save, ErrorCode = (int)NationalInstruments.SystemApi.mxSysErrorCode.E_NISYSCFG_INVALID_IP });
            Assert.True(model.IsDirty);
            model.OnSaveCompleted(new ViewOperationResult { Command = ItemOperation.Save });
            Assert.False(model.IsDirty);
            Assert.Equal(new[] { true, false }, _dirtyChanges);
        }

        [Fact]
        public void MakePrimary_AppliesAtOnce()
        {
            var model = Open();
            // Making an adapter primary writes the flag and applies it at once, without BeginSave.
            model.MakePrimary(model.NetworkAdapters[1]);
            Assert.Equal(true, _item.Adapters[1][NetworkAttribute.AdapterIsPrimary.Id]);
            Assert.Equal(1, _item.ApplyCount);
        }

        [Fact]
        public void ConnectionStatus_ShowsTheCaptionOfTheStatus()
        {
            var status = Open().NetworkAdapters[1].ConnectionStatus;
            Assert.Equal(string.Format(StringLibrary.ConnectionStatusConnected, "lab-ap"), status.Value);
            // The connection status is read-only, and setting it throws. The caption follows the
            // adapter mode and the status value: the connected and access-point captions insert
            // the current network name, and changing the status value gives the failed caption.
            Assert.Throws<InvalidOperationException>(() => status.Value = 0u);

            _item.Adapters[1][NetworkAttribute.AdapterMode.Id] = (uint)AdapterMode.TcpIpAccessPoint;
            Assert.Equal(string.Format(StringLibrary.ConnectionStatusAccessPoint, "lab-ap"), Open().NetworkAdapters[1].ConnectionStatus.Value);
            _item.Adapters[1][NetworkAttribute.WlanConnectionStatus.Id] = 4u;
            Assert.Equal(StringLibrary.ConnectionStatusConnectionFailed, Open().NetworkAdapters[1].ConnectionStatus.Value);
        }

        [Fact]
        public void ClientCertificate_ListsTheTargetsClientCertificates()
        {
            _service.Add(new ServiceCertificate { ID = "c1", Type = "client", SubjectCN = "One", IssuerCN = "Root" });
            _service.Add(new ServiceCertificate { ID = "r1", SubjectCN = "Root", IssuerCN = "Root" });
            _service.Add(new ServiceCertificate { ID = "c2", Type = "client", SubjectCN = "Two", IssuerCN = "Root" });
            _item.Adapters[1][NetworkAttribute.WlanClientCertificate.Id] = "c2";
            // Certificate choices arrive through a posting context, so the context is pumped until
            // both client certificates are listed. The root certificate is left out, and c2 is
            // preselected from the adapter's attribute.
            using (var context = new PostingContext())
            {
                var wlan0 = Open().NetworkAdapters[1];
                var certificate = wlan0.ClientCertificate;
                certificate.BeginChoiceUpdate();
                context.RunUntil(() => certificate.Choices.Count == 2);

                Assert.Equal(new[] { "c1", "c2" }, certificate.Choices.Select(c => c.ID));
                Assert.Equal("c2", ((NationalInstruments.Config.NetworkConfig.Certificates.Models.Certificate)certificate.Value).ID);
                // Picking another certificate writes its id into the adapter's property bag and
                // makes the adapter dirty.
                certificate.Value = certificate.Choices[0];
                Assert.Equal("c1", wlan0.Bag.GetProperty(NetworkAttribute.WlanClientCertificate));
                Assert.True(wlan0.IsDirty);
            }
        }

        [Fact]
        public void ContextHelp_MapsThePagesKeys()
        {
            var model = Open();
            // The first key sets the help path, and the second key leaves that path in place.
            model.UpdateContextHelp("Command.MakePrimary");
            model.UpdateContextHelp("SysConfigAttribute.SecurityKey");
            Assert.Equal("IDC_MakePrimary.html", _item.HelpPath);
        }
    }
}
