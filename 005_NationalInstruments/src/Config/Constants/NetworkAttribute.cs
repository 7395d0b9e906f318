using System;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.Constants {
    /// <summary>
    /// Internally used NetworkAdapter Attribute Tags. 
    /// Re-description - "NIHALNetworkAdapter.idl"
    /// </summary>
    internal static class NetworkAttribute {

        /// <summary>
        /// NetAttrWirelessNetworkSelection
        /// Returned By : HAL-DST
        ///  Visibility : Wireless
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WirelessNetworkSelection = new AttributeTag(0x0d01_1000 , PropertyType.String);

        /// <summary>
        /// NetAttrAdapterMode
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : NetworkAdapterModeValues
        ///  </summary>
        public static readonly AttributeTag AdapterMode = new AttributeTag(0x0d10_2000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrAdapterSupports
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : NetworkAdapterModeValues
        ///  </summary>
        public static readonly AttributeTag SupportedAdapterModes = new AttributeTag(0x0d10_3000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrMACAddress
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag MACAddress = new AttributeTag(0x0d10_4000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPRequestMode
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : TCPIPRequestModeValues
        ///  </summary>
        public static readonly AttributeTag TcpIPRequestMode = new AttributeTag(0x0d10_5000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPSupportedIPRequestMode
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : TCPIPRequestModeValues
        ///  </summary>
        public static readonly AttributeTag TcpSupportedIPRequestModes = new AttributeTag(0x0d10_6000 , PropertyType.Unsigned32);

        /// <summary>
        /// Same tag value and type as TcpSupportedIPRequestModes, so both names address the same
        /// attribute.
        /// </summary>
        [Obsolete("TcpSupportedIPRequestMode has been renamed to TcpSupportedIPRequestModes")]
        public static readonly AttributeTag TcpSupportedIPRequestMode = new AttributeTag(0x0d10_6000, PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPIPv4Address0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv4Address0 = new AttributeTag(0x0d10_7000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv4AddressCount
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag TcpIPv4AddressCount = new AttributeTag(0x0d10_8000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPIPv4Subnet
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv4Subnet = new AttributeTag(0x0d10_9000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv4Gateway
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv4Gateway = new AttributeTag(0x0d10_a000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv4DnsServer
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv4DnsServer = new AttributeTag(0x0d10_b000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv6Address0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv6Address0 = new AttributeTag(0x0d10_c000 , PropertyType.String);

        /// <summary>
        /// Alias with the same tag as TcpIPv6Address0; reads and writes through either name hit the
        /// same attribute.
        /// </summary>
        [Obsolete("TcpIPv6Address has been renamed to TcpIPv6Address0")]
        public static readonly AttributeTag TcpIPv6Address = new AttributeTag(0x0d10_c000, PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv6Gateway
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv6Gateway = new AttributeTag(0x0d10_d000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv6DnsServer
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv6DnsServer = new AttributeTag(0x0d10_e000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPPreferredLinkSpeed
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : TCPIPLinkSpeedValues
        ///  </summary>
        public static readonly AttributeTag TcpPreferredLinkSpeed = new AttributeTag(0x0d10_f000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPSupportedALinkSpeeds
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : TCPIPLinkSpeedValues
        ///  </summary>
        public static readonly AttributeTag TcpSupportedLinkSpeeds = new AttributeTag(0x0d11_0000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPCurrentLinkSpeed
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : TCPIPLinkSpeedValues
        ///  </summary>
        public static readonly AttributeTag TcpCurrentLinkSpeed = new AttributeTag(0x0d11_1000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPIsAutoCrossover
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.Boolean
        ///  </summary>
        public static readonly AttributeTag TcpIsAutoCrossover = new AttributeTag(0x0d11_2000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrTCPIsIPv4RequestPreviousIP
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : ReadWrite
        ///        Type : System.Boolean
        ///  </summary>
        public static readonly AttributeTag TcpRequestPreviousIP = new AttributeTag(0x0d11_3000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrTCPLeaseObtainedTime
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : System.UInt64
        ///  </summary>
        public static readonly AttributeTag TcpLeaseObtainedTime = new AttributeTag(0x0d11_5000, PropertyType.Unsigned64);

        /// <summary>
        /// NetAttrTCPLeaseExpireTime
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : System.UInt64
        ///  </summary>
        public static readonly AttributeTag TcpLeaseExpireTime = new AttributeTag(0x0d11_6000, PropertyType.Unsigned64);

        /// <summary>
        /// NetAttrTCPMaxTransmissionUnit
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag TcpMaxTransmissionUnit = new AttributeTag(0x0d11_7000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPSupportedAutoDetection
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : TCPIPPacketDetectionValues
        ///  </summary>
        public static readonly AttributeTag TcpSupportedPacketDetection = new AttributeTag(0x0d11_9000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPCurrentPacketDetection
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : ReadWrite
        ///        Type : TCPIPPacketDetectionValues
        ///  </summary>
        public static readonly AttributeTag TcpCurrentPacketDetection = new AttributeTag(0x0d11_a000 , PropertyType.Unsigned32);

        /// <summary>
        /// Its tag lies between the packet detection tags and EtherCATMasterID. Tags are not in
        /// ascending order here, so any new value must be checked for clashes against the whole
        /// list.
        /// </summary>
        public static readonly AttributeTag TcpPollingInterval = new AttributeTag(0x0d11_b000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrEtherCATMasterID
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : EtherCATMasterIDValues
        ///  </summary>
        public static readonly AttributeTag EtherCATMasterID = new AttributeTag(0x0d11_8000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrEtherCATMasterRedundancy
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : NIBoolean
        ///  </summary>
        public static readonly AttributeTag EtherCATMasterRedundancy = new AttributeTag(0x0d15_5000 , PropertyType.Boolean);
 
        /// <summary>
        /// NetAttrIsPrimary
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : ReadWrite
        ///        Type : NIBoolean
        ///  </summary>
        public static readonly AttributeTag AdapterIsPrimary = new AttributeTag(0x0d12_6000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrAdapterType
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : AdapterTypeValues
        ///  </summary>
        public static readonly AttributeTag AdapterType = new AttributeTag(0x0d12_c000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableCount
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanAvailableCount = new AttributeTag(0x0d13_4000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableSSID0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanAvailableSsid0 = new AttributeTag(0x0d12_d000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanAvailableBSSID0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanAvailableBssid0 = new AttributeTag(0x0d14_7000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanAvailableConnectionType0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanConnectionTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanAvailableConnectionType0 = new AttributeTag(0x0d12_e000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableSecurity0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanSecurityValues
        ///  </summary>
        public static readonly AttributeTag WlanAvailableSecurityType0 = new AttributeTag(0x0d12_f000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableLinkQuality0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanLinkQualityValues
        ///  </summary>
        public static readonly AttributeTag WlanAvailableLinkQuality0 = new AttributeTag(0x0d13_1000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableChannelNumber0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanAvailableActualChannelNumber0 = new AttributeTag(0x0d13_2000 , PropertyType.Unsigned32);

        /// <summary>
        /// Alias with the same tag as WlanAvailableActualChannelNumber0.
        /// </summary>
        [Obsolete("WlanAvailableChannelNumber0 has been renamed to WlanAvailableActualChannelNumber0")]
        public static readonly AttributeTag WlanAvailableChannelNumber0 = new AttributeTag(0x0d13_2000, PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableLinkSpeed0
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanAvailableLinkSpeed0 = new AttributeTag(0x0d13_3000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanAvailableEapType0
        /// Type : WlanEapTypeValues
        /// </summary>
        [Obsolete("WlanAvailableEapType0 is no longer supported")]
        public static readonly AttributeTag WlanAvailableEapType0 = new AttributeTag(0x0d13_0000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSavedNetworksCount
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanSavedNetworksCount = new AttributeTag(0x0d13_6000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSavedNetworksSSID0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanSavedNetworksSsid0 = new AttributeTag(0x0d13_5000 , PropertyType.String);

        /// <summary>
        /// Alias with the same tag as WlanSavedNetworksSsid0, which differs only in casing.
        /// </summary>
        [Obsolete("WlanSavedNetworksSSID0 has been renamed to WlanSavedNetworksSsid0")]
        public static readonly AttributeTag WlanSavedNetworksSSID0 = new AttributeTag(0x0d13_5000, PropertyType.String);

        /// <summary>
        /// NetAttrWlanSavedNetworksConnectionType0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanConnectionTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanSavedNetworksConnectionType0 = new AttributeTag(0x0d14_a000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSavedNetworksSecurityType0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanSecurityValues
        ///  </summary>
        public static readonly AttributeTag WlanSavedNetworksSecurityType0 = new AttributeTag(0x0d14_b000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanCurrentSSID
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanCurrentSsid = new AttributeTag(0x0d13_7000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanCurrentBSSID
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanCurrentBssid = new AttributeTag(0x0d13_c000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanCurrentConnectionType
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : WlanConnectionTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanCurrentConnectionType = new AttributeTag(0x0d13_8000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanCurrentSecurityType
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : WlanSecurityValues
        ///  </summary>
        public static readonly AttributeTag WlanCurrentSecurityType = new AttributeTag(0x0d13_9000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanCurrentEapType
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanEapTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanCurrentEapType = new AttributeTag(0x0d13_a000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanCurrentLinkQuality
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : WlanLinkQualityValues
        ///  </summary>
        public static readonly AttributeTag WlanCurrentLinkQuality = new AttributeTag(0x0d13_b000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanPreferredChannelNumber
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanPreferredChannelNumber = new AttributeTag(0x0d13_f000 , PropertyType.Unsigned32);

        /// <summary>
        /// Alias with the same tag as WlanPreferredChannelNumber, the channel that is requested.
        /// The channel in use is WlanActualChannelNumber.
        /// </summary>
        [Obsolete("WlanChannelNumber has been renamed to WlanPreferredChannelNumber")]
        public static readonly AttributeTag WlanChannelNumber = new AttributeTag(0x0d13_f000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanActualChannelNumber
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag WlanActualChannelNumber = new AttributeTag(0x0d18_0000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSupportedChannelNumbers
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : System.UInt32[]
        ///  </summary>
        public static readonly AttributeTag WlanSupportedChannelNumbers = new AttributeTag(0x0d18_2000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanSupportedEapTypes
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : WlanEapTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedEapTypes = new AttributeTag(0x0d16_2000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSupportedConnectionTypes
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : Read
        ///        Type : WlanConnectionTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedConnectionTypes = new AttributeTag(0x0d16_3000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanBackgroundScanEnabled
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : ReadWrite
        ///        Type : System.Boolean
        ///  </summary>
        public static readonly AttributeTag WlanBackgroundScanEnabled = new AttributeTag(0x0d13_d000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrWlanCountryCode
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanCountryCode = new AttributeTag(0x0d13_e000 , PropertyType.String32);

        /// <summary>
        /// NetAttrWlanCountryCodeLockCondition
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanCountryCodeLockConditionValues
        ///  </summary>
        public static readonly AttributeTag WlanCountryCodeLockCondition = new AttributeTag(0x0d14_3000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanFactoryCountryCode
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanFactoryCountryCode = new AttributeTag(0x0d14_9000 , PropertyType.String32);

        /// <summary>
        /// NetAttrWlanSecurityIdentity
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanSecurityIdentity = new AttributeTag(0x0d14_0000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanSecurityKey
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanSecurityKey = new AttributeTag(0x0d14_1000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanClientCertificate
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag WlanClientCertificate = new AttributeTag(0x0d14_2000 , PropertyType.String);

        /// <summary>
        /// NetAttrWlanSkipServerCertificateValidation
        /// Returned By : HAL-DST
        ///  Visibility : Private
        ///  Permission : ReadWrite
        ///        Type : System.Boolean
        ///  </summary>
        public static readonly AttributeTag WlanSkipServerCertificateValidation = new AttributeTag(0x0d16_1000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrWlanSupportedCreateConnectionTypes
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanConnectionTypeValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedCreateConnectionTypes = new AttributeTag(0x0d14_4000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSupportedCreateAdHocSecurityTypes
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanSecurityValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedCreateAdHocSecurityTypes = new AttributeTag(0x0d14_5000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSupportedCreateAccessPointSecurityTypes
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanSecurityValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedCreateAccessPointSecurityTypes = new AttributeTag(0x0d14_6000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanConnectionStatus
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanConnectionStatusValues
        ///  </summary>
        public static readonly AttributeTag WlanConnectionStatus = new AttributeTag(0x0d14_8000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanQoSPriorityClass
        /// Returned By : HAI-DST
        ///  Visibility : Advanced
        ///  Permission : ReadWrite
        ///        Type : WlantQoSPriorityClassValues
        ///  </summary>
        public static readonly AttributeTag WlanQoSPriorityClass = new AttributeTag(0x0d14_c000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanSupportedQoSPriorityClasses
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : WlanQoSPriorityClassValues
        ///  </summary>
        public static readonly AttributeTag WlanSupportedQoSPriorityClasses = new AttributeTag(0x0d14_d000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrWlanIndoorUseOnly
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.Boolean
        ///  </summary>
        public static readonly AttributeTag WlanIndoorUseOnly = new AttributeTag(0x0d18_1000 , PropertyType.Boolean);

        /// <summary>
        /// NetAttrWlanSupportedCountryCodes
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.String[]
        ///  </summary>
        public static readonly AttributeTag WlanSupportedCountryCodes = new AttributeTag(0x0d18_3000 , PropertyType.String);

        /// <summary>
        /// NetAttrTCPIPv6AddressCount
        /// Returned By : HAL-DST
        ///  Visibility : Advanced
        ///  Permission : Read
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag TcpIPv6AddressCount = new AttributeTag(0x0d1c_0000 , PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPIPv6SubnetPrefix0
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : ReadWrite
        ///        Type : System.UInt32
        ///  </summary>
        public static readonly AttributeTag TcpIPv6SubnetPrefix0 = new AttributeTag(0x0d1c_1000, PropertyType.Unsigned32);

        /// <summary>
        /// NetAttrTCPIPv6ZoneIndex
        /// Returned By : HAL-DST
        ///  Visibility : Public
        ///  Permission : Read
        ///        Type : System.String
        ///  </summary>
        public static readonly AttributeTag TcpIPv6ZoneIndex = new AttributeTag(0x0d1c_2000, PropertyType.String);
    }
}
