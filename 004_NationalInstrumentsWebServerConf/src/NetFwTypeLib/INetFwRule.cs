using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>
    /// One firewall rule, with the members called here.
    /// </summary>
    [ComImport]
    [Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface INetFwRule
    {
        [DispId(1)]
        string Name { get; set; }

        [DispId(3)]
        string ApplicationName { get; set; }

        /// <summary>
        /// A NET_FW_IP_PROTOCOL_ value.
        /// </summary>
        [DispId(5)]
        int Protocol { get; set; }

        [DispId(11)]
        NET_FW_RULE_DIRECTION_ Direction { get; set; }

        [DispId(14)]
        bool Enabled { get; set; }

        /// <summary>
        /// A combination of NET_FW_PROFILE_TYPE2_ values.
        /// </summary>
        [DispId(16)]
        int Profiles { get; set; }

        [DispId(18)]
        NET_FW_ACTION_ Action { get; set; }
    }
}
