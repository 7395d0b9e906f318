/*
 * Holds shared attribute tags that name system-level properties of a target. Each tag pairs a
 * numeric id with the PropertyType its value is read or written as. Callers hand the static
 * readonly instances to property-bag calls; TimeSettingsModel, for example, requests CurrentTime,
 * CurrentTimeOffset and TimeZone through them. Two obsolete fields repeat the ids and types of
 * Disk0Total and Disk0Free, so the old and new names reach the same attribute.
 */
using System;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.Constants
{
	/// <summary>
	/// Static and internal, so code in this assembly reads the fields directly and never creates an
	/// instance; because the fields are readonly, every caller shares one AttributeTag object per
	/// attribute.
	/// </summary>
	internal static class SystemAttribute
	{
		public static readonly AttributeTag StateString = new AttributeTag(218169344, PropertyType.String);
		public static readonly AttributeTag HaltOnIPFailure = new AttributeTag(219156480, PropertyType.Boolean);
		public static readonly AttributeTag TcpFullDnsName = new AttributeTag(219234304, PropertyType.String);
		public static readonly AttributeTag ReservedBy = new AttributeTag(219267072, PropertyType.String);
		public static readonly AttributeTag CurrentLocale = new AttributeTag(219271168, PropertyType.String);
		public static readonly AttributeTag SupportedLocales = new AttributeTag(219275264, PropertyType.String);
		public static readonly AttributeTag CurrentTime = new AttributeTag(219279360, PropertyType.UInt64);
		public static readonly AttributeTag TimeZone = new AttributeTag(219283456, PropertyType.String);
		public static readonly AttributeTag CurrentTimeOffset = new AttributeTag(219328512, PropertyType.Single);
		public static readonly AttributeTag TimeZoneOlson = new AttributeTag(219471872, PropertyType.String);
		public static readonly AttributeTag PwdProtectResets = new AttributeTag(219287552, PropertyType.Boolean);
		public static readonly AttributeTag UserData1 = new AttributeTag(219312128, PropertyType.String);
		public static readonly AttributeTag UserData2 = new AttributeTag(219316224, PropertyType.String);
		public static readonly AttributeTag PrimaryChangeLocked = new AttributeTag(219320320, PropertyType.Boolean);
		public static readonly AttributeTag PrimaryAdapterItemName = new AttributeTag(219324416, PropertyType.String);
		/// <summary>
		/// The disk and memory tags below are all typed UInt32, so their values pass through the
		/// bag as unsigned 32-bit integers.
		/// </summary>
		public static readonly AttributeTag Disk0Total = new AttributeTag(219291648, PropertyType.UInt32);
		/// <summary>
		/// Kept as an alias: it is built with the same id and PropertyType as Disk0Total, so reads
		/// and writes through either field reach one attribute, and the compiler warns wherever
		/// this older name is used.
		/// </summary>
		[Obsolete("Disk0Size has been renamed to Disk0Total")]
		public static readonly AttributeTag Disk0Size = new AttributeTag(219291648, PropertyType.UInt32);
		public static readonly AttributeTag Disk0Free = new AttributeTag(219295744, PropertyType.UInt32);
		/// <summary>
		/// Same arrangement as Disk0Size: an alias of Disk0Free that shares its id and type.
		/// </summary>
		[Obsolete("Disk0SizeFree has been renamed to Disk0Free")]
		public static readonly AttributeTag Disk0SizeFree = new AttributeTag(219295744, PropertyType.UInt32);
		public static readonly AttributeTag MemoryPhysTotal = new AttributeTag(219480064, PropertyType.UInt32);
		public static readonly AttributeTag MemoryPhysFree = new AttributeTag(219484160, PropertyType.UInt32);
		public static readonly AttributeTag MemoryLargestBlock = new AttributeTag(219488256, PropertyType.UInt32);
		public static readonly AttributeTag MemoryVirtTotal = new AttributeTag(219492352, PropertyType.UInt32);
		public static readonly AttributeTag MemoryVirtFree = new AttributeTag(219496448, PropertyType.UInt32);
		public static readonly AttributeTag SystemConfigurationAccess = new AttributeTag(219504640, PropertyType.Int32);
		public static readonly AttributeTag CurrentFilesystem = new AttributeTag(219508736, PropertyType.String);
		public static readonly AttributeTag SupportedFilesystems = new AttributeTag(219512832, PropertyType.String);
		/// <summary>The imaging description.</summary>
		public static readonly AttributeTag ImageDescription = new AttributeTag(219516928, PropertyType.String);
		/// <summary>The imaging string ID.</summary>
		public static readonly AttributeTag ImageId = new AttributeTag(219521024, PropertyType.String);
		/// <summary>The imaging title.</summary>
		public static readonly AttributeTag ImageTitle = new AttributeTag(219525120, PropertyType.String);
		/// <summary>The imaging version.</summary>
		public static readonly AttributeTag ImageVersion = new AttributeTag(219529216, PropertyType.String);
		/// <summary>
		/// The four switch tags below are Boolean, unlike the string-typed imaging tags above.
		/// </summary>
		public static readonly AttributeTag SupportsWritableDipSwitches = new AttributeTag(219533312, PropertyType.Boolean);
		public static readonly AttributeTag UserDirectedSafeModeSwitch = new AttributeTag(219537408, PropertyType.Boolean);
		public static readonly AttributeTag ConsoleOutSwitch = new AttributeTag(219541504, PropertyType.Boolean);
		public static readonly AttributeTag IpResetSwitch = new AttributeTag(219545600, PropertyType.Boolean);
		public static readonly AttributeTag SafeModeVersion = new AttributeTag(219676672, PropertyType.String);
		public static readonly AttributeTag BootFlow = new AttributeTag(219680768, PropertyType.String);
		public static readonly AttributeTag ActualConnectedAddress = new AttributeTag(219684864, PropertyType.String);
		public static readonly AttributeTag ActualConnectedScheme = new AttributeTag(219688960, PropertyType.Int32);
	}
}
