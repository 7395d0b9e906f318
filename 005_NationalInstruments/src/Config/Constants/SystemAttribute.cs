using NationalInstruments.Config;
using NationalInstruments.Internal.SystemApi;
using System;

namespace NationalInstruments.Config.Constants
{
    /// <summary>
    /// Each tag pairs a numeric attribute ID with the property type used to read it; the ID and
    /// type must stay in step with what the device reports. The IDs are spaced 4096 (0x1000) apart,
    /// for example 219267072 and 219271168, so a new tag must not reuse an existing number. Two
    /// entries share a number on purpose only where an obsolete name aliases its replacement, as
    /// with Disk0Size and Disk0Free's old name.
    /// </summary>
    internal static class SystemAttribute
    {
        /// <summary>
        /// The current state of the system.
        /// </summary>        
        public static readonly AttributeTag StateString = new AttributeTag(218169344, PropertyType.String);

        /// <summary>
        /// Halt on IP failure or continue on failure.
        /// </summary>        
        public static readonly AttributeTag HaltOnIPFailure = new AttributeTag(219156480, PropertyType.Bool);

        /// <summary>
        /// Get TCP/IP full DNS name.
        /// </summary>        
        public static readonly AttributeTag TcpFullDnsName = new AttributeTag(219234304, PropertyType.String);

        /// <summary>
        /// Get reserver by.
        /// </summary>        
        public static readonly AttributeTag ReservedBy = new AttributeTag(219267072, PropertyType.String);

        /// <summary>
        /// Get current locale.
        /// </summary>        
        public static readonly AttributeTag CurrentLocale = new AttributeTag(219271168, PropertyType.String);

        /// <summary>
        /// Get supported locales.
        /// </summary>        
        public static readonly AttributeTag SupportedLocales = new AttributeTag(219275264, PropertyType.String);

        /// <summary>
        /// Current time (GMT).
        /// </summary>        
        public static readonly AttributeTag CurrentTime = new AttributeTag(219279360, PropertyType.Timestamp);

        /// <summary>
        /// TimeZone.
        /// </summary>        
        public static readonly AttributeTag TimeZone = new AttributeTag(219283456, PropertyType.String);

        /// <summary>
        /// Current time offset from GMT (seconds).
        /// </summary>        
        public static readonly AttributeTag CurrentTimeOffset = new AttributeTag(219328512, PropertyType.I32);

        /// <summary>
        /// Timezone in Olson format
        /// </summary>        
        public static readonly AttributeTag TimeZoneOlson = new AttributeTag(219471872, PropertyType.String);

        /// <summary>
        /// Date and time changes reset security.
        /// </summary>        
        public static readonly AttributeTag PwdProtectResets = new AttributeTag(219287552, PropertyType.Bool);

        /// <summary>
        /// Get user data 1.
        /// </summary>        
        public static readonly AttributeTag UserData1 = new AttributeTag(219312128, PropertyType.String);

        /// <summary>
        /// Get user data 2.
        /// </summary>        
        public static readonly AttributeTag UserData2 = new AttributeTag(219316224, PropertyType.String);

        /// <summary>
        /// Get primary change locked.
        /// </summary>        
        public static readonly AttributeTag PrimaryChangeLocked = new AttributeTag(219320320, PropertyType.Bool);

        /// <summary>
        /// Get primary adapter item name.
        /// </summary>        
        public static readonly AttributeTag PrimaryAdapterItemName = new AttributeTag(219324416, PropertyType.String);

        /// <summary>
        /// Disk 0 size.
        /// </summary>        
        public static readonly AttributeTag Disk0Total = new AttributeTag(219291648, PropertyType.U64);

        /// <summary>
        /// Disk 0 size.
        /// </summary>        
        [Obsolete("Disk0Size has been renamed to Disk0Total")]
        public static readonly AttributeTag Disk0Size = new AttributeTag(219291648, PropertyType.U64);

        /// <summary>
        /// Disk 0 size free.
        /// </summary>        
        public static readonly AttributeTag Disk0Free = new AttributeTag(219295744, PropertyType.U64);

        /// <summary>
        /// Disk 0 size free.
        /// </summary>        
        [Obsolete("Disk0SizeFree has been renamed to Disk0Free")]
        public static readonly AttributeTag Disk0SizeFree = new AttributeTag(219295744, PropertyType.U64);

        /// <summary>
        /// The total available RAM.
        /// </summary>        
        public static readonly AttributeTag MemoryPhysTotal = new AttributeTag(219480064, PropertyType.U64);

        /// <summary>
        /// The current amount of free available physical RAM.
        /// </summary>        
        public static readonly AttributeTag MemoryPhysFree = new AttributeTag(219484160, PropertyType.U64);

        /// <summary>
        /// The current physical memory fragmentation is represented by a measure of the largest block free of physical RAM in the system.
        /// </summary>        
        public static readonly AttributeTag MemoryLargestBlock = new AttributeTag(219488256, PropertyType.U64);

        /// <summary>
        /// The total number of Virtual Memory available on the System.
        /// </summary>        
        public static readonly AttributeTag MemoryVirtTotal = new AttributeTag(219492352, PropertyType.U64);

        /// <summary>
        /// The total number of Virtual Memory available on the System that has not been allocated for a task or process.
        /// </summary>        
        public static readonly AttributeTag MemoryVirtFree = new AttributeTag(219496448, PropertyType.U64);

        /// <summary>
        /// Indicates if local user can change system parameters such as 
        /// time and IP configuration.
        /// </summary>        
        public static readonly AttributeTag SystemConfigurationAccess = new AttributeTag(219504640, PropertyType.U32);

        /// <summary>
        /// Current filesystem type.
        /// </summary>        
        public static readonly AttributeTag CurrentFilesystem = new AttributeTag(219508736, PropertyType.String);

        /// <summary>
        /// Supported filesystem types.
        /// </summary>        
        public static readonly AttributeTag SupportedFilesystems = new AttributeTag(219512832, PropertyType.String);

        /// <summary>
        /// Human readable version of safe mode image on the device.
        /// </summary>        
        public static readonly AttributeTag ImageDescription = new AttributeTag(219516928, PropertyType.String);

        /// <summary>
        /// Safe mode image ID as a human-readable but possibly translated string.
        /// </summary>        
        public static readonly AttributeTag ImageId = new AttributeTag(219521024, PropertyType.String);

        /// <summary>
        /// Safe mode image title.
        /// </summary>        
        public static readonly AttributeTag ImageTitle = new AttributeTag(219525120, PropertyType.String);

        /// <summary>
        /// Native image version.
        /// </summary>        
        public static readonly AttributeTag ImageVersion = new AttributeTag(219529216, PropertyType.String);

        /// <summary>
        /// Supports if dip switches persistence.
        /// </summary>        
        public static readonly AttributeTag SupportsWritableDipSwitches = new AttributeTag(219533312, PropertyType.Bool);

        /// <summary>
        /// User has set safe mode switch. The user can override the safe mode switch.
        /// </summary>        
        public static readonly AttributeTag UserDirectedSafeModeSwitch = new AttributeTag(219537408, PropertyType.Bool);

        /// <summary>
        /// True is Console Out switch is on, false if off.
        /// </summary>        
        public static readonly AttributeTag ConsoleOutSwitch = new AttributeTag(219541504, PropertyType.Bool);

        /// <summary>
        /// Get Ip Reset switch value.
        /// </summary>        
        public static readonly AttributeTag IpResetSwitch = new AttributeTag(219545600, PropertyType.Bool);

        /// <summary>
        /// Get Safe mode Version.
        /// </summary>        
        public static readonly AttributeTag SafeModeVersion = new AttributeTag(219676672, PropertyType.String);

        /// <summary>
        /// Indicates BootFlow.
        /// </summary>        
        public static readonly AttributeTag BootFlow = new AttributeTag(219680768, PropertyType.String);

        /// <summary>
        /// The host that is connected to the target
        /// </summary>        
        public static readonly AttributeTag ActualConnectedAddress = new AttributeTag(219684864, PropertyType.String);

        /// <summary>
        /// Indicates the scheme of the connection
        /// </summary>        
        public static readonly AttributeTag ActualConnectedScheme = new AttributeTag(219688960, PropertyType.U32);
    }
}
