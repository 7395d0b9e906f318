using System;

namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Firmware update status codes
    /// </summary>
    public enum FirmwareUpdateStatus
    {
        /// <summary>
        /// Negative values are update states that are in progress. Zero and the positive values are
        /// resting states after an update or none.
        /// </summary>
        ReadyPendingAutoRestart = -4,
        VerifyingNewImage = -3,
        WritingFlashingNewImage = -2,
        UpdateModeWaitingForImage = -1,
        CorruptCannotRun = 0,
        NoneInstalled = 1,
        InstalledNormalOperation = 2,
        ReadyPendingUserRestart = 3,
        ReadyPendingUserAction = 4,
        UpdateFailure = 5
    }

    /// <summary>
    /// Shutdown type - the expected condition when the system was shutdown.
    /// </summary>
    public enum ShutdownType : uint
    {
        /// <summary>
        /// Abnormal is 1 and AbnormalTemp is 2, in declaration order.
        /// </summary>
        Normal = 0,
        Abnormal,
        AbnormalTemp
    }

    /// <summary>
    /// Clock source
    /// </summary>
    public enum ClockSource
    {
        /// <summary>
        /// -1 marks an unknown source, so Internal is the first real source at 0.
        /// </summary>
        Unknown = -1,
        Internal = 0,
        ExternalBuiltInConnector,
        ExternalTimingModule
    }

    /// <summary>
    /// Type of a synchronization link.
    /// </summary>
    public enum SyncLinkType : uint
    {
        None = 0,
        Rtsi = 1,
        PxiTrig = 2
    }

    /// <summary>
    /// Remote clients that want to reserve this syncLine publish this attribute.
    /// </summary>
    public enum SyncReservationType : uint
    {
        None = 0,
        Explicit = 1,
        Implicit = 2
    }

    /// <summary>
    /// System device groups
    /// </summary>
    public enum GroupType
    {
        /// <summary>
        /// Sequential IDs, with 0 reserved; a mixed-case hex prefix such as 0X00A is still the
        /// value 10.
        /// </summary>
        Reserved = 0,
        SystemAPI = 0x001,
        DAQ = 0x002,
        GPIB = 0x003,
        VISA = 0x004,
        RIO = 0x005,
        FieldPoint = 0x006,
        IMAQ = 0x007,
        Motion = 0x008,
        VXI = 0x009,
        CAN = 0X00A,
        PXI = 0x00B,
        Serial = 0X00C,
        SCS = 0x00D,
        PTP1588 = 0x00E,
        Xnet = 0x00F,
        ModularInstruments = 0x010,
        Osi = 0x011
    }

    /// <summary>
    /// Where a system locale is allowed.
    /// </summary>
    public enum Locale
    {
        /// <summary>
        /// These values are Windows LCIDs, for example 0x0409 for English; Default is 0 and is not
        /// an LCID.
        /// </summary>
        Default = 0x0000,
        ChineseTraditional = 0x0404,
        ChineseSimplified = 0x0804,
        English = 0x0409,
        French = 0x040C,
        German = 0x0407,
        Japanese = 0x0411,
        Korean = 0x0412
    } // Locale

    #endregion
}
