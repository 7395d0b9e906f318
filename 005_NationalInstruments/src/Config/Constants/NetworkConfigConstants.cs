/*
 * Enumerations for network adapter settings: adapter modes and kinds, TCP/IP address request
 * modes, link speeds, configuration access, and WLAN security, connection and priority options.
 * The [Flags] types give each option its own bit so several options fit in one 32-bit unsigned
 * value, while the plain enums hold exactly one named state.
 */
using System;

namespace NationalInstruments.Config.Constants
{
    /// <summary>
    /// Each mode has its own bit, so TcpIpEthernet | EtherCAT is 0x02 | 0x08 = 0x0A; None (0) sets
    /// no bit, and HasFlag(None) is true for any value.
    /// </summary>
    [Flags]
    public enum AdapterMode : uint
    {
        None = 0,
        Disabled = 0x01,
        TcpIpEthernet = 0x02,
        Deterministic = 0x04,
        EtherCAT = 0x08,
        GEV = 0x10,
        TcpIpWlan = 0x20,
        TcpIpAccessPoint = 0x40,
    }

    /// <summary>
    /// Not a flag set: a value names one adapter kind, with None as the zero default.
    /// </summary>
    public enum AdapterType : uint
    {
        None = 0,
        Ethernet = 1,
        Wlan = 2
    }

    [Flags]
    public enum TcpIpRequestMode : uint
    {
        None = 0,
        Static = 0x01,
        DhcpLinkLocal = 0x02,
        LinkLocalOnly = 0x04,
        DhcpOnly = 0x08
    }

    /// <summary>
    /// Wired bits run from 0x01 to 0x40 and wireless bits from 0x20000 to 0x200000, so a mask of
    /// 0x7F covers Auto plus every wired option, and the bits between the two groups belong to no
    /// member.
    /// </summary>
    [Flags]
    public enum TcpLinkSpeed : uint
    {
        None = 0,
        /// <summary>
        /// AutoDetect is for Mechatronics specific.
        /// </summary>        
        Auto = 0x01,
        /// <summary>
        /// 10 Mbps Half Duplex
        /// </summary>        
        TenMbHalf = 0x02,
        /// <summary>
        /// 10 Mbps Full Duplex
        /// </summary>        
        TenMbFull = 0x04,
        /// <summary>
        /// 100 Mbps Half Duplex
        /// </summary>        
        HundredMbHalf = 0x08,
        /// <summary>
        /// 100 Mbps Full Duplex
        /// </summary>        
        HundredMbFull = 0x10,
        /// <summary>
        /// 1000 Mbps Half Duplex
        /// </summary>        
        GigabitHalf = 0x20,
        /// <summary>
        /// 1000 Mbps Full Duplex
        /// </summary>        
        GigabitFull = 0x40,
        /// <summary>
        /// 802.11a (54 Mbps)
        /// </summary>        
        Wlan80211a = 0x20000,
        /// <summary>
        /// 802.11b (11 Mbps)
        /// </summary>        
        Wlan80211b = 0x40000,
        /// <summary>
        /// 802.11g (54 Mbps)
        /// </summary>        
        Wlan80211g = 0x80000,
        /// <summary>
        /// 802.11n 150/300Mbps (2.4GHz should only have one Speed in Gang)
        /// </summary>        
        Wlan80211n = 0x100000,
        /// <summary>
        /// 802.11n 150/300/5000Mbps
        /// </summary>        
        Wlan80211n5GHz = 0x200000
    }

    public enum ConfigAccess : uint
    {
        LocalOnly = 0,
        LocalAndRemote = 1,
    }

    public enum WlanCountryCodeLockCondition : uint
    {
        Never = 0,
        Always = 1,
        IfAdapterEnabled = 2
    }

    [Flags]
    public enum WlanEapType : uint
    {
        None = 0,
        EapTls = 0x01,
        EapTtls = 0x02,
        EapFast = 0x04,
        Leap = 0x08,
        Peap = 0x10,
        /// <summary>
        /// All is 0x01|0x02|0x04|0x08|0x10 = 0x1F, every EAP bit defined above.
        /// </summary>
        All = EapTls | EapTtls | EapFast | Leap | Peap
    }

    [Flags]
    public enum WlanSecurityType : uint
    {
        None = 0,
        NotSupported = 0x01,
        Open = 0x02,
        Wep = 0x04,
        WpaPsk = 0x08,
        WpaEap = 0x10,
        Wpa2Psk = 0x20,
        Wpa2Eap = 0x40,
        /// <summary>
        /// All is 0x7E, which covers every security bit except NotSupported (0x01).
        /// </summary>
        All = Open | Wep | WpaPsk | WpaEap | Wpa2Psk | Wpa2Eap
    }

    public enum WlanConnectionStatus : uint
    {
        NotConnected = 0,
        Connected = 1,
        Associating = 2,
        Authenticating = 3,
        ConnectionFailed = 4,
        AuthenticationFailed = 5,
        Scanning = 6
    }

    [Flags]
    public enum WlanConnectionType : uint
    {
        None = 0,
        Infrastructure = 0x01,
        AdHoc = 0x02
    }

    /// <summary>
    /// There is no zero member, so default(WlanQoSPriorityClass) has no name and prints as 0;
    /// Disabled is a bit of its own at 0x01.
    /// </summary>
    [Flags]
    public enum WlanQoSPriorityClass : uint
    {
        Disabled = 0x01,
        LowBackground = 0x02,
        NormalBestEffort = 0x04,
        HighVideo = 0x08,
        CriticalVoice = 0x10
    }

    [Flags]
    public enum TcpPacketDetection : uint
    {
        None = 0,
        LineInterrupt = 0x01,
        Polling = 0x02,
        SignaledInterrupt = 0x04
    }
}
