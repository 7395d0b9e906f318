/*
 * Exposes per-category camera feature objects as a flat set of virtual properties, beside teardown
 * and access to the native camera pointer. Each property getter hands back one backing field and
 * each setter overwrites that field, so no property touches another's state and the properties
 * need no call order among themselves. DeInit forwards teardown to ManagedCameraBase, and
 * GetNativeCameraPtr gives unsafe callers the stored unmanaged pointer. Every member here is
 * virtual, so a derived class can replace any accessor, the teardown step or the pointer access.
 */
using SpinnakerNET.GenApi;
using Spinnaker;


namespace SpinnakerNET
{
    public partial class ManagedCamera : ManagedCameraBase, IManagedCamera
    {
        #region " Deinitialization "


        /// <summary>
        /// Tears the camera down by delegating entirely to the base class; this method adds no work
        /// of its own. It is virtual, so an override that needs extra cleanup can do that work and
        /// still call this version.
        /// </summary>
        public virtual void DeInit()
        {
            // The explicit base qualifier always runs ManagedCameraBase's DeInitBase, even if a
            // derived class overrides DeInitBase.
            base.DeInitBase();
        }

        #endregion


        /// <summary>
        /// Callers need an unsafe context to use the result. The method copies no data and
        /// allocates nothing, so the caller gets the very address this object holds.
        /// </summary>
        public virtual unsafe CameraPtr* GetNativeCameraPtr()
        {
            // Returns the field as stored. This method neither checks it against null nor tests
            // whether DeInit has already run.
            return m_pNativeCameraPtr;
        }

        #region " AcquisitionControl category properties "
        /// <summary>
        /// The first of the category accessors. Like every one that follows, it stores an object
        /// reference in a field and does no range check, device call or caching. Its type is
        /// written with the full namespace. The shorter Float used further down is resolved by C#
        /// lookup, which searches the enclosing SpinnakerNET namespace before the using directives
        /// above it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float AcquisitionLineRate
        {
            get
            {
                // Returns whatever the field currently holds. Nothing in this accessor fills the
                // field on first use, so a read before any assignment yields the field's default.
                return _AcquisitionLineRate;
            }

            // The setter replaces the reference that later getter calls return; it does not push a
            // value to the camera. For example, after AcquisitionLineRate = x, the next get
            // returns x itself.
            set
            {
                _AcquisitionLineRate = value;
            }
        }


        /// <summary>
        /// A Command-typed accessor. Reading the property only returns the object and does not
        /// execute anything. The object's own members would have to be called for that.
        /// </summary>
        public virtual Command AcquisitionStart
        {
            get
            {
                return _AcquisitionStart;
            }
            // Assigning here only swaps which Command object the property returns. Code that saved
            // the earlier object keeps that earlier instance.
            set
            {
                _AcquisitionStart = value;
            }
        }


        /// <summary>
        /// Enumeration-typed accessors such as this one hold the enumeration object itself, not a
        /// chosen entry. Changing the selected entry would go through the returned object, not
        /// through this setter.
        /// </summary>
        public virtual Enumeration ExposureMode
        {
            get
            {
                return _ExposureMode;
            }
            set
            {
                _ExposureMode = value;
            }
        }


        /// <summary>
        /// Written with the full namespace like AcquisitionLineRate. The getter and setter are the
        /// same field pass-through as every other accessor in this file.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float AcquisitionResultingFrameRate
        {
            get
            {
                return _AcquisitionResultingFrameRate;
            }

            set
            {
                _AcquisitionResultingFrameRate = value;
            }
        }


        /// <summary>
        /// Independent of AcquisitionStart and AcquisitionStop. Each Command property has its own
        /// field, and none of these accessors checks or updates the others.
        /// </summary>
        public virtual Command TriggerSoftware
        {
            get
            {
                return _TriggerSoftware;
            }
            set
            {
                _TriggerSoftware = value;
            }
        }


        public virtual Enumeration TriggerActivation
        {
            get
            {
                return _TriggerActivation;
            }
            set
            {
                _TriggerActivation = value;
            }
        }


        /// <summary>
        /// TriggerSelector, TriggerSource, TriggerActivation, TriggerMode, TriggerOverlap and
        /// TriggerDelay each keep a separate field. Nothing in this class ties one trigger accessor
        /// to another, so replacing one object leaves the rest unchanged.
        /// </summary>
        public virtual Enumeration TriggerSelector
        {
            get
            {
                return _TriggerSelector;
            }
            set
            {
                _TriggerSelector = value;
            }
        }


        public virtual Enumeration AcquisitionMode
        {
            get
            {
                return _AcquisitionMode;
            }
            set
            {
                _AcquisitionMode = value;
            }
        }


        public virtual Enumeration TriggerSource
        {
            get
            {
                return _TriggerSource;
            }
            set
            {
                _TriggerSource = value;
            }
        }


        public virtual Enumeration ExposureAuto
        {
            get
            {
                return _ExposureAuto;
            }
            set
            {
                _ExposureAuto = value;
            }
        }


        /// <summary>
        /// Integer-typed accessor. The Integer object's range and increment rules, if any, are not
        /// applied here, because the setter takes any Integer reference, null included.
        /// </summary>
        public virtual Integer BufferedBurstFrameCountMax
        {
            get
            {
                return _BufferedBurstFrameCountMax;
            }
            set
            {
                _BufferedBurstFrameCountMax = value;
            }
        }



        /// <summary>
        /// BoolNode-typed accessor. Assigning a different BoolNode changes which object is
        /// returned, not the boolean it reports.
        /// </summary>
        public virtual BoolNode AcquisitionFrameRateEnable
        {
            get
            {
                return _AcquisitionFrameRateEnable;
            }
            set
            {
                _AcquisitionFrameRateEnable = value;
            }
        }


        public virtual Command AcquisitionStop
        {
            get
            {
                return _AcquisitionStop;
            }
            set
            {
                _AcquisitionStop = value;
            }
        }


        public virtual Integer AcquisitionFrameCount
        {
            get
            {
                return _AcquisitionFrameCount;
            }
            set
            {
                _AcquisitionFrameCount = value;
            }
        }


        /// <summary>
        /// Reached only through its own field. Reading it has no side effect on the trigger or
        /// acquisition accessors declared around it.
        /// </summary>
        public virtual Enumeration SensorShutterMode
        {
            get
            {
                return _SensorShutterMode;
            }
            set
            {
                _SensorShutterMode = value;
            }
        }


        public virtual BoolNode BufferedBurstMode
        {
            get
            {
                return _BufferedBurstMode;
            }
            set
            {
                _BufferedBurstMode = value;
            }
        }


        public virtual Enumeration TriggerOverlap
        {
            get
            {
                return _TriggerOverlap;
            }
            set
            {
                _TriggerOverlap = value;
            }
        }


        public virtual Enumeration TriggerMode
        {
            get
            {
                return _TriggerMode;
            }
            set
            {
                _TriggerMode = value;
            }
        }


        /// <summary>
        /// Like the other BoolNode accessors, the getter does no conversion and the setter does no
        /// validation.
        /// </summary>
        public virtual BoolNode AcquisitionFrameRatePersistence
        {
            get
            {
                return _AcquisitionFrameRatePersistence;
            }
            set
            {
                _AcquisitionFrameRatePersistence = value;
            }
        }


        /// <summary>
        /// Uses the short Float name; see the note on AcquisitionLineRate for how C# resolves it.
        /// The accessor otherwise matches the other Float pass-throughs.
        /// </summary>
        public virtual Float AcquisitionTransferFrameRate
        {
            get
            {
                return _AcquisitionTransferFrameRate;
            }
            set
            {
                _AcquisitionTransferFrameRate = value;
            }
        }


        public virtual Float TriggerDelay
        {
            get
            {
                return _TriggerDelay;
            }
            set
            {
                _TriggerDelay = value;
            }
        }


        /// <summary>
        /// Kept in its own field, apart from AcquisitionFrameRateEnable and
        /// AcquisitionResultingFrameRate. This class does not derive any of these three from the
        /// others.
        /// </summary>
        public virtual Float AcquisitionFrameRate
        {
            get
            {
                return _AcquisitionFrameRate;
            }
            set
            {
                _AcquisitionFrameRate = value;
            }
        }


        /// <summary>
        /// This accessor and BufferedBurstFrameCountMax are separate Integer fields. This code
        /// never compares one with the other.
        /// </summary>
        public virtual Integer AcquisitionBurstFrameCount
        {
            get
            {
                return _AcquisitionBurstFrameCount;
            }
            set
            {
                _AcquisitionBurstFrameCount = value;
            }
        }
        #endregion

        #region " ActionControl category properties "

        /// <summary>
        /// First of the action accessors. The key, mask, selector and queue properties each wrap a
        /// distinct field and are set independently.
        /// </summary>
        public virtual Integer ActionSignalSize
        {
            get
            {
                return _ActionSignalSize;
            }
            set
            {
                _ActionSignalSize = value;
            }
        }


        /// <summary>
        /// A Command accessor. Getting it does not empty anything and setting it only rebinds the
        /// stored reference.
        /// </summary>
        public virtual Command ActionQueueEmpty
        {
            get
            {
                return _ActionQueueEmpty;
            }
            set
            {
                _ActionQueueEmpty = value;
            }
        }


        /// <summary>
        /// ActionGroupKey, ActionGroupMask and ActionDeviceKey are three separate Integer fields.
        /// The setters do not compare or combine them.
        /// </summary>
        public virtual Integer ActionGroupKey
        {
            get
            {
                return _ActionGroupKey;
            }
            set
            {
                _ActionGroupKey = value;
            }
        }


        public virtual Integer ActionQueueSize
        {
            get
            {
                return _ActionQueueSize;
            }
            set
            {
                _ActionQueueSize = value;
            }
        }


        public virtual Integer ActionGroupMask
        {
            get
            {
                return _ActionGroupMask;
            }
            set
            {
                _ActionGroupMask = value;
            }
        }


        public virtual Integer ActionDeviceKey
        {
            get
            {
                return _ActionDeviceKey;
            }
            set
            {
                _ActionDeviceKey = value;
            }
        }


        /// <summary>
        /// Enumeration pass-through with the same semantics as the trigger enumerations: it holds
        /// the object, not a selected entry.
        /// </summary>
        public virtual Enumeration ActionUnconditionalMode
        {
            get
            {
                return _ActionUnconditionalMode;
            }
            set
            {
                _ActionUnconditionalMode = value;
            }
        }


        public virtual Enumeration ActionSelector
        {
            get
            {
                return _ActionSelector;
            }
            set
            {
                _ActionSelector = value;
            }
        }
        #endregion

        #region " Analog category properties "

        /// <summary>
        /// First of the analog accessors. The enable flags, selectors and numeric values in this
        /// group are kept in separate fields. Assigning one never touches another, for example
        /// SharpeningEnable and Sharpening.
        /// </summary>
        public virtual BoolNode BlackLevelClampingEnable
        {
            get
            {
                return _BlackLevelClampingEnable;
            }
            set
            {
                _BlackLevelClampingEnable = value;
            }
        }


        /// <summary>
        /// BalanceWhiteAuto and BalanceRatio are unrelated at this level. The getter of one does
        /// not consult the other's field.
        /// </summary>
        public virtual Enumeration BalanceWhiteAuto
        {
            get
            {
                return _BalanceWhiteAuto;
            }
            set
            {
                _BalanceWhiteAuto = value;
            }
        }


        public virtual Float SharpeningThreshold
        {
            get
            {
                return _SharpeningThreshold;
            }
            set
            {
                _SharpeningThreshold = value;
            }
        }


        public virtual BoolNode SharpeningAuto
        {
            get
            {
                return _SharpeningAuto;
            }
            set
            {
                _SharpeningAuto = value;
            }
        }


        public virtual Float Sharpening
        {
            get
            {
                return _Sharpening;
            }
            set
            {
                _Sharpening = value;
            }
        }


        /// <summary>
        /// Holds the selector object only. The BalanceRatio accessor below returns its own field
        /// whatever this selector object holds.
        /// </summary>
        public virtual Enumeration BalanceRatioSelector
        {
            get
            {
                return _BalanceRatioSelector;
            }
            set
            {
                _BalanceRatioSelector = value;
            }
        }


        public virtual Enumeration GainConversion
        {
            get
            {
                return _GainConversion;
            }
            set
            {
                _GainConversion = value;
            }
        }


        /// <summary>
        /// BlackLevelRaw is an Integer and BlackLevel a Float. The two live in separate fields, and
        /// this class performs no conversion between them.
        /// </summary>
        public virtual Integer BlackLevelRaw
        {
            get
            {
                return _BlackLevelRaw;
            }
            set
            {
                _BlackLevelRaw = value;
            }
        }


        /// <summary>
        /// Gamma and GammaEnable are separate fields. Reading Gamma does not check the enable flag.
        /// </summary>
        public virtual Float Gamma
        {
            get
            {
                return _Gamma;
            }
            set
            {
                _Gamma = value;
            }
        }


        /// <summary>
        /// GainAuto, GainSelector and GainConversion are kept apart, with each accessor returning
        /// only its own field.
        /// </summary>
        public virtual Enumeration GainAuto
        {
            get
            {
                return _GainAuto;
            }
            set
            {
                _GainAuto = value;
            }
        }


        /// <summary>
        /// Selector pass-through. The BlackLevel accessors return their own fields whatever object
        /// is stored here.
        /// </summary>
        public virtual Enumeration BlackLevelSelector
        {
            get
            {
                return _BlackLevelSelector;
            }
            set
            {
                _BlackLevelSelector = value;
            }
        }


        public virtual BoolNode GammaEnable
        {
            get
            {
                return _GammaEnable;
            }
            set
            {
                _GammaEnable = value;
            }
        }


        public virtual Float BalanceRatio
        {
            get
            {
                return _BalanceRatio;
            }
            set
            {
                _BalanceRatio = value;
            }
        }


        public virtual Enumeration GainSelector
        {
            get
            {
                return _GainSelector;
            }
            set
            {
                _GainSelector = value;
            }
        }


        /// <summary>
        /// Float pass-through that matches BlackLevelRaw in shape but not in storage. See the note
        /// at BlackLevelRaw.
        /// </summary>
        public virtual Float BlackLevel
        {
            get
            {
                return _BlackLevel;
            }
            set
            {
                _BlackLevel = value;
            }
        }


        public virtual BoolNode SharpeningEnable
        {
            get
            {
                return _SharpeningEnable;
            }
            set
            {
                _SharpeningEnable = value;
            }
        }
        #endregion

        #region " AutoExposureControl category properties "

        /// <summary>
        /// First of the auto-exposure accessors. AasRoiOffsetX, AasRoiOffsetY, AasRoiWidth and
        /// AasRoiHeight are four independent Integer fields, and this code applies no bounds check
        /// across them.
        /// </summary>
        public virtual Integer AasRoiOffsetY
        {
            get
            {
                return _AasRoiOffsetY;
            }
            set
            {
                _AasRoiOffsetY = value;
            }
        }


        public virtual Integer AasRoiOffsetX
        {
            get
            {
                return _AasRoiOffsetX;
            }
            set
            {
                _AasRoiOffsetX = value;
            }
        }


        /// <summary>
        /// Enumeration pass-through for the auto-exposure group. Its stored object does not affect
        /// which objects the limit accessors return.
        /// </summary>
        public virtual Enumeration AutoExposureControlPriority
        {
            get
            {
                return _AutoExposureControlPriority;
            }
            set
            {
                _AutoExposureControlPriority = value;
            }
        }


        /// <summary>
        /// BalanceWhiteAutoLowerLimit and BalanceWhiteAutoUpperLimit are separate fields. This
        /// class never checks that the lower object's value stays below the upper one's.
        /// </summary>
        public virtual Float BalanceWhiteAutoLowerLimit
        {
            get
            {
                return _BalanceWhiteAutoLowerLimit;
            }
            set
            {
                _BalanceWhiteAutoLowerLimit = value;
            }
        }


        public virtual Float BalanceWhiteAutoDamping
        {
            get
            {
                return _BalanceWhiteAutoDamping;
            }
            set
            {
                _BalanceWhiteAutoDamping = value;
            }
        }


        public virtual Integer AasRoiHeight
        {
            get
            {
                return _AasRoiHeight;
            }
            set
            {
                _AasRoiHeight = value;
            }
        }


        /// <summary>
        /// The grey-value upper and lower limits and the target grey value each have their own
        /// field. Setting one does not clamp or reorder the others.
        /// </summary>
        public virtual Float AutoExposureGreyValueUpperLimit
        {
            get
            {
                return _AutoExposureGreyValueUpperLimit;
            }
            set
            {
                _AutoExposureGreyValueUpperLimit = value;
            }
        }


        public virtual Float AutoExposureTargetGreyValue
        {
            get
            {
                return _AutoExposureTargetGreyValue;
            }
            set
            {
                _AutoExposureTargetGreyValue = value;
            }
        }


        /// <summary>
        /// Gain lower and upper limits are independent Float fields, with no ordering enforced
        /// here.
        /// </summary>
        public virtual Float AutoExposureGainLowerLimit
        {
            get
            {
                return _AutoExposureGainLowerLimit;
            }
            set
            {
                _AutoExposureGainLowerLimit = value;
            }
        }


        public virtual Float AutoExposureGreyValueLowerLimit
        {
            get
            {
                return _AutoExposureGreyValueLowerLimit;
            }
            set
            {
                _AutoExposureGreyValueLowerLimit = value;
            }
        }


        public virtual Enumeration AutoExposureMeteringMode
        {
            get
            {
                return _AutoExposureMeteringMode;
            }
            set
            {
                _AutoExposureMeteringMode = value;
            }
        }


        /// <summary>
        /// Exposure-time limits follow the same pattern as the gain limits: two separate Float
        /// fields with no cross-check in this code.
        /// </summary>
        public virtual Float AutoExposureExposureTimeUpperLimit
        {
            get
            {
                return _AutoExposureExposureTimeUpperLimit;
            }
            set
            {
                _AutoExposureExposureTimeUpperLimit = value;
            }
        }


        public virtual Float AutoExposureGainUpperLimit
        {
            get
            {
                return _AutoExposureGainUpperLimit;
            }
            set
            {
                _AutoExposureGainUpperLimit = value;
            }
        }


        public virtual Float AutoExposureControlLoopDamping
        {
            get
            {
                return _AutoExposureControlLoopDamping;
            }
            set
            {
                _AutoExposureControlLoopDamping = value;
            }
        }


        public virtual Float AutoExposureEVCompensation
        {
            get
            {
                return _AutoExposureEVCompensation;
            }
            set
            {
                _AutoExposureEVCompensation = value;
            }
        }


        public virtual Float AutoExposureExposureTimeLowerLimit
        {
            get
            {
                return _AutoExposureExposureTimeLowerLimit;
            }
            set
            {
                _AutoExposureExposureTimeLowerLimit = value;
            }
        }


        public virtual Enumeration BalanceWhiteAutoProfile
        {
            get
            {
                return _BalanceWhiteAutoProfile;
            }
            set
            {
                _BalanceWhiteAutoProfile = value;
            }
        }


        /// <summary>
        /// Selector accessor in the auto-exposure group. Like the other selectors here, it stores
        /// only the object reference.
        /// </summary>
        public virtual Enumeration AutoAlgorithmSelector
        {
            get
            {
                return _AutoAlgorithmSelector;
            }
            set
            {
                _AutoAlgorithmSelector = value;
            }
        }


        public virtual Enumeration AutoExposureTargetGreyValueAuto
        {
            get
            {
                return _AutoExposureTargetGreyValueAuto;
            }
            set
            {
                _AutoExposureTargetGreyValueAuto = value;
            }
        }


        /// <summary>
        /// BoolNode pass-through. The ROI Integer accessors above return their fields whether or
        /// not this object is assigned.
        /// </summary>
        public virtual BoolNode AasRoiEnable
        {
            get
            {
                return _AasRoiEnable;
            }
            set
            {
                _AasRoiEnable = value;
            }
        }


        public virtual Enumeration AutoExposureLightingMode
        {
            get
            {
                return _AutoExposureLightingMode;
            }
            set
            {
                _AutoExposureLightingMode = value;
            }
        }


        /// <summary>
        /// Part of the four ROI accessors. See the note at AasRoiOffsetY.
        /// </summary>
        public virtual Integer AasRoiWidth
        {
            get
            {
                return _AasRoiWidth;
            }
            set
            {
                _AasRoiWidth = value;
            }
        }


        public virtual Float BalanceWhiteAutoUpperLimit
        {
            get
            {
                return _BalanceWhiteAutoUpperLimit;
            }
            set
            {
                _BalanceWhiteAutoUpperLimit = value;
            }
        }
        #endregion

        #region " ChunkDataControl category properties "

        /// <summary>
        /// First of the chunk accessors. Each chunk property wraps its own field, and reading one
        /// does not refresh or depend on any other chunk property.
        /// </summary>
        public virtual Float ChunkBlackLevel
        {
            get
            {
                return _ChunkBlackLevel;
            }
            set
            {
                _ChunkBlackLevel = value;
            }
        }


        public virtual Integer ChunkFrameID
        {
            get
            {
                return _ChunkFrameID;
            }
            set
            {
                _ChunkFrameID = value;
            }
        }


        public virtual Integer ChunkLineStatusAll
        {
            get
            {
                return _ChunkLineStatusAll;
            }
            set
            {
                _ChunkLineStatusAll = value;
            }
        }


        /// <summary>
        /// StringNode-typed accessor. The setter stores the reference it is given, null included,
        /// and the getter returns that same reference.
        /// </summary>
        public virtual StringNode ChunkSerialData
        {
            get
            {
                return _ChunkSerialData;
            }
            set
            {
                _ChunkSerialData = value;
            }
        }


        public virtual Integer ChunkCurrentDatarate
        {
            get
            {
                return _ChunkCurrentDatarate;
            }
            set
            {
                _ChunkCurrentDatarate = value;
            }
        }


        public virtual Float ChunkExposureTime
        {
            get
            {
                return _ChunkExposureTime;
            }
            set
            {
                _ChunkExposureTime = value;
            }
        }


        public virtual BoolNode ChunkSerialReceiveOverflow
        {
            get
            {
                return _ChunkSerialReceiveOverflow;
            }
            set
            {
                _ChunkSerialReceiveOverflow = value;
            }
        }


        /// <summary>
        /// Integer pass-through. Like the other chunk accessors, it has no link to the
        /// device-control timestamp accessors further down.
        /// </summary>
        public virtual Integer ChunkTimestamp
        {
            get
            {
                return _ChunkTimestamp;
            }
            set
            {
                _ChunkTimestamp = value;
            }
        }


        /// <summary>
        /// ChunkModeActive and ChunkEnable are two separate BoolNode fields. Neither accessor reads
        /// the other.
        /// </summary>
        public virtual BoolNode ChunkModeActive
        {
            get
            {
                return _ChunkModeActive;
            }
            set
            {
                _ChunkModeActive = value;
            }
        }


        public virtual Integer ChunkExposureEndLineStatusAll
        {
            get
            {
                return _ChunkExposureEndLineStatusAll;
            }
            set
            {
                _ChunkExposureEndLineStatusAll = value;
            }
        }


        public virtual Enumeration ChunkGainSelector
        {
            get
            {
                return _ChunkGainSelector;
            }
            set
            {
                _ChunkGainSelector = value;
            }
        }


        /// <summary>
        /// Selector pass-through for the chunk group. ChunkEnable and the chunk value accessors
        /// return their own fields whatever object is stored here.
        /// </summary>
        public virtual Enumeration ChunkSelector
        {
            get
            {
                return _ChunkSelector;
            }
            set
            {
                _ChunkSelector = value;
            }
        }


        public virtual Enumeration ChunkBlackLevelSelector
        {
            get
            {
                return _ChunkBlackLevelSelector;
            }
            set
            {
                _ChunkBlackLevelSelector = value;
            }
        }


        /// <summary>
        /// ChunkWidth, ChunkHeight, ChunkOffsetX and ChunkOffsetY are independent Integer fields,
        /// apart from AasRoiWidth and the other ROI accessors above.
        /// </summary>
        public virtual Integer ChunkWidth
        {
            get
            {
                return _ChunkWidth;
            }
            set
            {
                _ChunkWidth = value;
            }
        }


        public virtual Integer ChunkImage
        {
            get
            {
                return _ChunkImage;
            }
            set
            {
                _ChunkImage = value;
            }
        }


        public virtual Integer ChunkHeight
        {
            get
            {
                return _ChunkHeight;
            }
            set
            {
                _ChunkHeight = value;
            }
        }


        public virtual Enumeration ChunkPixelFormat
        {
            get
            {
                return _ChunkPixelFormat;
            }
            set
            {
                _ChunkPixelFormat = value;
            }
        }


        public virtual Float ChunkGain
        {
            get
            {
                return _ChunkGain;
            }
            set
            {
                _ChunkGain = value;
            }
        }


        public virtual Integer ChunkSequencerSetActive
        {
            get
            {
                return _ChunkSequencerSetActive;
            }
            set
            {
                _ChunkSequencerSetActive = value;
            }
        }


        public virtual Float ChunkCompressionRatio
        {
            get
            {
                return _ChunkCompressionRatio;
            }
            set
            {
                _ChunkCompressionRatio = value;
            }
        }


        /// <summary>
        /// Integer pass-through. This accessor computes nothing; it returns the stored object.
        /// </summary>
        public virtual Integer ChunkCRC
        {
            get
            {
                return _ChunkCRC;
            }
            set
            {
                _ChunkCRC = value;
            }
        }


        public virtual Integer ChunkOffsetX
        {
            get
            {
                return _ChunkOffsetX;
            }
            set
            {
                _ChunkOffsetX = value;
            }
        }


        public virtual Integer ChunkOffsetY
        {
            get
            {
                return _ChunkOffsetY;
            }
            set
            {
                _ChunkOffsetY = value;
            }
        }


        public virtual BoolNode ChunkEnable
        {
            get
            {
                return _ChunkEnable;
            }
            set
            {
                _ChunkEnable = value;
            }
        }


        /// <summary>
        /// Typed Integer here, unlike the chunk selectors, which are Enumeration. This accessor
        /// stores and returns only Integer references.
        /// </summary>
        public virtual Integer ChunkCompressionMode
        {
            get
            {
                return _ChunkCompressionMode;
            }
            set
            {
                _ChunkCompressionMode = value;
            }
        }


        /// <summary>
        /// Separate from ChunkSerialData. This code never keeps the length object in step with the
        /// data object.
        /// </summary>
        public virtual Integer ChunkSerialDataLength
        {
            get
            {
                return _ChunkSerialDataLength;
            }
            set
            {
                _ChunkSerialDataLength = value;
            }
        }
        #endregion

        #region " ColorTransformationControl category properties "

        /// <summary>
        /// First of the color-transformation accessors. ColorTransformationValue, its two selectors
        /// and its enable flag are four separate fields.
        /// </summary>
        public virtual Float ColorTransformationValue
        {
            get
            {
                return _ColorTransformationValue;
            }
            set
            {
                _ColorTransformationValue = value;
            }
        }


        public virtual BoolNode ColorTransformationEnable
        {
            get
            {
                return _ColorTransformationEnable;
            }
            set
            {
                _ColorTransformationEnable = value;
            }
        }


        public virtual Enumeration ColorTransformationSelector
        {
            get
            {
                return _ColorTransformationSelector;
            }
            set
            {
                _ColorTransformationSelector = value;
            }
        }


        /// <summary>
        /// Enumeration pass-through. It has no effect on the Saturation accessors below.
        /// </summary>
        public virtual Enumeration RgbTransformLightSource
        {
            get
            {
                return _RgbTransformLightSource;
            }
            set
            {
                _RgbTransformLightSource = value;
            }
        }


        /// <summary>
        /// Saturation and SaturationEnable are separate fields. Reading Saturation does not check
        /// the flag.
        /// </summary>
        public virtual Float Saturation
        {
            get
            {
                return _Saturation;
            }
            set
            {
                _Saturation = value;
            }
        }


        public virtual BoolNode SaturationEnable
        {
            get
            {
                return _SaturationEnable;
            }
            set
            {
                _SaturationEnable = value;
            }
        }


        /// <summary>
        /// Second selector in this group, stored apart from ColorTransformationSelector. This class
        /// does not coordinate the two selectors.
        /// </summary>
        public virtual Enumeration ColorTransformationValueSelector
        {
            get
            {
                return _ColorTransformationValueSelector;
            }
            set
            {
                _ColorTransformationValueSelector = value;
            }
        }
        #endregion

        #region " Counter category properties "

        /// <summary>
        /// First of the counter accessors. Each counter property has its own field, and the setters
        /// do not touch CounterSelector or each other.
        /// </summary>
        public virtual Integer CounterValueAtReset
        {
            get
            {
                return _CounterValueAtReset;
            }
            set
            {
                _CounterValueAtReset = value;
            }
        }


        /// <summary>
        /// Counter trigger, reset and event sources are three separate Enumeration fields.
        /// Replacing one source object leaves the others unchanged.
        /// </summary>
        public virtual Enumeration CounterTriggerSource
        {
            get
            {
                return _CounterTriggerSource;
            }
            set
            {
                _CounterTriggerSource = value;
            }
        }


        public virtual Enumeration CounterEventActivation
        {
            get
            {
                return _CounterEventActivation;
            }
            set
            {
                _CounterEventActivation = value;
            }
        }


        public virtual Integer CounterDuration
        {
            get
            {
                return _CounterDuration;
            }
            set
            {
                _CounterDuration = value;
            }
        }


        public virtual Enumeration CounterResetActivation
        {
            get
            {
                return _CounterResetActivation;
            }
            set
            {
                _CounterResetActivation = value;
            }
        }


        public virtual Enumeration CounterTriggerActivation
        {
            get
            {
                return _CounterTriggerActivation;
            }
            set
            {
                _CounterTriggerActivation = value;
            }
        }


        /// <summary>
        /// CounterValue and CounterValueAtReset are distinct Integer fields. This class copies
        /// nothing between them.
        /// </summary>
        public virtual Integer CounterValue
        {
            get
            {
                return _CounterValue;
            }
            set
            {
                _CounterValue = value;
            }
        }


        /// <summary>
        /// Selector pass-through for the counter group. The other counter accessors return their
        /// own fields whatever object is stored here.
        /// </summary>
        public virtual Enumeration CounterSelector
        {
            get
            {
                return _CounterSelector;
            }
            set
            {
                _CounterSelector = value;
            }
        }


        /// <summary>
        /// Although typed as a settable property, the setter only swaps the stored Enumeration
        /// reference. It changes no status on the camera.
        /// </summary>
        public virtual Enumeration CounterStatus
        {
            get
            {
                return _CounterStatus;
            }
            set
            {
                _CounterStatus = value;
            }
        }


        public virtual Integer CounterDelay
        {
            get
            {
                return _CounterDelay;
            }
            set
            {
                _CounterDelay = value;
            }
        }


        public virtual Enumeration CounterResetSource
        {
            get
            {
                return _CounterResetSource;
            }
            set
            {
                _CounterResetSource = value;
            }
        }


        public virtual Enumeration CounterEventSource
        {
            get
            {
                return _CounterEventSource;
            }
            set
            {
                _CounterEventSource = value;
            }
        }
        #endregion

        #region " DataQualityControl category properties "

        /// <summary>
        /// First of the defect-table accessors. The index, the two coordinate fields and the pixel
        /// count are independent Integer fields with no bounds check here.
        /// </summary>
        public virtual Integer DefectTableIndex
        {
            get
            {
                return _DefectTableIndex;
            }
            set
            {
                _DefectTableIndex = value;
            }
        }


        /// <summary>
        /// Command pass-through. Reading it restores nothing, and DefectTableSave and
        /// DefectTableApply are separate fields.
        /// </summary>
        public virtual Command DefectTableFactoryRestore
        {
            get
            {
                return _DefectTableFactoryRestore;
            }
            set
            {
                _DefectTableFactoryRestore = value;
            }
        }


        public virtual Integer DefectTableCoordinateY
        {
            get
            {
                return _DefectTableCoordinateY;
            }
            set
            {
                _DefectTableCoordinateY = value;
            }
        }


        public virtual Command DefectTableSave
        {
            get
            {
                return _DefectTableSave;
            }
            set
            {
                _DefectTableSave = value;
            }
        }


        /// <summary>
        /// Enumeration pass-through. It is stored apart from DefectCorrectStaticEnable, which has
        /// its own BoolNode field.
        /// </summary>
        public virtual Enumeration DefectCorrectionMode
        {
            get
            {
                return _DefectCorrectionMode;
            }
            set
            {
                _DefectCorrectionMode = value;
            }
        }


        public virtual Integer DefectTableCoordinateX
        {
            get
            {
                return _DefectTableCoordinateX;
            }
            set
            {
                _DefectTableCoordinateX = value;
            }
        }


        public virtual Integer DefectTablePixelCount
        {
            get
            {
                return _DefectTablePixelCount;
            }
            set
            {
                _DefectTablePixelCount = value;
            }
        }


        public virtual Integer DefectTableSensor
        {
            get
            {
                return _DefectTableSensor;
            }
            set
            {
                _DefectTableSensor = value;
            }
        }


        public virtual BoolNode DefectCorrectStaticEnable
        {
            get
            {
                return _DefectCorrectStaticEnable;
            }
            set
            {
                _DefectCorrectStaticEnable = value;
            }
        }


        public virtual Command DefectTableApply
        {
            get
            {
                return _DefectTableApply;
            }
            set
            {
                _DefectTableApply = value;
            }
        }
        #endregion

        #region " DeviceControl category properties "

        /// <summary>
        /// First of the device-control accessors. TimestampLatchValue and the TimestampLatch
        /// command are separate fields, so reading this property does not issue a latch.
        /// </summary>
        public virtual Integer TimestampLatchValue
        {
            get
            {
                return _TimestampLatchValue;
            }
            set
            {
                _TimestampLatchValue = value;
            }
        }


        /// <summary>
        /// Command pass-through. Getting it does not reset any timestamp; the getter returns the
        /// stored object.
        /// </summary>
        public virtual Command TimestampReset
        {
            get
            {
                return _TimestampReset;
            }
            set
            {
                _TimestampReset = value;
            }
        }


        /// <summary>
        /// StringNode pass-through. The setter replaces the object reference and leaves any
        /// identifier text on the camera untouched.
        /// </summary>
        public virtual StringNode DeviceUserID
        {
            get
            {
                return _DeviceUserID;
            }
            set
            {
                _DeviceUserID = value;
            }
        }


        /// <summary>
        /// The setter exists, but assigning it only rebinds which Float object is returned; no
        /// reading on the device changes.
        /// </summary>
        public virtual Float DeviceTemperature
        {
            get
            {
                return _DeviceTemperature;
            }
            set
            {
                _DeviceTemperature = value;
            }
        }


        public virtual Integer MaxDeviceResetTime
        {
            get
            {
                return _MaxDeviceResetTime;
            }
            set
            {
                _MaxDeviceResetTime = value;
            }
        }


        /// <summary>
        /// DeviceTLVersionMinor and DeviceTLVersionMajor are separate Integer fields. Nothing here
        /// joins them into one version value.
        /// </summary>
        public virtual Integer DeviceTLVersionMinor
        {
            get
            {
                return _DeviceTLVersionMinor;
            }
            set
            {
                _DeviceTLVersionMinor = value;
            }
        }


        /// <summary>
        /// StringNode pass-through, like the other device description strings in this group.
        /// </summary>
        public virtual StringNode DeviceSerialNumber
        {
            get
            {
                return _DeviceSerialNumber;
            }
            set
            {
                _DeviceSerialNumber = value;
            }
        }


        public virtual StringNode DeviceVendorName
        {
            get
            {
                return _DeviceVendorName;
            }
            set
            {
                _DeviceVendorName = value;
            }
        }


        public virtual Enumeration DeviceRegistersEndianness
        {
            get
            {
                return _DeviceRegistersEndianness;
            }
            set
            {
                _DeviceRegistersEndianness = value;
            }
        }


        public virtual StringNode DeviceManufacturerInfo
        {
            get
            {
                return _DeviceManufacturerInfo;
            }
            set
            {
                _DeviceManufacturerInfo = value;
            }
        }


        /// <summary>
        /// DeviceLinkSpeed, DeviceLinkThroughputLimit, DeviceLinkCurrentThroughput and
        /// DeviceMaxThroughput are independent fields. This class never compares one against
        /// another.
        /// </summary>
        public virtual Integer DeviceLinkSpeed
        {
            get
            {
                return _DeviceLinkSpeed;
            }
            set
            {
                _DeviceLinkSpeed = value;
            }
        }


        public virtual Integer LinkUptime
        {
            get
            {
                return _LinkUptime;
            }
            set
            {
                _LinkUptime = value;
            }
        }


        public virtual Integer DeviceEventChannelCount
        {
            get
            {
                return _DeviceEventChannelCount;
            }
            set
            {
                _DeviceEventChannelCount = value;
            }
        }


        /// <summary>
        /// Command pass-through. It is paired in name only with TimestampLatchValue, and neither
        /// accessor reads the other's field.
        /// </summary>
        public virtual Command TimestampLatch
        {
            get
            {
                return _TimestampLatch;
            }
            set
            {
                _TimestampLatch = value;
            }
        }


        public virtual Enumeration DeviceScanType
        {
            get
            {
                return _DeviceScanType;
            }
            set
            {
                _DeviceScanType = value;
            }
        }


        /// <summary>
        /// Command pass-through. DeviceReset and FactoryReset are separate fields; getting either
        /// object runs neither.
        /// </summary>
        public virtual Command DeviceReset
        {
            get
            {
                return _DeviceReset;
            }
            set
            {
                _DeviceReset = value;
            }
        }


        public virtual Enumeration DeviceCharacterSet
        {
            get
            {
                return _DeviceCharacterSet;
            }
            set
            {
                _DeviceCharacterSet = value;
            }
        }


        public virtual Integer DeviceLinkThroughputLimit
        {
            get
            {
                return _DeviceLinkThroughputLimit;
            }
            set
            {
                _DeviceLinkThroughputLimit = value;
            }
        }


        public virtual StringNode DeviceFirmwareVersion
        {
            get
            {
                return _DeviceFirmwareVersion;
            }
            set
            {
                _DeviceFirmwareVersion = value;
            }
        }


        public virtual Integer DeviceStreamChannelCount
        {
            get
            {
                return _DeviceStreamChannelCount;
            }
            set
            {
                _DeviceStreamChannelCount = value;
            }
        }


        /// <summary>
        /// The major and minor GenCP version accessors are separate Integer fields, each returned
        /// as stored.
        /// </summary>
        public virtual Integer DeviceGenCPVersionMajor
        {
            get
            {
                return _DeviceGenCPVersionMajor;
            }
            set
            {
                _DeviceGenCPVersionMajor = value;
            }
        }


        public virtual Enumeration DeviceTLType
        {
            get
            {
                return _DeviceTLType;
            }
            set
            {
                _DeviceTLType = value;
            }
        }


        public virtual StringNode DeviceVersion
        {
            get
            {
                return _DeviceVersion;
            }
            set
            {
                _DeviceVersion = value;
            }
        }


        /// <summary>
        /// Selector pass-through. PowerSupplyCurrent and PowerSupplyVoltage below return their own
        /// fields whatever object is stored here.
        /// </summary>
        public virtual Enumeration DevicePowerSupplySelector
        {
            get
            {
                return _DevicePowerSupplySelector;
            }
            set
            {
                _DevicePowerSupplySelector = value;
            }
        }


        public virtual StringNode SensorDescription
        {
            get
            {
                return _SensorDescription;
            }
            set
            {
                _SensorDescription = value;
            }
        }


        public virtual StringNode DeviceModelName
        {
            get
            {
                return _DeviceModelName;
            }
            set
            {
                _DeviceModelName = value;
            }
        }


        public virtual Integer DeviceTLVersionMajor
        {
            get
            {
                return _DeviceTLVersionMajor;
            }
            set
            {
                _DeviceTLVersionMajor = value;
            }
        }


        /// <summary>
        /// Selector stored apart from DeviceTemperature. This code does not consult it when
        /// DeviceTemperature is read.
        /// </summary>
        public virtual Enumeration DeviceTemperatureSelector
        {
            get
            {
                return _DeviceTemperatureSelector;
            }
            set
            {
                _DeviceTemperatureSelector = value;
            }
        }


        public virtual Integer TimestampIncrement
        {
            get
            {
                return _TimestampIncrement;
            }
            set
            {
                _TimestampIncrement = value;
            }
        }


        /// <summary>
        /// Integer pass-through. Its name aside, it has no link to the Enumeration-typed accessors
        /// in this class.
        /// </summary>
        public virtual Integer EnumerationCount
        {
            get
            {
                return _EnumerationCount;
            }
            set
            {
                _EnumerationCount = value;
            }
        }


        public virtual Float PowerSupplyCurrent
        {
            get
            {
                return _PowerSupplyCurrent;
            }
            set
            {
                _PowerSupplyCurrent = value;
            }
        }


        public virtual StringNode DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
            }
        }


        public virtual Integer DeviceUptime
        {
            get
            {
                return _DeviceUptime;
            }
            set
            {
                _DeviceUptime = value;
            }
        }


        public virtual Integer DeviceLinkCurrentThroughput
        {
            get
            {
                return _DeviceLinkCurrentThroughput;
            }
            set
            {
                _DeviceLinkCurrentThroughput = value;
            }
        }


        public virtual Integer DeviceMaxThroughput
        {
            get
            {
                return _DeviceMaxThroughput;
            }
            set
            {
                _DeviceMaxThroughput = value;
            }
        }


        /// <summary>
        /// Integer pass-through, independent of DeviceLinkBandwidthReserve, which is a separate
        /// Float field.
        /// </summary>
        public virtual Integer ControlPacketsReservedBandwidth
        {
            get
            {
                return _ControlPacketsReservedBandwidth;
            }
            set
            {
                _ControlPacketsReservedBandwidth = value;
            }
        }


        /// <summary>
        /// Command pass-through. Reading the property performs no reset.
        /// </summary>
        public virtual Command FactoryReset
        {
            get
            {
                return _FactoryReset;
            }
            set
            {
                _FactoryReset = value;
            }
        }


        public virtual Enumeration DeviceSensorChroma
        {
            get
            {
                return _DeviceSensorChroma;
            }
            set
            {
                _DeviceSensorChroma = value;
            }
        }


        public virtual Float PowerSupplyVoltage
        {
            get
            {
                return _PowerSupplyVoltage;
            }
            set
            {
                _PowerSupplyVoltage = value;
            }
        }


        public virtual Enumeration DeviceIndicatorMode
        {
            get
            {
                return _DeviceIndicatorMode;
            }
            set
            {
                _DeviceIndicatorMode = value;
            }
        }


        /// <summary>
        /// Float pass-through. See the note at ControlPacketsReservedBandwidth.
        /// </summary>
        public virtual Float DeviceLinkBandwidthReserve
        {
            get
            {
                return _DeviceLinkBandwidthReserve;
            }
            set
            {
                _DeviceLinkBandwidthReserve = value;
            }
        }


        public virtual Integer DeviceGenCPVersionMinor
        {
            get
            {
                return _DeviceGenCPVersionMinor;
            }
            set
            {
                _DeviceGenCPVersionMinor = value;
            }
        }
        #endregion

        #region " DigitalIOControl category properties "

        /// <summary>
        /// First of the digital I/O accessors. LineSelector, LineMode, LineSource, LineFormat,
        /// LineInverter and LineStatus each keep a separate field.
        /// </summary>
        public virtual Enumeration LineMode
        {
            get
            {
                return _LineMode;
            }
            set
            {
                _LineMode = value;
            }
        }


        /// <summary>
        /// UserOutputValue is a BoolNode and UserOutputValueAll an Integer. The two are stored
        /// apart, and this class derives neither from the other.
        /// </summary>
        public virtual BoolNode UserOutputValue
        {
            get
            {
                return _UserOutputValue;
            }
            set
            {
                _UserOutputValue = value;
            }
        }


        /// <summary>
        /// ExternalVoltageSelector, ExternalVoltageValue and ExternalVoltageEnable are three
        /// independent fields with no cross-check here.
        /// </summary>
        public virtual Enumeration ExternalVoltageSelector
        {
            get
            {
                return _ExternalVoltageSelector;
            }
            set
            {
                _ExternalVoltageSelector = value;
            }
        }


        public virtual Float ExternalVoltageValue
        {
            get
            {
                return _ExternalVoltageValue;
            }
            set
            {
                _ExternalVoltageValue = value;
            }
        }


        public virtual Enumeration LineFormat
        {
            get
            {
                return _LineFormat;
            }
            set
            {
                _LineFormat = value;
            }
        }


        public virtual Enumeration ExposureActiveMode
        {
            get
            {
                return _ExposureActiveMode;
            }
            set
            {
                _ExposureActiveMode = value;
            }
        }


        public virtual BoolNode LineInverter
        {
            get
            {
                return _LineInverter;
            }
            set
            {
                _LineInverter = value;
            }
        }


        public virtual Float LineFilterWidth
        {
            get
            {
                return _LineFilterWidth;
            }
            set
            {
                _LineFilterWidth = value;
            }
        }


        /// <summary>
        /// BoolNode pass-through, with a name used as declared.
        /// </summary>
        public virtual BoolNode V3_3Enable
        {
            get
            {
                return _V3_3Enable;
            }
            set
            {
                _V3_3Enable = value;
            }
        }


        public virtual BoolNode ExternalVoltageEnable
        {
            get
            {
                return _ExternalVoltageEnable;
            }
            set
            {
                _ExternalVoltageEnable = value;
            }
        }


        public virtual Enumeration LineSource
        {
            get
            {
                return _LineSource;
            }
            set
            {
                _LineSource = value;
            }
        }


        public virtual Enumeration LineInputFilterSelector
        {
            get
            {
                return _LineInputFilterSelector;
            }
            set
            {
                _LineInputFilterSelector = value;
            }
        }


        public virtual Integer UserOutputValueAll
        {
            get
            {
                return _UserOutputValueAll;
            }
            set
            {
                _UserOutputValueAll = value;
            }
        }


        /// <summary>
        /// The setter replaces the stored BoolNode only. Assigning it changes no line state.
        /// </summary>
        public virtual BoolNode LineStatus
        {
            get
            {
                return _LineStatus;
            }
            set
            {
                _LineStatus = value;
            }
        }


        /// <summary>
        /// Selector pass-through. The line accessors above return their own fields whatever object
        /// is stored here.
        /// </summary>
        public virtual Enumeration LineSelector
        {
            get
            {
                return _LineSelector;
            }
            set
            {
                _LineSelector = value;
            }
        }


        public virtual Enumeration UserOutputSelector
        {
            get
            {
                return _UserOutputSelector;
            }
            set
            {
                _UserOutputSelector = value;
            }
        }
        #endregion

        #region " EventControl category properties "

        /// <summary>
        /// First of the event accessors. Each event and its timestamp, frame-ID or code companion
        /// is a separate Integer field, and none is updated when another is set.
        /// </summary>
        public virtual Integer EventTest
        {
            get
            {
                return _EventTest;
            }
            set
            {
                _EventTest = value;
            }
        }


        public virtual Integer EventTestTimestamp
        {
            get
            {
                return _EventTestTimestamp;
            }
            set
            {
                _EventTestTimestamp = value;
            }
        }


        public virtual Integer EventExposureEnd
        {
            get
            {
                return _EventExposureEnd;
            }
            set
            {
                _EventExposureEnd = value;
            }
        }


        public virtual Integer EventExposureEndTimestamp
        {
            get
            {
                return _EventExposureEndTimestamp;
            }
            set
            {
                _EventExposureEndTimestamp = value;
            }
        }


        public virtual Integer EventExposureEndFrameID
        {
            get
            {
                return _EventExposureEndFrameID;
            }
            set
            {
                _EventExposureEndFrameID = value;
            }
        }


        /// <summary>
        /// EventError, EventErrorTimestamp, EventErrorFrameID and EventErrorCode are four
        /// independent fields. This code does not keep them consistent with one another.
        /// </summary>
        public virtual Integer EventError
        {
            get
            {
                return _EventError;
            }
            set
            {
                _EventError = value;
            }
        }


        public virtual Integer EventErrorTimestamp
        {
            get
            {
                return _EventErrorTimestamp;
            }
            set
            {
                _EventErrorTimestamp = value;
            }
        }


        public virtual Integer EventErrorFrameID
        {
            get
            {
                return _EventErrorFrameID;
            }
            set
            {
                _EventErrorFrameID = value;
            }
        }


        public virtual Integer EventErrorCode
        {
            get
            {
                return _EventErrorCode;
            }
            set
            {
                _EventErrorCode = value;
            }
        }


        /// <summary>
        /// Selector pass-through. EventNotification has its own field, so it is independent of this
        /// selector.
        /// </summary>
        public virtual Enumeration EventSelector
        {
            get
            {
                return _EventSelector;
            }
            set
            {
                _EventSelector = value;
            }
        }


        public virtual Integer EventSerialPortReceive
        {
            get
            {
                return _EventSerialPortReceive;
            }
            set
            {
                _EventSerialPortReceive = value;
            }
        }


        /// <summary>
        /// EventSerialData and EventSerialDataLength are stored separately. No length check ties
        /// the string object to the Integer object.
        /// </summary>
        public virtual StringNode EventSerialData
        {
            get
            {
                return _EventSerialData;
            }
            set
            {
                _EventSerialData = value;
            }
        }


        public virtual Integer EventSerialDataLength
        {
            get
            {
                return _EventSerialDataLength;
            }
            set
            {
                _EventSerialDataLength = value;
            }
        }


        public virtual Integer EventSerialPortReceiveTimestamp
        {
            get
            {
                return _EventSerialPortReceiveTimestamp;
            }
            set
            {
                _EventSerialPortReceiveTimestamp = value;
            }
        }


        /// <summary>
        /// Separate from ChunkSerialReceiveOverflow, which has its own BoolNode field.
        /// </summary>
        public virtual BoolNode EventSerialReceiveOverflow
        {
            get
            {
                return _EventSerialReceiveOverflow;
            }
            set
            {
                _EventSerialReceiveOverflow = value;
            }
        }


        public virtual Enumeration EventNotification
        {
            get
            {
                return _EventNotification;
            }
            set
            {
                _EventNotification = value;
            }
        }
        #endregion

        #region " FileAccessControl category properties "

        /// <summary>
        /// First of the file-access accessors. FileAccessOffset and FileAccessLength are separate
        /// Integer fields, with no check here that they describe a valid span.
        /// </summary>
        public virtual Integer FileAccessOffset
        {
            get
            {
                return _FileAccessOffset;
            }
            set
            {
                _FileAccessOffset = value;
            }
        }


        public virtual Integer FileAccessLength
        {
            get
            {
                return _FileAccessLength;
            }
            set
            {
                _FileAccessLength = value;
            }
        }


        /// <summary>
        /// Enumeration pass-through. Setting it swaps the stored object and does not change any
        /// file operation's outcome.
        /// </summary>
        public virtual Enumeration FileOperationStatus
        {
            get
            {
                return _FileOperationStatus;
            }
            set
            {
                _FileOperationStatus = value;
            }
        }


        #endregion

    }
}
