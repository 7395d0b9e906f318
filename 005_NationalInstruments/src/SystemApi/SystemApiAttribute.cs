/*
 * Numeric identifiers for item attributes, plus the kinds of value an attribute can hold. Apart
 * from None, each identifier is a multiple of 0x1000 above 0x01000000. Some old names stay as
 * Obsolete aliases that share a value with their replacement, so code using either name reads the
 * same attribute.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Uniquely identifies an attribute.
    /// </summary>
    public enum AttributeTagID
    {
        None = 0,
        /// <summary>
        /// Listing order does not follow numeric order; for example, ItemIsDevice (0x01001000)
        /// comes after LastConflict (0x0100D000).
        /// </summary>
        ItemURI = 0x01000000,
        LastConflict = 0x0100D000,
        ItemIsDevice = 0x01001000,
        ItemIsChassis = 0x01028000,
        ConnectsToBusType = 0x01002000,
        ProvidesBusType = 0x01026000,
        VendorNumber = 0x01003000,
        VendorName = 0x01004000,
        ModelNumber = 0x01005000,
        HardwareCodeNIDNA = 0x0103E000,
        ModelName = 0x01006000,
        SerialNumber = 0x01007000,
        IsProductNI = 0x01008000,
        SimulatedVirtual = 0x01009000,
        ConnectsToLinkName = 0x0100A000,
        ProvidesLinkName = 0x01027000,
        SlotNumber = 0x0100B000,
        /// <summary>
        /// NumberOfSlots and ProvidesNumSlots are the same value, 0x0100C000, so switching a caller
        /// to the new name keeps the same attribute, and ToString may return either name.
        /// </summary>
        [Obsolete("NumberOfSlots has been renamed to ProvidesNumSlots")]
        NumberOfSlots = 0x0100C000,
        ProvidesNumSlots = 0x0100C000,
        ConnectsToNumSlots = 0x01048000,
        FirstSlotNumber = 0x0103B000,
        FirmwareRevision = 0x0102F000,
        SupportCalAny = 0x01020000,
        CalIntSupport = 0x01010000,
        CalIntLastTime = 0x01011000,
        CalIntLastTempC = 0x01012000,
        /// <summary>
        /// CalIntExpire has no replacement member, and its value 0x01013000 appears only here.
        /// </summary>
        [Obsolete("CalIntExpire is ignored by the framework.")]
        CalIntExpire = 0x01013000,
        CalExtSupport = 0x01014000,
        CalExtLastTime = 0x01015000,
        CalExtLastAdjustTime = 0x010B1000,
        /// <summary>
        /// CalExtLastVerifyOrAdjustTime has no alias; CalExtLastAdjustTime has a different value
        /// (0x010B1000), so moving to it changes which attribute is read.
        /// </summary>
        [Obsolete("CalExtLastVerifyOrAdjustTime is deprecated as of schema 14.0")]
        CalExtLastVerifyOrAdjustTime = 0x01104000,
        CalExtLastTempC = 0x01016000,
        /// <summary>
        /// CalExtExpire and CalExtNextTime are both 0x01017000.
        /// </summary>
        [Obsolete("CalExtExpire has been renamed to CalExtNextTime")]
        CalExtExpire = 0x01017000,
        CalExtNextTime = 0x01017000,
        CalExtRecommendedInterval = 0x01105000,
        CalMiscComments = 0x0102D000,
        CalExtSupportsWrite = 0x01107000,
        CalExtPassword = 0x01109000,
        CalExtNewPassword = 0x01110000,
        /// <summary>
        /// CurrentTempC is 0x0102E000, the same value as SensorTempReading0 further down, so the
        /// two names read the same attribute.
        /// </summary>
        [Obsolete("CurrentTempC has been renamed to SensorTempReading0")]
        CurrentTempC = 0x0102E000,
        PciPxiBus = 0x01018000,
        PciPxiDevice = 0x01019000,
        PciPxiFunction = 0x0101A000,
        PciPxiLWidthActual = 0x01030000,
        PciPxiLWidthMax = 0x01031000,
        [Obsolete("PciPxiLWidthSlot is deprecated as of schema 16.0")]
        PciPxiLWidthSlot = 0x01032000,
        PciPxiTrigBusNumber = 0x0103F000,
        UsbInterface = 0x0101B000,
        TcpPrimaryHostname = 0x01025000,
        TcpNumberOfAddr = 0x0102B000,
        TcpAddrIP0 = 0x0102C000,
        /// <summary>
        /// TcpPrimaryMAC and TcpDefaultPrimaryMAC share 0x01033000.
        /// </summary>
        [Obsolete("TcpPrimaryMAC has been renamed to TcpDefaultPrimaryMAC")]
        TcpPrimaryMAC = 0x01033000,
        TcpDefaultPrimaryMAC = 0x01033000,
        TcpCanMergeUsingMAC = 0x01034000,
        GpibPrimary = 0x01035000,
        GpibSecondary = 0x01036000,
        SerialPortBinding = 0x01049000,
        NumberOfDrivers = 0x0101C000,
        DriverItemName0 = 0x0101D000,
        DriverWeight0 = 0x0102A000,
        DriverProgName0 = 0x0101E000,
        DriverUserAlias0 = 0x0101F000,
        DriverUniqueID0 = 0x01022000,
        DriverSysapiSchema0 = 0x01037000,
        HasDriver = 0x01023000,
        IsPresentStatus = 0x01024000,
        ItemHasService = 0x01038000,
        NumberOfServices = 0x01039000,
        ServiceType0 = 0x0103A000,
        SystemDeviceClass = 0x0103C000,
        SystemUserComment = 0x0103D000,
        LastSystemShutdown = 0x01040000,
        NumSyncConnections = 0x01041000,
        ConnectsToSyncTypes = 0x01042000,
        ConnectsToSyncNames = 0x01043000,
        ProvidesSyncType = 0x01044000,
        ProvidesSyncName = 0x01045000,
        NumSyncLines = 0x01046000,
        StaticSyncReservations = 0x01047000,
        FirmwareSupportUpdate = 0x0104A000,
        FirmwareFilePattern = 0x0104B000,
        FirmwareAvailVerCount = 0x0104C000,
        FirmwareAvailVer0 = 0x0104D000,
        OperatingSystemArch = 0x0104E000,
        OperatingSystemVersion = 0x0104F000,
        OperatingSystemDesc = 0x01050000,
        SystemBootTime = 0x01051000,
        SystemBootSafeMode = 0x01052000,
        SystemBootDetails = 0x01053000,
        SupportRenameAlias = 0x01054000,
        /// <summary>
        /// SupportDeviceReset (0x01055000) and SupportDeviceResetModes (0x01085000) have different
        /// values, so they are separate attributes, not aliases; the same holds for SupportSelfTest
        /// and SupportSelfTestModes.
        /// </summary>
        [Obsolete("Use SupportDeviceResetModes rather than SupportDeviceReset")]
        SupportDeviceReset = 0x01055000,
        SupportDeviceResetModes = 0x01085000,
        [Obsolete("Use SupportSelfTestModes rather than SupportSelfTest")]
        SupportSelfTest = 0x01056000,
        SupportSelfTestModes = 0x01086000,
        SystemCpuMaxSpeed = 0x01057000,
        SystemCpuCount = 0x01058000,
        SystemCpuLoadTotal0 = 0x01059000,
        SystemCpuLoadIntr0 = 0x0105A000,
        SensorVoltCount = 0x0105B000,
        SensorVoltName0 = 0x0105C000,
        SensorVoltReading0 = 0x0105D000,
        SensorVoltNominal0 = 0x0105E000,
        SensorVoltLowerCritical0 = 0x0105F000,
        SensorVoltUpperCritical0 = 0x01060000,
        SensorFanCount = 0x01061000,
        SensorFanName0 = 0x01062000,
        SensorFanReading0 = 0x01063000,
        SensorTempCount = 0x01064000,
        SensorTempName0 = 0x01065000,
        /// <summary>
        /// SensorTempReading0 reuses 0x0102E000 from the obsolete CurrentTempC, so it sits outside
        /// the 0x01064000 to 0x01067000 run of the other temperature sensor IDs.
        /// </summary>
        SensorTempReading0 = 0x0102E000,
        SensorTempLowerCritical0 = 0x01066000,
        SensorTempUpperCritical0 = 0x01067000,
        SupportItemDelete = 0x01072000,
        OperationalState = 0x01073000,
        OrderablePartNumber = 0x01074000,
        HardwareRevision = 0x01075000,
        LifetimePowerOnHours = 0x01076000,
        PciPxiLSpeedMax = 0x01078000,
        PciPxiLSpeedActual = 0x01079000,
        SlotOffsetLeft = 0x0107A000,
        SystemCpuCoreCount = 0x010B2000
    }

    /// <summary>
    /// Attribute Type
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// Value kinds run from None (0) to Timestamp (7) with no gaps; an integer outside this
        /// range still casts to AttributeType but matches no name.
        /// </summary>
        None = 0,
        Bool = 1,
        Int = 2,
        UnsignedInt = 3,
        Double = 4,
        Guid = 5,
        UnicodeString = 6,
        Timestamp = 7
    }
    #endregion
}
