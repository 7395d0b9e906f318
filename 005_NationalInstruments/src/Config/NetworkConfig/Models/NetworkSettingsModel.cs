/*
 * Holds the page state for one NetworkItem. It builds one NetworkAdapterSource per adapter bag,
 * folds their dirty flags into its own, and pushes dirty bags to the item on save. Adapters are
 * reread on Revert, when a refresh completes and after a successful save. If Revert finds a host
 * refresh running without force, it only sets IsRefreshing and waits for OnRefreshCompleted. After
 * disposal the item is null, so any later member that touches it fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using NationalInstruments.Config.Constants;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.MAX.ObjectModel;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// Model of the Network Settings page: the target's network adapters, permissions and status.
    /// </summary>
    public class NetworkSettingsModel : Disposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Context help is updated only for these keys. UpdateContextHelp drops everything up to
        /// the first dot, so "Command.MakePrimary" becomes "IDC_MakePrimary.html".
        /// </summary>
        private static readonly string[] _helpKeys =
        {
            "SysConfigAttribute.AdapterMode", "SysConfigAttribute.WirelessMode", "SysConfigAttribute.WirelessNetwork",
            "SysConfigAttribute.IPv4Address", "SysConfigAttribute.SubnetMask", "SysConfigAttribute.Gateway", "SysConfigAttribute.DnsServer",
            "Command.MakePrimary", "Command.UploadCertificate", "Command.RemoveCertificate"
        };

        private NetworkItem _item;
        private IWarningDisplay _warningDisplay;
        private bool _canWrite;
        private bool _isSearching;
        private bool _isRefreshing;
        private bool _isDirty;
        private NetworkStatusModel _status;

        public NetworkSettingsModel(NetworkItem item)
        {
            _item = item;
            NetworkAdapters = new ObservableCollection<NetworkAdapterSource>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<IsDirtyChangedEventArgs> IsDirtyChanged;

        public NetworkItem Item { get { return _item; } }

        public ObservableCollection<NetworkAdapterSource> NetworkAdapters { get; private set; }

        public bool CanWrite
        {
            get { return _canWrite; }
            private set { _canWrite = value; OnPropertyChanged("CanWrite"); }
        }

        public bool IsSearching
        {
            get { return _isSearching; }
            private set { _isSearching = value; OnPropertyChanged("IsSearching"); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            private set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }

        public NetworkStatusModel Status
        {
            get { return _status; }
            private set { _status = value; OnPropertyChanged("Status"); }
        }

        public bool IsDirty { get { return _isDirty; } }

        internal void RegisterWarningDisplay(IWarningDisplay warningDisplay)
        {
            _warningDisplay = warningDisplay;
        }

        /// <summary>
        /// Reads the adapters again; while the host refreshes the item, only a forced revert does not wait.
        /// </summary>
        public void Revert(bool force)
        {
            // Permissions and status are refreshed even when the adapter read is deferred.
            UpdatePermissions();
            UpdateStatus();

            // Without force, a running host refresh defers the read to OnRefreshCompleted, which
            // also clears IsRefreshing.
            if (_item.IsRefreshInProgress() && !force)
            {
                IsRefreshing = true;
                return;
            }

            ReadAdapters();
        }

        public void OnRefreshCompleted(ViewOperationResult result)
        {
            IsRefreshing = false;
            // The adapters are reread whatever the refresh result was.
            ReadAdapters();
        }

        public void BeginSave()
        {
            // Only dirty adapters are sent, with one ApplySystemPropertyChanges call per bag. The
            // ToList snapshot keeps the loop unaffected by changes to the collection while it
            // applies them.
            foreach (var adapter in NetworkAdapters.Where(a => a.IsDirty).ToList())
            {
                _item.ApplySystemPropertyChanges(adapter.Bag);
            }
        }

        public void OnSaveCompleted(ViewOperationResult result)
        {
            // S_OK and S_FALSE: the target took the changes. On a failure the edits stay, and so does the dirty page.
            if (result.ErrorCode >= 0)
            {
                // Rebuilding the sources from the bags leaves every adapter clean, since the dirty
                // flags are set only by edits.
                ReadAdapters();
            }
        }

        public void MakePrimary(NetworkAdapterSource source)
        {
            // The primary flag is applied at once on its own, not held back for BeginSave.
            source.Bag.SetProperty(NetworkAttribute.AdapterIsPrimary, true, true);
            _item.ApplySystemPropertyChanges(source.Bag);
        }

        public void UpdatePermissions()
        {
            bool canRead, canWrite;
            // A failed permissions query counts as read-only.
            CanWrite = _item.TryGetPermissions(out canRead, out canWrite) && canWrite;
        }

        public void UpdateStatus()
        {
            // An offline target takes precedence over the web server check. Status is null only
            // when the target is connected and the web server is online.
            if (!_item.IsTargetConnected())
            {
                Status = new NetworkStatusModel(StringLibrary.StatusTargetOffline);
            }
            else if (_item.GetSystemWebServerStatus() != SystemWebServerStatus.Online)
            {
                Status = new NetworkStatusModel(StringLibrary.StatusWebServerUnavailable);
            }
            else
            {
                Status = null;
            }
        }

        public void UpdateContextHelp(string key)
        {
            if (!string.IsNullOrEmpty(key) && _helpKeys.Contains(key))
            {
                _item.UpdateContextHelp("IDC_" + key.Substring(key.IndexOf('.') + 1) + ".html");
            }
        }

        protected override void DisposeManagedResources()
        {
            // The item is disposed along with the model and the field is cleared, so any later
            // call that touches the item throws.
            _item.Dispose();
            _item = null;
        }

        private void ReadAdapters()
        {
            IsSearching = true;
            foreach (var adapter in NetworkAdapters)
            {
                // Handlers on the old sources are removed before clearing, so discarded adapters
                // no longer change this model's dirty state.
                adapter.IsDirtyChanged -= this.Adapter_IsDirtyChanged;
            }
            NetworkAdapters.Clear();

            // Builds one source per adapter index from 0 to count - 1, each over the bag the item
            // returns for that index.
            int count = _item.GetNetworkAdapterCount();
            for (int i = 0; i < count; i++)
            {
                var adapter = new NetworkAdapterSource(_item, _item.GetNetworkPropertyBag(i));
                adapter.IsDirtyChanged += this.Adapter_IsDirtyChanged;
                NetworkAdapters.Add(adapter);
            }

            IsSearching = false;
            // New sources start clean, so this normally clears the page's dirty flag and raises
            // IsDirtyChanged if it had been set.
            UpdateIsDirty();
        }

        private void Adapter_IsDirtyChanged(object sender, IsDirtyChangedEventArgs e)
        {
            UpdateIsDirty();
        }

        private void UpdateIsDirty()
        {
            // The page is dirty when any adapter is dirty; the event fires only on a change.
            bool isDirty = NetworkAdapters.Any(a => a.IsDirty);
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
