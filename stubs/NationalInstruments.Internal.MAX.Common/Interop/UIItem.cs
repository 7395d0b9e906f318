// Stand-in for the configuration-explorer host: a view's access to its system item, working on
// the SystemItemStore the host hands in as itemUI.
using System;
using System.Collections.Generic;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Internal.MAX.Interop
{
    public class UIItem : Disposable
    {
        private readonly SystemItemStore _store;
        private PropertyBag _bag;

        public UIItem(object itemUI, Guid viewId)
        {
            _store = (SystemItemStore)itemUI;
            ViewId = viewId;
        }

        public Guid ViewId { get; }

        public PropertyBag GetItemPropertyBag()
        {
            if (_bag == null)
            {
                _bag = new PropertyBag(_store.Values);
                _bag.RefreshAll();
            }
            return _bag;
        }

        public void PopulateOrRefreshPropertiesOnBackground(PropertyBag bag, IEnumerable<AttributeTag> tags, Action<bool> done)
        {
            foreach (var tag in tags)
                bag.Refresh(tag.Id);
            done(true);
        }

        public void ApplySystemPropertyChanges(PropertyBag bag)
        {
            foreach (var id in bag.ChangedTags)
                bag.Item[id] = bag.GetProperty(new AttributeTag(id));
            bag.ClearChangedTags();
            _store.ApplyCount++;
        }

        public void SetViewIsDirty(bool isDirty)
        {
            _store.ViewIsDirty = isDirty;
        }

        public void SetViewIsValid(bool isValid)
        {
        }

        public bool IsRefreshInProgress()
        {
            return _store.RefreshInProgress;
        }

        public SystemWebServerStatus GetSystemWebServerStatus()
        {
            return _store.WebServerStatus;
        }

        public bool IsTargetConnected()
        {
            return _store.Connected;
        }

        public string GetLastWorkingTargetHost()
        {
            return _store.TargetHost;
        }

        public bool SupportsLegacyLocking()
        {
            return false;
        }

        public void UpdateContextHelp(string helpPath)
        {
            _store.HelpPath = helpPath;
        }

        public bool TryGetPermissions(out bool canRead, out bool canWrite)
        {
            canRead = _store.CanRead == true;
            canWrite = _store.CanWrite;
            return _store.CanRead.HasValue;
        }
    }
}
