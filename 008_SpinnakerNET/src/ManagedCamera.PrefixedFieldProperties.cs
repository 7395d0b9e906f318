#pragma warning disable 1591

using System.Resources;
using System.Drawing.Imaging;

namespace SpinnakerNET
{
    public partial class ManagedCamera : ManagedCameraBase, IManagedCamera
    {
        #region Properties

        /// <summary>
        /// Holds an Integer node. The getter returns _U3VMaxDeviceResponseTime unchanged, so two
        /// reads with no set between them yield the same object.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VMaxDeviceResponseTime
        {
            get
            {
                return this._U3VMaxDeviceResponseTime;
            }
            set
            {
                // Stores the reference exactly as given. Null is accepted, after which reads
                // return null and a caller that dereferences the result throws
                // NullReferenceException.
                this._U3VMaxDeviceResponseTime = value;
            }
        }

        /// <summary>
        /// Integer node. Because the property is virtual, a derived class can replace this plain
        /// field access, and calls through a ManagedCamera-typed reference reach the override.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VNumberOfStreamChannels
        {
            get
            {
                return this._U3VNumberOfStreamChannels;
            }
            set
            {
                this._U3VNumberOfStreamChannels = value;
            }
        }

        /// <summary>
        /// A BoolNode, not a bool. Reading the property yields the node object, and the boolean
        /// itself has to be read from that node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode U3VCPSIRMAvailable
        {
            get
            {
                return this._U3VCPSIRMAvailable;
            }
            set
            {
                this._U3VCPSIRMAvailable = value;
            }
        }

        /// <summary>
        /// Enumeration node. Assigning the property swaps the node object only; it does not select
        /// any entry on the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration U3VCurrentSpeed
        {
            get
            {
                return this._U3VCurrentSpeed;
            }
            set
            {
                this._U3VCurrentSpeed = value;
            }
        }

        /// <summary>
        /// BoolNode reference with no lock around it. .NET reference reads and writes are atomic,
        /// so a concurrent reader sees either the old node or the new one, never a torn value.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode U3VCPIIDC2Available
        {
            get
            {
                return this._U3VCPIIDC2Available;
            }
            set
            {
                this._U3VCPIIDC2Available = value;
            }
        }

        /// <summary>
        /// Integer node held in _U3VCPCapability. Nothing validates it or derives anything from it
        /// when it is set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VCPCapability
        {
            get
            {
                return this._U3VCPCapability;
            }
            set
            {
                this._U3VCPCapability = value;
            }
        }

        /// <summary>
        /// Integer node. Replacing it affects only later reads of this property, because no other
        /// accessor here reads _U3VAccessPrivilege.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VAccessPrivilege
        {
            get
            {
                return this._U3VAccessPrivilege;
            }
            set
            {
                this._U3VAccessPrivilege = value;
            }
        }

        /// <summary>
        /// Integer node. The setter performs no range check, so any limits come into play only when
        /// a value is written through the node itself.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VMaxAcknowledgeTransferLength
        {
            get
            {
                return this._U3VMaxAcknowledgeTransferLength;
            }
            set
            {
                this._U3VMaxAcknowledgeTransferLength = value;
            }
        }

        /// <summary>
        /// Integer node, stored and returned as is, with no copy made on either path.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VMessageChannelID
        {
            get
            {
                return this._U3VMessageChannelID;
            }
            set
            {
                this._U3VMessageChannelID = value;
            }
        }

        /// <summary>
        /// BoolNode reference. It is independent of _U3VCPIIDC2Available and _U3VCPSIRMAvailable,
        /// which live in separate fields.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode U3VCPEIRMAvailable
        {
            get
            {
                return this._U3VCPEIRMAvailable;
            }
            set
            {
                this._U3VCPEIRMAvailable = value;
            }
        }

        /// <summary>
        /// Integer node. It pairs by name with U3VMaxAcknowledgeTransferLength, but the two
        /// accessors share no state.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VMaxCommandTransferLength
        {
            get
            {
                return this._U3VMaxCommandTransferLength;
            }
            set
            {
                this._U3VMaxCommandTransferLength = value;
            }
        }

        /// <summary>
        /// Integer node. The major and minor parts sit in separate fields, so a caller who wants
        /// both must read both nodes.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VVersionMajor
        {
            get
            {
                return this._U3VVersionMajor;
            }
            set
            {
                this._U3VVersionMajor = value;
            }
        }

        /// <summary>
        /// Integer node kept apart from the major-version node. Setting one never changes the
        /// other.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer U3VVersionMinor
        {
            get
            {
                return this._U3VVersionMinor;
            }
            set
            {
                this._U3VVersionMinor = value;
            }
        }

        /// <summary>
        /// Integer node. The property returns the node, not a count, so getting the number takes a
        /// further read on the returned object.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LinkErrorCount
        {
            get
            {
                return this._LinkErrorCount;
            }
            set
            {
                this._LinkErrorCount = value;
            }
        }

        /// <summary>
        /// Integer node in _PayloadSize, returned without copying. Anything a caller changes
        /// through it is changed on the shared instance that every later reader receives.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PayloadSize
        {
            get
            {
                return this._PayloadSize;
            }
            set
            {
                this._PayloadSize = value;
            }
        }

        /// <summary>
        /// Integer node. The accessor keeps only the reference and no value of its own, so it never
        /// caches or refreshes anything.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PacketResendRequestCount
        {
            get
            {
                return this._PacketResendRequestCount;
            }
            set
            {
                this._PacketResendRequestCount = value;
            }
        }

        /// <summary>
        /// Integer node. Like every property in this class, it has both a public getter and a
        /// public setter, so any holder of the camera object can replace it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LinkRecoveryCount
        {
            get
            {
                return this._LinkRecoveryCount;
            }
            set
            {
                this._LinkRecoveryCount = value;
            }
        }

        /// <summary>
        /// Integer node. It is typed Integer, unlike the Float timeout nodes further down, so
        /// callers should expect an integer-valued node here.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransmissionDelayMax
        {
            get
            {
                return this._TransmissionDelayMax;
            }
            set
            {
                this._TransmissionDelayMax = value;
            }
        }

        /// <summary>
        /// Integer node read and written directly through _PauseFrameCount, with no side effects.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PauseFrameCount
        {
            get
            {
                return this._PauseFrameCount;
            }
            set
            {
                this._PauseFrameCount = value;
            }
        }

        /// <summary>
        /// Integer node. Its average and maximum counterparts are stored separately, and no
        /// accessor computes one from the other.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransmissionDelayAverage
        {
            get
            {
                return this._TransmissionDelayAverage;
            }
            set
            {
                this._TransmissionDelayAverage = value;
            }
        }

        /// <summary>
        /// Integer node. The getter has no null guard, so a field that was never assigned is handed
        /// straight back to the caller.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PacketResendRequestsDroppedCount
        {
            get
            {
                return this._PacketResendRequestsDroppedCount;
            }
            set
            {
                this._PacketResendRequestsDroppedCount = value;
            }
        }

        /// <summary>
        /// Integer node rather than a BoolNode, even though it sits among flags. Callers must use
        /// the integer node interface to read it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TLParamsLocked
        {
            get
            {
                return this._TLParamsLocked;
            }
            set
            {
                this._TLParamsLocked = value;
            }
        }

        /// <summary>
        /// Integer node. It is independent of TransmissionDelayMax and TransmissionDelayAverage
        /// despite the shared name prefix.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransmissionDelay
        {
            get
            {
                return this._TransmissionDelay;
            }
            set
            {
                this._TransmissionDelay = value;
            }
        }

        /// <summary>
        /// BoolNode reference. Reassigning it does not turn any feature on or off; only writes
        /// through the node object can do that.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode UserSetFeatureEnable
        {
            get
            {
                return this._UserSetFeatureEnable;
            }
            set
            {
                this._UserSetFeatureEnable = value;
            }
        }

        /// <summary>
        /// Command node. Reading the property executes nothing; a save happens only when the
        /// returned node's execute call is made.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command UserSetSave
        {
            get
            {
                return this._UserSetSave;
            }
            set
            {
                this._UserSetSave = value;
            }
        }

        /// <summary>
        /// Enumeration node. Changing which node is stored does not change which entry UserSetSave
        /// or UserSetLoad act on, since those accessors read their own fields.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration UserSetSelector
        {
            get
            {
                return this._UserSetSelector;
            }
            set
            {
                this._UserSetSelector = value;
            }
        }

        /// <summary>
        /// Command node. It is fetched exactly like UserSetSave, and the accessor never runs the
        /// command itself.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command UserSetLoad
        {
            get
            {
                return this._UserSetLoad;
            }
            set
            {
                this._UserSetLoad = value;
            }
        }

        /// <summary>
        /// Enumeration node. The getter returns the node object, so reading the current entry needs
        /// a call on that object.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceType
        {
            get
            {
                return this._DeviceType;
            }
            set
            {
                this._DeviceType = value;
            }
        }

        /// <summary>
        /// A StringNode reference, not a string. The text has to be read from the node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode DeviceFamilyName
        {
            get
            {
                return this._DeviceFamilyName;
            }
            set
            {
                this._DeviceFamilyName = value;
            }
        }

        /// <summary>
        /// Integer node. The three version parts (major, minor, sub-minor) are three separate
        /// fields with no combined accessor.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceSFNCVersionMajor
        {
            get
            {
                return this._DeviceSFNCVersionMajor;
            }
            set
            {
                this._DeviceSFNCVersionMajor = value;
            }
        }

        /// <summary>
        /// Integer node for the minor part, independent of the major and sub-minor fields.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceSFNCVersionMinor
        {
            get
            {
                return this._DeviceSFNCVersionMinor;
            }
            set
            {
                this._DeviceSFNCVersionMinor = value;
            }
        }

        /// <summary>
        /// Integer node for the sub-minor part. Replacing it leaves the other two version nodes
        /// untouched.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceSFNCVersionSubMinor
        {
            get
            {
                return this._DeviceSFNCVersionSubMinor;
            }
            set
            {
                this._DeviceSFNCVersionSubMinor = value;
            }
        }

        /// <summary>
        /// Integer node. Swapping this reference does not re-point the manifest version and URL
        /// nodes below, which each read only their own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestEntrySelector
        {
            get
            {
                return this._DeviceManifestEntrySelector;
            }
            set
            {
                this._DeviceManifestEntrySelector = value;
            }
        }

        /// <summary>
        /// Integer node, one of three XML version parts, each with its own backing field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestXMLMajorVersion
        {
            get
            {
                return this._DeviceManifestXMLMajorVersion;
            }
            set
            {
                this._DeviceManifestXMLMajorVersion = value;
            }
        }

        /// <summary>
        /// Integer node for the middle XML version part.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestXMLMinorVersion
        {
            get
            {
                return this._DeviceManifestXMLMinorVersion;
            }
            set
            {
                this._DeviceManifestXMLMinorVersion = value;
            }
        }

        /// <summary>
        /// Integer node for the last XML version part.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestXMLSubMinorVersion
        {
            get
            {
                return this._DeviceManifestXMLSubMinorVersion;
            }
            set
            {
                this._DeviceManifestXMLSubMinorVersion = value;
            }
        }

        /// <summary>
        /// Integer node. The schema version is held apart from the XML version nodes above.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestSchemaMajorVersion
        {
            get
            {
                return this._DeviceManifestSchemaMajorVersion;
            }
            set
            {
                this._DeviceManifestSchemaMajorVersion = value;
            }
        }

        /// <summary>
        /// Integer node for the schema minor part, stored directly with no derivation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceManifestSchemaMinorVersion
        {
            get
            {
                return this._DeviceManifestSchemaMinorVersion;
            }
            set
            {
                this._DeviceManifestSchemaMinorVersion = value;
            }
        }

        /// <summary>
        /// StringNode reference. A null stored here is returned as null, not as an empty string.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode DeviceManifestPrimaryURL
        {
            get
            {
                return this._DeviceManifestPrimaryURL;
            }
            set
            {
                this._DeviceManifestPrimaryURL = value;
            }
        }

        /// <summary>
        /// StringNode reference, independent of DeviceManifestPrimaryURL.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode DeviceManifestSecondaryURL
        {
            get
            {
                return this._DeviceManifestSecondaryURL;
            }
            set
            {
                this._DeviceManifestSecondaryURL = value;
            }
        }

        /// <summary>
        /// Integer node. It is the only transport-layer version part among these properties.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceTLVersionSubMinor
        {
            get
            {
                return this._DeviceTLVersionSubMinor;
            }
            set
            {
                this._DeviceTLVersionSubMinor = value;
            }
        }

        /// <summary>
        /// Integer node. The setter replaces the reference only, so it does not change which
        /// connection DeviceConnectionSpeed or DeviceConnectionStatus report.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceConnectionSelector
        {
            get
            {
                return this._DeviceConnectionSelector;
            }
            set
            {
                this._DeviceConnectionSelector = value;
            }
        }

        /// <summary>
        /// Integer node returned from _DeviceConnectionSpeed with no conversion of units or type.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceConnectionSpeed
        {
            get
            {
                return this._DeviceConnectionSpeed;
            }
            set
            {
                this._DeviceConnectionSpeed = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored and returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceConnectionStatus
        {
            get
            {
                return this._DeviceConnectionStatus;
            }
            set
            {
                this._DeviceConnectionStatus = value;
            }
        }

        /// <summary>
        /// Integer node. It is typed Integer, unlike the Enumeration-typed selectors elsewhere in
        /// this class.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceLinkSelector
        {
            get
            {
                return this._DeviceLinkSelector;
            }
            set
            {
                this._DeviceLinkSelector = value;
            }
        }

        /// <summary>
        /// Enumeration node. Assigning the property never writes a mode to the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceLinkThroughputLimitMode
        {
            get
            {
                return this._DeviceLinkThroughputLimitMode;
            }
            set
            {
                this._DeviceLinkThroughputLimitMode = value;
            }
        }

        /// <summary>
        /// Integer node. No accessor here reads it to size or bound any other value.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceLinkConnectionCount
        {
            get
            {
                return this._DeviceLinkConnectionCount;
            }
            set
            {
                this._DeviceLinkConnectionCount = value;
            }
        }

        /// <summary>
        /// Enumeration node kept independent of DeviceLinkHeartbeatTimeout.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceLinkHeartbeatMode
        {
            get
            {
                return this._DeviceLinkHeartbeatMode;
            }
            set
            {
                this._DeviceLinkHeartbeatMode = value;
            }
        }

        /// <summary>
        /// Float node, so its value is floating point, unlike the Integer link nodes above it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float DeviceLinkHeartbeatTimeout
        {
            get
            {
                return this._DeviceLinkHeartbeatTimeout;
            }
            set
            {
                this._DeviceLinkHeartbeatTimeout = value;
            }
        }

        /// <summary>
        /// Float node. It shares no field with the heartbeat timeout node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float DeviceLinkCommandTimeout
        {
            get
            {
                return this._DeviceLinkCommandTimeout;
            }
            set
            {
                this._DeviceLinkCommandTimeout = value;
            }
        }

        /// <summary>
        /// Integer node. The stream channel nodes that follow each read only their own field, so
        /// replacing this one does not redirect them.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceStreamChannelSelector
        {
            get
            {
                return this._DeviceStreamChannelSelector;
            }
            set
            {
                this._DeviceStreamChannelSelector = value;
            }
        }

        /// <summary>
        /// Enumeration node returned as is.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceStreamChannelType
        {
            get
            {
                return this._DeviceStreamChannelType;
            }
            set
            {
                this._DeviceStreamChannelType = value;
            }
        }

        /// <summary>
        /// Integer node. It holds only a reference and does nothing to the link nodes above.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceStreamChannelLink
        {
            get
            {
                return this._DeviceStreamChannelLink;
            }
            set
            {
                this._DeviceStreamChannelLink = value;
            }
        }

        /// <summary>
        /// Enumeration node. The accessor does no byte swapping; any endianness handling lies with
        /// whatever uses the node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceStreamChannelEndianness
        {
            get
            {
                return this._DeviceStreamChannelEndianness;
            }
            set
            {
                this._DeviceStreamChannelEndianness = value;
            }
        }

        /// <summary>
        /// Integer node. The setter does not check the size against PayloadSize or any other node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DeviceStreamChannelPacketSize
        {
            get
            {
                return this._DeviceStreamChannelPacketSize;
            }
            set
            {
                this._DeviceStreamChannelPacketSize = value;
            }
        }

        /// <summary>
        /// Command node. The accessor never executes it, so getting it has no effect on the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command DeviceFeaturePersistenceStart
        {
            get
            {
                return this._DeviceFeaturePersistenceStart;
            }
            set
            {
                this._DeviceFeaturePersistenceStart = value;
            }
        }

        /// <summary>
        /// Command node, held apart from DeviceFeaturePersistenceStart. The accessors enforce no
        /// start/end ordering.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command DeviceFeaturePersistenceEnd
        {
            get
            {
                return this._DeviceFeaturePersistenceEnd;
            }
            set
            {
                this._DeviceFeaturePersistenceEnd = value;
            }
        }

        /// <summary>
        /// Command node. Reading the property runs nothing.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command DeviceRegistersStreamingStart
        {
            get
            {
                return this._DeviceRegistersStreamingStart;
            }
            set
            {
                this._DeviceRegistersStreamingStart = value;
            }
        }

        /// <summary>
        /// Command node. Any pairing with DeviceRegistersStreamingStart is up to the caller; the
        /// accessors impose none.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command DeviceRegistersStreamingEnd
        {
            get
            {
                return this._DeviceRegistersStreamingEnd;
            }
            set
            {
                this._DeviceRegistersStreamingEnd = value;
            }
        }

        /// <summary>
        /// Command node. The accessor does not run a check; executing the returned node does.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command DeviceRegistersCheck
        {
            get
            {
                return this._DeviceRegistersCheck;
            }
            set
            {
                this._DeviceRegistersCheck = value;
            }
        }

        /// <summary>
        /// BoolNode reference. The getter does not run DeviceRegistersCheck first; it simply
        /// returns the stored node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode DeviceRegistersValid
        {
            get
            {
                return this._DeviceRegistersValid;
            }
            set
            {
                this._DeviceRegistersValid = value;
            }
        }

        /// <summary>
        /// Enumeration node. Swapping it leaves DeviceClockFrequency untouched, since that property
        /// reads its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceClockSelector
        {
            get
            {
                return this._DeviceClockSelector;
            }
            set
            {
                this._DeviceClockSelector = value;
            }
        }

        /// <summary>
        /// Float node returned without conversion.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float DeviceClockFrequency
        {
            get
            {
                return this._DeviceClockFrequency;
            }
            set
            {
                this._DeviceClockFrequency = value;
            }
        }

        /// <summary>
        /// Enumeration node, independent of the baud-rate node that follows.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceSerialPortSelector
        {
            get
            {
                return this._DeviceSerialPortSelector;
            }
            set
            {
                this._DeviceSerialPortSelector = value;
            }
        }

        /// <summary>
        /// Enumeration node rather than Integer, so a rate is chosen by entry, not by an arbitrary
        /// number.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DeviceSerialPortBaudRate
        {
            get
            {
                return this._DeviceSerialPortBaudRate;
            }
            set
            {
                this._DeviceSerialPortBaudRate = value;
            }
        }

        /// <summary>
        /// Integer node. The property returns the node, not a time value, so reading it twice gives
        /// the same object even if the underlying value changed.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer Timestamp
        {
            get
            {
                return this._Timestamp;
            }
            set
            {
                this._Timestamp = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored and returned directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SensorTaps
        {
            get
            {
                return this._SensorTaps;
            }
            set
            {
                this._SensorTaps = value;
            }
        }

        /// <summary>
        /// Enumeration node, kept independent of SensorTaps.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SensorDigitizationTaps
        {
            get
            {
                return this._SensorDigitizationTaps;
            }
            set
            {
                this._SensorDigitizationTaps = value;
            }
        }

        /// <summary>
        /// Enumeration node. Replacing it does not redirect RegionMode or RegionDestination, which
        /// read only their own fields.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration RegionSelector
        {
            get
            {
                return this._RegionSelector;
            }
            set
            {
                this._RegionSelector = value;
            }
        }

        /// <summary>
        /// Enumeration node returned from _RegionMode as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration RegionMode
        {
            get
            {
                return this._RegionMode;
            }
            set
            {
                this._RegionMode = value;
            }
        }

        /// <summary>
        /// Enumeration node. The setter accepts any Enumeration reference, including null.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration RegionDestination
        {
            get
            {
                return this._RegionDestination;
            }
            set
            {
                this._RegionDestination = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored apart from ImageComponentEnable.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ImageComponentSelector
        {
            get
            {
                return this._ImageComponentSelector;
            }
            set
            {
                this._ImageComponentSelector = value;
            }
        }

        /// <summary>
        /// BoolNode reference. Reading the property does not query any component state.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode ImageComponentEnable
        {
            get
            {
                return this._ImageComponentEnable;
            }
            set
            {
                this._ImageComponentEnable = value;
            }
        }

        /// <summary>
        /// Integer node. The getter does not compare it against OffsetX or any other node; any
        /// geometry limits must come from the nodes themselves.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                this._Width = value;
            }
        }

        /// <summary>
        /// Integer node, independent of the Width field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                this._Height = value;
            }
        }

        /// <summary>
        /// Integer node. Setting the property replaces the node reference; it never moves an offset
        /// on the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer OffsetX
        {
            get
            {
                return this._OffsetX;
            }
            set
            {
                this._OffsetX = value;
            }
        }

        /// <summary>
        /// Integer node returned from _OffsetY as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer OffsetY
        {
            get
            {
                return this._OffsetY;
            }
            set
            {
                this._OffsetY = value;
            }
        }

        /// <summary>
        /// Integer node. Nothing here derives it from Width or a pixel format.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LinePitch
        {
            get
            {
                return this._LinePitch;
            }
            set
            {
                this._LinePitch = value;
            }
        }

        /// <summary>
        /// Enumeration node. Replacing it does not change what PixelFormatInfoID returns, since
        /// that accessor reads its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration PixelFormatInfoSelector
        {
            get
            {
                return this._PixelFormatInfoSelector;
            }
            set
            {
                this._PixelFormatInfoSelector = value;
            }
        }

        /// <summary>
        /// Integer node, stored and returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PixelFormatInfoID
        {
            get
            {
                return this._PixelFormatInfoID;
            }
            set
            {
                this._PixelFormatInfoID = value;
            }
        }

        /// <summary>
        /// Enumeration node returned without change.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration Deinterlacing
        {
            get
            {
                return this._Deinterlacing;
            }
            set
            {
                this._Deinterlacing = value;
            }
        }

        /// <summary>
        /// Enumeration node, held apart from the quality and bitrate nodes below.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ImageCompressionRateOption
        {
            get
            {
                return this._ImageCompressionRateOption;
            }
            set
            {
                this._ImageCompressionRateOption = value;
            }
        }

        /// <summary>
        /// Integer node. Its setter performs no range check on the reference it receives.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer ImageCompressionQuality
        {
            get
            {
                return this._ImageCompressionQuality;
            }
            set
            {
                this._ImageCompressionQuality = value;
            }
        }

        /// <summary>
        /// Float node, unlike the Integer quality node above.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float ImageCompressionBitrate
        {
            get
            {
                return this._ImageCompressionBitrate;
            }
            set
            {
                this._ImageCompressionBitrate = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored directly with no validation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ImageCompressionJPEGFormatOption
        {
            get
            {
                return this._ImageCompressionJPEGFormatOption;
            }
            set
            {
                this._ImageCompressionJPEGFormatOption = value;
            }
        }

        /// <summary>
        /// Command node. Getting it never aborts acquisition; only executing the node does.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command AcquisitionAbort
        {
            get
            {
                return this._AcquisitionAbort;
            }
            set
            {
                this._AcquisitionAbort = value;
            }
        }

        /// <summary>
        /// Command node. The accessor runs nothing and imposes no order relative to
        /// AcquisitionAbort.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command AcquisitionArm
        {
            get
            {
                return this._AcquisitionArm;
            }
            set
            {
                this._AcquisitionArm = value;
            }
        }

        /// <summary>
        /// Enumeration node. Changing this reference does not change which node AcquisitionStatus
        /// returns.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration AcquisitionStatusSelector
        {
            get
            {
                return this._AcquisitionStatusSelector;
            }
            set
            {
                this._AcquisitionStatusSelector = value;
            }
        }

        /// <summary>
        /// BoolNode reference. The getter reads no status itself; the boolean has to come from the
        /// node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode AcquisitionStatus
        {
            get
            {
                return this._AcquisitionStatus;
            }
            set
            {
                this._AcquisitionStatus = value;
            }
        }

        /// <summary>
        /// Integer node. It is not combined with TriggerMultiplier anywhere in these accessors.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TriggerDivider
        {
            get
            {
                return this._TriggerDivider;
            }
            set
            {
                this._TriggerDivider = value;
            }
        }

        /// <summary>
        /// Integer node, stored separately from TriggerDivider.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TriggerMultiplier
        {
            get
            {
                return this._TriggerMultiplier;
            }
            set
            {
                this._TriggerMultiplier = value;
            }
        }

        /// <summary>
        /// Enumeration node. Setting the property never switches any mode on the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ExposureTimeMode
        {
            get
            {
                return this._ExposureTimeMode;
            }
            set
            {
                this._ExposureTimeMode = value;
            }
        }

        /// <summary>
        /// Enumeration node. Replacing it does not change which node ExposureTime returns.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ExposureTimeSelector
        {
            get
            {
                return this._ExposureTimeSelector;
            }
            set
            {
                this._ExposureTimeSelector = value;
            }
        }

        /// <summary>
        /// Float node. The accessor does no unit conversion and no clamping.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float ExposureTime
        {
            get
            {
                return this._ExposureTime;
            }
            set
            {
                this._ExposureTime = value;
            }
        }

        /// <summary>
        /// Float node, stored and returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Gain
        {
            get
            {
                return this._Gain;
            }
            set
            {
                this._Gain = value;
            }
        }

        /// <summary>
        /// Enumeration node, independent of the Gain node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GainAutoBalance
        {
            get
            {
                return this._GainAutoBalance;
            }
            set
            {
                this._GainAutoBalance = value;
            }
        }

        /// <summary>
        /// Enumeration node returned as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BlackLevelAuto
        {
            get
            {
                return this._BlackLevelAuto;
            }
            set
            {
                this._BlackLevelAuto = value;
            }
        }

        /// <summary>
        /// Enumeration node held apart from BlackLevelAuto.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BlackLevelAutoBalance
        {
            get
            {
                return this._BlackLevelAutoBalance;
            }
            set
            {
                this._BlackLevelAutoBalance = value;
            }
        }

        /// <summary>
        /// Enumeration node. Swapping it does not change which node WhiteClip returns.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration WhiteClipSelector
        {
            get
            {
                return this._WhiteClipSelector;
            }
            set
            {
                this._WhiteClipSelector = value;
            }
        }

        /// <summary>
        /// Float node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float WhiteClip
        {
            get
            {
                return this._WhiteClip;
            }
            set
            {
                this._WhiteClip = value;
            }
        }

        /// <summary>
        /// The only Register-typed property in this class. The getter returns the node without
        /// reading any bytes, so any byte transfer is left to calls on that node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Register LUTValueAll
        {
            get
            {
                return this._LUTValueAll;
            }
            set
            {
                this._LUTValueAll = value;
            }
        }

        /// <summary>
        /// Integer node. The accessor does no bit extraction; any per-line bits have to be taken
        /// from the value read through the node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LineStatusAll
        {
            get
            {
                return this._LineStatusAll;
            }
            set
            {
                this._LineStatusAll = value;
            }
        }

        /// <summary>
        /// Integer node. The setter stores the reference only and applies no mask itself.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer UserOutputValueAllMask
        {
            get
            {
                return this._UserOutputValueAllMask;
            }
            set
            {
                this._UserOutputValueAllMask = value;
            }
        }

        /// <summary>
        /// Command node. Getting it resets nothing.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command CounterReset
        {
            get
            {
                return this._CounterReset;
            }
            set
            {
                this._CounterReset = value;
            }
        }

        /// <summary>
        /// Enumeration node. The timer nodes below each read their own field, so replacing this one
        /// does not redirect them.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TimerSelector
        {
            get
            {
                return this._TimerSelector;
            }
            set
            {
                this._TimerSelector = value;
            }
        }

        /// <summary>
        /// Float node, independent of TimerDelay.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float TimerDuration
        {
            get
            {
                return this._TimerDuration;
            }
            set
            {
                this._TimerDuration = value;
            }
        }

        /// <summary>
        /// Float node. It is not added to TimerDuration or combined with it anywhere here.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float TimerDelay
        {
            get
            {
                return this._TimerDelay;
            }
            set
            {
                this._TimerDelay = value;
            }
        }

        /// <summary>
        /// Command node. It runs only when executed through the returned node, never on get or set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command TimerReset
        {
            get
            {
                return this._TimerReset;
            }
            set
            {
                this._TimerReset = value;
            }
        }

        /// <summary>
        /// Float node. The returned object is the same across reads until the setter replaces it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float TimerValue
        {
            get
            {
                return this._TimerValue;
            }
            set
            {
                this._TimerValue = value;
            }
        }

        /// <summary>
        /// Enumeration node returned from _TimerStatus without change.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TimerStatus
        {
            get
            {
                return this._TimerStatus;
            }
            set
            {
                this._TimerStatus = value;
            }
        }

        /// <summary>
        /// Enumeration node stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TimerTriggerSource
        {
            get
            {
                return this._TimerTriggerSource;
            }
            set
            {
                this._TimerTriggerSource = value;
            }
        }

        /// <summary>
        /// Enumeration node, kept apart from TimerTriggerSource.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TimerTriggerActivation
        {
            get
            {
                return this._TimerTriggerActivation;
            }
            set
            {
                this._TimerTriggerActivation = value;
            }
        }

        /// <summary>
        /// Enumeration node. The encoder nodes below each read only their own field, so replacing
        /// this one does not redirect them.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderSelector
        {
            get
            {
                return this._EncoderSelector;
            }
            set
            {
                this._EncoderSelector = value;
            }
        }

        /// <summary>
        /// Enumeration node, independent of EncoderSourceB.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderSourceA
        {
            get
            {
                return this._EncoderSourceA;
            }
            set
            {
                this._EncoderSourceA = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored separately from EncoderSourceA.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderSourceB
        {
            get
            {
                return this._EncoderSourceB;
            }
            set
            {
                this._EncoderSourceB = value;
            }
        }

        /// <summary>
        /// Enumeration node, returned as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderMode
        {
            get
            {
                return this._EncoderMode;
            }
            set
            {
                this._EncoderMode = value;
            }
        }

        /// <summary>
        /// Integer node. The accessor applies no divisor to any value.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EncoderDivider
        {
            get
            {
                return this._EncoderDivider;
            }
            set
            {
                this._EncoderDivider = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderOutputMode
        {
            get
            {
                return this._EncoderOutputMode;
            }
            set
            {
                this._EncoderOutputMode = value;
            }
        }

        /// <summary>
        /// Enumeration node. Its typed getter returns the node, not a status code.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderStatus
        {
            get
            {
                return this._EncoderStatus;
            }
            set
            {
                this._EncoderStatus = value;
            }
        }

        /// <summary>
        /// Float node. It is the only Float among the encoder properties.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float EncoderTimeout
        {
            get
            {
                return this._EncoderTimeout;
            }
            set
            {
                this._EncoderTimeout = value;
            }
        }

        /// <summary>
        /// Enumeration node, independent of EncoderResetActivation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderResetSource
        {
            get
            {
                return this._EncoderResetSource;
            }
            set
            {
                this._EncoderResetSource = value;
            }
        }

        /// <summary>
        /// Enumeration node, stored and returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration EncoderResetActivation
        {
            get
            {
                return this._EncoderResetActivation;
            }
            set
            {
                this._EncoderResetActivation = value;
            }
        }

        /// <summary>
        /// Command node. Getting it never resets EncoderValue, since no accessor here touches
        /// another field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command EncoderReset
        {
            get
            {
                return this._EncoderReset;
            }
            set
            {
                this._EncoderReset = value;
            }
        }

        /// <summary>
        /// Integer node. Its setter replaces the node reference and does not write any count.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EncoderValue
        {
            get
            {
                return this._EncoderValue;
            }
            set
            {
                this._EncoderValue = value;
            }
        }

        /// <summary>
        /// Integer node, held separately from EncoderValue.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EncoderValueAtReset
        {
            get
            {
                return this._EncoderValueAtReset;
            }
            set
            {
                this._EncoderValueAtReset = value;
            }
        }

        /// <summary>
        /// Enumeration node. Replacing it does not change which node SoftwareSignalPulse returns.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SoftwareSignalSelector
        {
            get
            {
                return this._SoftwareSignalSelector;
            }
            set
            {
                this._SoftwareSignalSelector = value;
            }
        }

        /// <summary>
        /// Command node. Reading the property emits nothing.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command SoftwareSignalPulse
        {
            get
            {
                return this._SoftwareSignalPulse;
            }
            set
            {
                this._SoftwareSignalPulse = value;
            }
        }

        /// <summary>
        /// Integer node. Each event here comes as three Integer nodes (event, Timestamp, FrameID),
        /// each in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTrigger
        {
            get
            {
                return this._EventAcquisitionTrigger;
            }
            set
            {
                this._EventAcquisitionTrigger = value;
            }
        }

        /// <summary>
        /// Integer node for the event's timestamp, independent of the FrameID node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTriggerTimestamp
        {
            get
            {
                return this._EventAcquisitionTriggerTimestamp;
            }
            set
            {
                this._EventAcquisitionTriggerTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node for the frame id. No accessor ties it to the timestamp node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTriggerFrameID
        {
            get
            {
                return this._EventAcquisitionTriggerFrameID;
            }
            set
            {
                this._EventAcquisitionTriggerFrameID = value;
            }
        }

        /// <summary>
        /// Integer node, first of a three-node event set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionStart
        {
            get
            {
                return this._EventAcquisitionStart;
            }
            set
            {
                this._EventAcquisitionStart = value;
            }
        }

        /// <summary>
        /// Integer node, the timestamp member of its set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionStartTimestamp
        {
            get
            {
                return this._EventAcquisitionStartTimestamp;
            }
            set
            {
                this._EventAcquisitionStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, the frame-id member of its set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionStartFrameID
        {
            get
            {
                return this._EventAcquisitionStartFrameID;
            }
            set
            {
                this._EventAcquisitionStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node, stored and returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionEnd
        {
            get
            {
                return this._EventAcquisitionEnd;
            }
            set
            {
                this._EventAcquisitionEnd = value;
            }
        }

        /// <summary>
        /// Integer node. Replacing it leaves EventAcquisitionEndFrameID untouched.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionEndTimestamp
        {
            get
            {
                return this._EventAcquisitionEndTimestamp;
            }
            set
            {
                this._EventAcquisitionEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionEndFrameID
        {
            get
            {
                return this._EventAcquisitionEndFrameID;
            }
            set
            {
                this._EventAcquisitionEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node that opens the transfer-start event set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferStart
        {
            get
            {
                return this._EventAcquisitionTransferStart;
            }
            set
            {
                this._EventAcquisitionTransferStart = value;
            }
        }

        /// <summary>
        /// Integer node returned from its field with no conversion.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferStartTimestamp
        {
            get
            {
                return this._EventAcquisitionTransferStartTimestamp;
            }
            set
            {
                this._EventAcquisitionTransferStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferStartFrameID
        {
            get
            {
                return this._EventAcquisitionTransferStartFrameID;
            }
            set
            {
                this._EventAcquisitionTransferStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node that opens the transfer-end event set.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferEnd
        {
            get
            {
                return this._EventAcquisitionTransferEnd;
            }
            set
            {
                this._EventAcquisitionTransferEnd = value;
            }
        }

        /// <summary>
        /// Integer node, independent of the start-side timestamp.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferEndTimestamp
        {
            get
            {
                return this._EventAcquisitionTransferEndTimestamp;
            }
            set
            {
                this._EventAcquisitionTransferEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored and returned as is.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionTransferEndFrameID
        {
            get
            {
                return this._EventAcquisitionTransferEndFrameID;
            }
            set
            {
                this._EventAcquisitionTransferEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. The getter signals no error itself; it only returns the node.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionError
        {
            get
            {
                return this._EventAcquisitionError;
            }
            set
            {
                this._EventAcquisitionError = value;
            }
        }

        /// <summary>
        /// Integer node for the error event's timestamp.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionErrorTimestamp
        {
            get
            {
                return this._EventAcquisitionErrorTimestamp;
            }
            set
            {
                this._EventAcquisitionErrorTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node for the error event's frame id.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventAcquisitionErrorFrameID
        {
            get
            {
                return this._EventAcquisitionErrorFrameID;
            }
            set
            {
                this._EventAcquisitionErrorFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. The frame-level events below repeat the same three-node pattern.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTrigger
        {
            get
            {
                return this._EventFrameTrigger;
            }
            set
            {
                this._EventFrameTrigger = value;
            }
        }

        /// <summary>
        /// Integer node returned as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTriggerTimestamp
        {
            get
            {
                return this._EventFrameTriggerTimestamp;
            }
            set
            {
                this._EventFrameTriggerTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTriggerFrameID
        {
            get
            {
                return this._EventFrameTriggerFrameID;
            }
            set
            {
                this._EventFrameTriggerFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the frame-start event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameStart
        {
            get
            {
                return this._EventFrameStart;
            }
            set
            {
                this._EventFrameStart = value;
            }
        }

        /// <summary>
        /// Integer node, independent of EventFrameStartFrameID.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameStartTimestamp
        {
            get
            {
                return this._EventFrameStartTimestamp;
            }
            set
            {
                this._EventFrameStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameStartFrameID
        {
            get
            {
                return this._EventFrameStartFrameID;
            }
            set
            {
                this._EventFrameStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the frame-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameEnd
        {
            get
            {
                return this._EventFrameEnd;
            }
            set
            {
                this._EventFrameEnd = value;
            }
        }

        /// <summary>
        /// Integer node. The accessor does no timestamp arithmetic.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameEndTimestamp
        {
            get
            {
                return this._EventFrameEndTimestamp;
            }
            set
            {
                this._EventFrameEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameEndFrameID
        {
            get
            {
                return this._EventFrameEndFrameID;
            }
            set
            {
                this._EventFrameEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the burst-start event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstStart
        {
            get
            {
                return this._EventFrameBurstStart;
            }
            set
            {
                this._EventFrameBurstStart = value;
            }
        }

        /// <summary>
        /// Integer node, stored and returned as is.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstStartTimestamp
        {
            get
            {
                return this._EventFrameBurstStartTimestamp;
            }
            set
            {
                this._EventFrameBurstStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held separately.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstStartFrameID
        {
            get
            {
                return this._EventFrameBurstStartFrameID;
            }
            set
            {
                this._EventFrameBurstStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the burst-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstEnd
        {
            get
            {
                return this._EventFrameBurstEnd;
            }
            set
            {
                this._EventFrameBurstEnd = value;
            }
        }

        /// <summary>
        /// Integer node, independent of the burst-start timestamp.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstEndTimestamp
        {
            get
            {
                return this._EventFrameBurstEndTimestamp;
            }
            set
            {
                this._EventFrameBurstEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, returned directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameBurstEndFrameID
        {
            get
            {
                return this._EventFrameBurstEndFrameID;
            }
            set
            {
                this._EventFrameBurstEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the frame transfer-start event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferStart
        {
            get
            {
                return this._EventFrameTransferStart;
            }
            set
            {
                this._EventFrameTransferStart = value;
            }
        }

        /// <summary>
        /// Integer node, stored as given.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferStartTimestamp
        {
            get
            {
                return this._EventFrameTransferStartTimestamp;
            }
            set
            {
                this._EventFrameTransferStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferStartFrameID
        {
            get
            {
                return this._EventFrameTransferStartFrameID;
            }
            set
            {
                this._EventFrameTransferStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the frame transfer-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferEnd
        {
            get
            {
                return this._EventFrameTransferEnd;
            }
            set
            {
                this._EventFrameTransferEnd = value;
            }
        }

        /// <summary>
        /// Integer node returned without change.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferEndTimestamp
        {
            get
            {
                return this._EventFrameTransferEndTimestamp;
            }
            set
            {
                this._EventFrameTransferEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventFrameTransferEndFrameID
        {
            get
            {
                return this._EventFrameTransferEndFrameID;
            }
            set
            {
                this._EventFrameTransferEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. Only the start of exposure has an event set here.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventExposureStart
        {
            get
            {
                return this._EventExposureStart;
            }
            set
            {
                this._EventExposureStart = value;
            }
        }

        /// <summary>
        /// Integer node for the exposure-start timestamp.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventExposureStartTimestamp
        {
            get
            {
                return this._EventExposureStartTimestamp;
            }
            set
            {
                this._EventExposureStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node for the exposure-start frame id.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventExposureStartFrameID
        {
            get
            {
                return this._EventExposureStartFrameID;
            }
            set
            {
                this._EventExposureStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. The stream 0 transfer events below follow the same three-node pattern.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferStart
        {
            get
            {
                return this._EventStream0TransferStart;
            }
            set
            {
                this._EventStream0TransferStart = value;
            }
        }

        /// <summary>
        /// Integer node, returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferStartTimestamp
        {
            get
            {
                return this._EventStream0TransferStartTimestamp;
            }
            set
            {
                this._EventStream0TransferStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored as given.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferStartFrameID
        {
            get
            {
                return this._EventStream0TransferStartFrameID;
            }
            set
            {
                this._EventStream0TransferStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the stream 0 transfer-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferEnd
        {
            get
            {
                return this._EventStream0TransferEnd;
            }
            set
            {
                this._EventStream0TransferEnd = value;
            }
        }

        /// <summary>
        /// Integer node, independent of its start-side counterpart.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferEndTimestamp
        {
            get
            {
                return this._EventStream0TransferEndTimestamp;
            }
            set
            {
                this._EventStream0TransferEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferEndFrameID
        {
            get
            {
                return this._EventStream0TransferEndFrameID;
            }
            set
            {
                this._EventStream0TransferEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. Its pause and resume sets share no state.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferPause
        {
            get
            {
                return this._EventStream0TransferPause;
            }
            set
            {
                this._EventStream0TransferPause = value;
            }
        }

        /// <summary>
        /// Integer node returned as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferPauseTimestamp
        {
            get
            {
                return this._EventStream0TransferPauseTimestamp;
            }
            set
            {
                this._EventStream0TransferPauseTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferPauseFrameID
        {
            get
            {
                return this._EventStream0TransferPauseFrameID;
            }
            set
            {
                this._EventStream0TransferPauseFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the resume event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferResume
        {
            get
            {
                return this._EventStream0TransferResume;
            }
            set
            {
                this._EventStream0TransferResume = value;
            }
        }

        /// <summary>
        /// Integer node, independent of the pause timestamp.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferResumeTimestamp
        {
            get
            {
                return this._EventStream0TransferResumeTimestamp;
            }
            set
            {
                this._EventStream0TransferResumeTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferResumeFrameID
        {
            get
            {
                return this._EventStream0TransferResumeFrameID;
            }
            set
            {
                this._EventStream0TransferResumeFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the block-start event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockStart
        {
            get
            {
                return this._EventStream0TransferBlockStart;
            }
            set
            {
                this._EventStream0TransferBlockStart = value;
            }
        }

        /// <summary>
        /// Integer node, stored as given.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockStartTimestamp
        {
            get
            {
                return this._EventStream0TransferBlockStartTimestamp;
            }
            set
            {
                this._EventStream0TransferBlockStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held separately.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockStartFrameID
        {
            get
            {
                return this._EventStream0TransferBlockStartFrameID;
            }
            set
            {
                this._EventStream0TransferBlockStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the block-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockEnd
        {
            get
            {
                return this._EventStream0TransferBlockEnd;
            }
            set
            {
                this._EventStream0TransferBlockEnd = value;
            }
        }

        /// <summary>
        /// Integer node returned without change.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockEndTimestamp
        {
            get
            {
                return this._EventStream0TransferBlockEndTimestamp;
            }
            set
            {
                this._EventStream0TransferBlockEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockEndFrameID
        {
            get
            {
                return this._EventStream0TransferBlockEndFrameID;
            }
            set
            {
                this._EventStream0TransferBlockEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the block-trigger event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockTrigger
        {
            get
            {
                return this._EventStream0TransferBlockTrigger;
            }
            set
            {
                this._EventStream0TransferBlockTrigger = value;
            }
        }

        /// <summary>
        /// Integer node, independent of the block-trigger frame id.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockTriggerTimestamp
        {
            get
            {
                return this._EventStream0TransferBlockTriggerTimestamp;
            }
            set
            {
                this._EventStream0TransferBlockTriggerTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, returned by reference.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBlockTriggerFrameID
        {
            get
            {
                return this._EventStream0TransferBlockTriggerFrameID;
            }
            set
            {
                this._EventStream0TransferBlockTriggerFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the stream 0 burst-start event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstStart
        {
            get
            {
                return this._EventStream0TransferBurstStart;
            }
            set
            {
                this._EventStream0TransferBurstStart = value;
            }
        }

        /// <summary>
        /// Integer node, stored as given.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstStartTimestamp
        {
            get
            {
                return this._EventStream0TransferBurstStartTimestamp;
            }
            set
            {
                this._EventStream0TransferBurstStartTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, held in its own field.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstStartFrameID
        {
            get
            {
                return this._EventStream0TransferBurstStartFrameID;
            }
            set
            {
                this._EventStream0TransferBurstStartFrameID = value;
            }
        }

        /// <summary>
        /// Integer node for the stream 0 burst-end event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstEnd
        {
            get
            {
                return this._EventStream0TransferBurstEnd;
            }
            set
            {
                this._EventStream0TransferBurstEnd = value;
            }
        }

        /// <summary>
        /// Integer node returned as stored.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstEndTimestamp
        {
            get
            {
                return this._EventStream0TransferBurstEndTimestamp;
            }
            set
            {
                this._EventStream0TransferBurstEndTimestamp = value;
            }
        }

        /// <summary>
        /// Integer node, stored directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferBurstEndFrameID
        {
            get
            {
                return this._EventStream0TransferBurstEndFrameID;
            }
            set
            {
                this._EventStream0TransferBurstEndFrameID = value;
            }
        }

        /// <summary>
        /// Integer node. The overflow event has event and Timestamp properties but no FrameID
        /// property here.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferOverflow
        {
            get
            {
                return this._EventStream0TransferOverflow;
            }
            set
            {
                this._EventStream0TransferOverflow = value;
            }
        }

        /// <summary>
        /// Integer node, the last property in this region. Like the rest, its getter returns the
        /// stored reference and its setter replaces it without checks.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer EventStream0TransferOverflowTimestamp
        {
            get
            {
                return this._EventStream0TransferOverflowTimestamp;
            }
            set
            {
                this._EventStream0TransferOverflowTimestamp = value;
            }
        }

        #endregion
    }
}
