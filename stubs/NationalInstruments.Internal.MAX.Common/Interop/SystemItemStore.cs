// Stand-in for the configuration-explorer host: the host's side of one system item, which a
// UIItem reads and writes. Holds the system values by tag id and records what the views report.
using System.Collections.Generic;

namespace NationalInstruments.Internal.MAX.Interop
{
    public class SystemItemStore
    {
        public Dictionary<int, object> Values { get; } = new Dictionary<int, object>();

        public bool Connected { get; set; }

        public bool? CanRead { get; set; }

        public bool CanWrite { get; set; }

        public bool RefreshInProgress { get; set; }

        public SystemWebServerStatus WebServerStatus { get; set; } = SystemWebServerStatus.Online;

        public string TargetHost { get; set; }

        public bool ViewIsDirty { get; set; }

        public string HelpPath { get; set; }

        public int ApplyCount { get; set; }
    }
}
