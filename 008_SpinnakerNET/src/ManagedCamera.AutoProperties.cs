namespace SpinnakerNET
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Drawing;

	using SpinnakerNET.GenApi;
	using SpinnakerNET.FlyCapture2Defs;

	/// <summary>
	/// A ManagedCamera object allows an application to connect with and control 
	/// an actual camera. It provides functions like connect and disconnect as 
	/// well as functions to control and query the camera itself. 
	/// To control a camera's properties, a node map must first be instantiated
	/// and properly linked to the camera being controlled. GenApi nodemaps can 
	/// be accessed using GetNodeMap, and enumerations, floats, integers, and commands
	/// can all be manipulated using methods of the GenApi namespace.
	///
	/// Internally, the native class, ManagedCamera's is a
	/// shared_ptr of CameraBase.  SetFromNativePointer() can be used
	/// to share the native object referenced with separate managed
	/// instances internally holding an shared_ptr of the same
	/// CameraBase object.
	///
	/// This approach selected for its ability to support any camera
	/// family in the future, support calling camera base class
	/// methods personalized by camera type, and be thread safe.
	/// CameraBase is designed to be thread safe and an released
	/// camera object will survive as long as a shared_ptr is
	/// referencing it.
	/// </summary>
	public partial class ManagedCamera : ManagedCameraBase, IManagedCamera
	{

        /// <summary>
        /// Property provider for FileOperationExecute.
        /// Executes the File Operation selected by FileOperationSelector with the file selected by  and the mode selected by FileOpenMode.
        /// Returns a boolean indicating success or failure of the File Operation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command FileOperationExecute { get; set; }

        /// <summary>
        /// Property provider for FileOpenMode.
        /// Selects the mode in which a file will be opened when FileOperationSelector is set to Open.
        /// The access mode can depend on how the file was created. Registered read only files will not be written.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration FileOpenMode { get; set; }

        /// <summary>
        /// Property provider for FileOperationResult.
        /// If supported, returns the operation (read or write) size in bytes when the operation status is SUCCESS. In the case of a read operation, it returns 0.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer FileOperationResult { get; set; }

        /// <summary>
        /// Property provider for FileOperationSelector.
        /// Selects the target operation for the selected file in the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration FileOperationSelector { get; set; }

        /// <summary>
        /// Property provider for FileSelector.
        /// Selects the target file in the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration FileSelector { get; set; }

        /// <summary>
        /// Property provider for FileSize.
        /// Provides the size in bytes of the specified file.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer FileSize { get; set; }

        /// <summary>
        /// Property provider for BsiFlatFieldCorrectionGainSelector.
        /// This enumeration allows the selection of a flat field correction gain to control. 
        ///            Next, one can use BSIFlatFieldCorrectionGain to control the selected gain.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BsiFlatFieldCorrectionGainSelector { get; set; }

        /// <summary>
        /// Property provider for BsiFlatFieldCorrectionAuto.
        /// Enables or disables automatic calibration of the selected BSIFlatFieldCorrectionGain using BSIAutoTargetValue and 
        ///            BsiFlatFieldCorrectionAutoDamping.  Next, one can enable BsiFlatFieldCorrectionEnable to activate it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BsiFlatFieldCorrectionAuto { get; set; }

        /// <summary>
        /// Property provider for BsiFlatFieldCorrectionAutoDamping.
        /// This controls how rapidly the BSIFlatFieldCorrectionGain should converge to its target value.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float BsiFlatFieldCorrectionAutoDamping { get; set; }

        /// <summary>
        /// Property provider for FfcMode.
        /// This enumeration allows the selection of a operation for the Flat Field Correction.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration FfcMode { get; set; }

        /// <summary>
        /// Property provider for BsiFlatFieldCorrectionEnable.
        /// Enables or disables Flat Field Correction, which corrects pixel response non-uniformity caused by factors such as lens vignetting.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode BsiFlatFieldCorrectionEnable { get; set; }

        /// <summary>
        /// Property provider for FfcUserGain.
        /// Sets gain of the current table value. In the case of an out-of-range value, the camera will adjust output to maximum gain.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float FfcUserGain { get; set; }

        /// <summary>
        /// Property provider for FfcUserTableXCoordinate.
        /// Sets the x coordinate of the current table.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer FfcUserTableXCoordinate { get; set; }

        /// <summary>
        /// Property provider for FfcUserOffset.
        /// Sets offset value of current table.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer FfcUserOffset { get; set; }

        /// <summary>
        /// Property provider for FfcUserTableSave.
        /// Saves the FFC table created using the FFC user mode to onboard flash.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command FfcUserTableSave { get; set; }

        /// <summary>
        /// Property provider for FfcUserTableReset.
        /// Reinitializes the FFC table to the default values.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command FfcUserTableReset { get; set; }

        /// <summary>
        /// Property provider for BsiFlatFieldCorrectionGain.
        /// Sets gain on the selected gain type.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float BsiFlatFieldCorrectionGain { get; set; }

        /// <summary>
        /// Property provider for FfcEnable.
        /// Enables Flat Field Correction. Corrects pixel response non-uniformity caused by factors such as lens vignetting.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode FfcEnable { get; set; }

        /// <summary>
        /// Property provider for BinningSelector.
        /// Selects the engine where the binning process is applied. 
        ///            Subsequently, the parameter can be configured via the BinningHorizontal and BinningVertical features.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BinningSelector { get; set; }

        /// <summary>
        /// Property provider for PixelDynamicRangeMin.
        /// Returns the minimum pixel output value
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PixelDynamicRangeMin { get; set; }

        /// <summary>
        /// Property provider for MaxDatarateThreshold.
        /// MaxDatarateThreshold
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MaxDatarateThreshold { get; set; }

        /// <summary>
        /// Property provider for MultiRoiWidth.
        /// Configures the width of a multi-ROI.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiWidth { get; set; }

        /// <summary>
        /// Property provider for PixelDynamicRangeMax.
        /// Returns the maximum pixel output value
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer PixelDynamicRangeMax { get; set; }

        /// <summary>
        /// Property provider for BinningHorizontal.
        /// Configures the number of horizontal photosensitive cells to combine together as a unit when applying binning. This is the horizontal binning. 
        ///            Can be combined with vertical binning by setting BinningVertical.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer BinningHorizontal { get; set; }

        /// <summary>
        /// Property provider for TestPatternGeneratorSelector.
        /// Selects which block to generate test pattern. When using this control, use TestPattern to select the test pattern type, and AcquisitionStart or AcquisitionStop to set when the camera generates a test pattern.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TestPatternGeneratorSelector { get; set; }

        /// <summary>
        /// Property provider for MultiRoiSelector.
        /// Selects which multi-ROI will be configured.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration MultiRoiSelector { get; set; }

        /// <summary>
        /// Property provider for ReverseX.
        /// Flips the image on X direction. Do not set this feature to true if the ADC has been set in 12-bit transmission mode.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode ReverseX { get; set; }

        /// <summary>
        /// Property provider for ReverseY.
        /// Enables flipping of a frame streamed from the device in the vertical direction
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode ReverseY { get; set; }

        /// <summary>
        /// Property provider for TestPattern.
        /// Selects the type of test pattern that is generated when TestPatternGeneratorSelector is set to Sensor. 
        ///            All test patterns are implemented as a measurment tool in the analog part of the image acquisition chain.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TestPattern { get; set; }

        /// <summary>
        /// Property provider for MultiRoiOffsetY.
        /// Sets the Y Offset of a multi-ROI
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiOffsetY { get; set; }

        /// <summary>
        /// Property provider for MultiRoiOffsetX.
        /// Sets the X Offset of a multi-ROI
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiOffsetX { get; set; }

        /// <summary>
        /// Property provider for PixelColorFilter.
        /// Returns the type of color filter that is applied to the image.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration PixelColorFilter { get; set; }

        /// <summary>
        /// Property provider for WidthMax.
        /// Returns the maximum unbinned readout region available when auto ROI is on.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer WidthMax { get; set; }

        /// <summary>
        /// Property provider for MultiRoiWindows.
        /// Reports the maximum number of multi-ROIs available in the system.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiWindows { get; set; }

        /// <summary>
        /// Property provider for PixelFormat.
        /// Sets the format of the pixels provided by the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration PixelFormat { get; set; }

        /// <summary>
        /// Property provider for CompressedFrameDropCount.
        /// Provides the number of frames dropped because the compression LUT memory overflowed when AdaptiveCompression is enabled.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer CompressedFrameDropCount { get; set; }

        /// <summary>
        /// Property provider for CompressionSaturationPriority.
        /// Sets whether Adaptive Compression will slow a frame when its bandwidth is greater than BandwidthRatio, 
        ///             or if Adaptive Compression will attempt to keep all frames at the desired frame rate, even if this means dropping frames.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration CompressionSaturationPriority { get; set; }

        /// <summary>
        /// Property provider for BinningVertical.
        /// Configures the number of vertical photosensitive cells to combine together as a unit when applying binning. This is the vertical binning. 
        ///            Can be combined with horizontal binning by setting BinningHorizontal.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer BinningVertical { get; set; }

        /// <summary>
        /// Property provider for MultiRoiHeight.
        /// Configures the height of a multi-ROI
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiHeight { get; set; }

        /// <summary>
        /// Property provider for MultiRoiConfigurationInvalidReasonAll.
        /// A bit map field used to describe the reason for multi-ROI settings failure
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer MultiRoiConfigurationInvalidReasonAll { get; set; }

        /// <summary>
        /// Property provider for MultiRoiFeatureEnable.
        /// Enables multi-ROI operation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode MultiRoiFeatureEnable { get; set; }

        /// <summary>
        /// Property provider for AdaptiveCompressionEnable.
        /// Enables or disables the Adaptive Compression function. If Adaptive Compression is enabled, the camera continuously monitors its bandwidth use. 
        ///         If bandwidth use varies by more than BandwidthRatio, the associated frame is either slowed down, or the associated frame is dropped 
        ///         (depending on the value of CompressionSaturationPriority).
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode AdaptiveCompressionEnable { get; set; }

        /// <summary>
        /// Property provider for AdcBitDepth.
        /// Returns the ADC bit resolution. The sensor has a 12 bits ADC. Thus, the pixels provided by the device will all have this bit depth.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration AdcBitDepth { get; set; }

        /// <summary>
        /// Property provider for ComponentActiveCount.
        /// Returns the number of Enabled ComponentSelector's.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer ComponentActiveCount { get; set; }

        /// <summary>
        /// Property provider for HeightMax.
        /// Returns the maximum unbinned readout region available when auto ROI is on.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer HeightMax { get; set; }

        /// <summary>
        /// Property provider for ComponentSelector.
        /// Selects any additional component (other than th acquired and pre-processed image) available in the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ComponentSelector { get; set; }

        /// <summary>
        /// Property provider for MultiRoiEnable.
        /// Enables or disables the selected multi-ROI
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode MultiRoiEnable { get; set; }

        /// <summary>
        /// Property provider for DecimationHorizontal.
        /// Configures the number of horizontal photosensitive cells to decimate as a unit when applying decimation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DecimationHorizontal { get; set; }

        /// <summary>
        /// Property provider for PixelSize.
        /// Returns the total number of bits per pixel.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration PixelSize { get; set; }

        /// <summary>
        /// Property provider for SensorHeight.
        /// Height of the sensor in pixels.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SensorHeight { get; set; }

        /// <summary>
        /// Property provider for DecimationSelector.
        /// Selects which stream is to be decimated. Subsequently, the parameter can be configured via the DecimationHorizontal and DecimationVertical features.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DecimationSelector { get; set; }

        /// <summary>
        /// Property provider for IspEnable.
        /// Controls whether internal sensor processes (that is, Lut, Flat Field, Color, Gamma, Sharpness) are activated.  
        ///    When this parameter is 0, the image may looks like standard and black.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode IspEnable { get; set; }

        /// <summary>
        /// Property provider for DecimationHorizontalMode.
        /// Sets the mode for horizontal decimation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DecimationHorizontalMode { get; set; }

        /// <summary>
        /// Property provider for ImageCompressionMode.
        /// Controls the method used to compress the pixel data stream
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ImageCompressionMode { get; set; }

        /// <summary>
        /// Property provider for DecimationVertical.
        /// Configures the number of vertical photosensitive cells to decimate  as a unit when applying decimation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer DecimationVertical { get; set; }

        /// <summary>
        /// Property provider for BinningHorizontalMode.
        /// Sets the mode for horizontal Binning. Sum will produce noisier images but will be faster, providing a higher frame rate while Average will produce images with a better signal to noise ration, but slower and thus with a lower frame rate.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BinningHorizontalMode { get; set; }

        /// <summary>
        /// Property provider for MultiRoiConfigurationInvalidReason.
        /// Indicates the configuration's invalid reason.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration MultiRoiConfigurationInvalidReason { get; set; }

        /// <summary>
        /// Property provider for ComponentDestination.
        /// Returns the information of the stream that can emerge from the selected stream.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration ComponentDestination { get; set; }

        /// <summary>
        /// Property provider for SensorWidth.
        /// Width of the sensor in pixels.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SensorWidth { get; set; }

        /// <summary>
        /// Property provider for ComponentEnable.
        /// Enables or disables the transmission of the selected component part of the selected stream.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode ComponentEnable { get; set; }

        /// <summary>
        /// Property provider for DecimationVerticalMode.
        /// Sets the mode for vertical decimation.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration DecimationVerticalMode { get; set; }

        /// <summary>
        /// Property provider for BinningVerticalMode.
        /// Sets the mode for vertical Binning. Sum will produce noisier images but will be faster, providing a higher frame rate while Average will produce images with a better signal to noise ration, but slower and thus with a lower frame rate.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration BinningVerticalMode { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionVersion.
        /// Indicates calibration semantic version.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LensShadingCorrectionVersion { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionStepSize.
        /// Indicates Calibration grid distance as percentage of image diameter.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LensShadingCorrectionStepSize { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionCalibrationSetup.
        /// Setup Smartshading for progress the calibration. This command need to be executed before calibration.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command LensShadingCorrectionCalibrationSetup { get; set; }

        /// <summary>
        /// Property provider for LensShadingCoefficientActiveSet.
        /// Indicates the coefficient set for use in the shading algorithm.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LensShadingCoefficientActiveSet { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionCalibrationStatus.
        /// Provides information on calibration progress.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode LensShadingCorrectionCalibrationStatus { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionCalibrationGainLimit.
        /// Gain above which lens shading correction will not be applied
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LensShadingCorrectionCalibrationGainLimit { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionMode.
        /// Sets the Lens Shading Correction Mode.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LensShadingCorrectionMode { get; set; }

        /// <summary>
        /// Property provider for LensShadingCorrectionCalibration.
        /// Smartlens calibration starts after calibration is setup.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command LensShadingCorrectionCalibration { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTRowIndex.
        /// Selects the row of the LUT to configure.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LogicBlockLUTRowIndex { get; set; }

        /// <summary>
        /// Property provider for LogicBlockSelector.
        /// Carries out the selection of a given logic block.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LogicBlockSelector { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTInputActivation.
        /// Selects which activation Input signal is used .
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LogicBlockLUTInputActivation { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTInputSelector.
        /// Selects a LUT input.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LogicBlockLUTInputSelector { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTInputSource.
        /// Carries out the selection of the source to be used for a given LUT input.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LogicBlockLUTInputSource { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTOutputValue.
        /// Boolean Value of the LUT point determined by LogicBlockLUTRowIndex.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode LogicBlockLUTOutputValue { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTOutputValueAll.
        /// Provides access to all the LUT output values (a bit field, where each bit correponds to an output value).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LogicBlockLUTOutputValueAll { get; set; }

        /// <summary>
        /// Property provider for LogicBlockLUTSelector.
        /// Carries out the selection of a given logic block LUT.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LogicBlockLUTSelector { get; set; }

        /// <summary>
        /// Property provider for LUTIndex.
        /// Index of the set of 32 values being addressed for the selected LUT.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LUTIndex { get; set; }

        /// <summary>
        /// Property provider for LUTSelector.
        /// Selects which LUT (Look up Table) to address or control.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration LUTSelector { get; set; }

        /// <summary>
        /// Property provider for LUTEnable.
        /// Activates the selected LUT. LUT can be enabled or disabled.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode LUTEnable { get; set; }

        /// <summary>
        /// Property provider for LUTValue.
        /// Sets or gets the Value at entry into the LUT (Look Up Table). 
        ///            LUT are individually identified and addressed using the LUTSelector function.  
        ///            LUTIndex identifies the particular array element being addressed.
        ///            LUT must be disabled to be programmed.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LUTValue { get; set; }

        /// <summary>
        /// Property provider for Scan3dInvalidDataValue.
        /// The defined float invalid value for the inaccurate 3D measurements, unavailable input data or failed 3D computation, etc. When Scan3dInvalidDataFlag is enabled and invalid conditions occur, Scan3dCoordinateA, Scan3dCoordinateB, Scan3dCoordinateC, and RangeIntensity are all set to this invalid value.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dInvalidDataValue { get; set; }

        /// <summary>
        /// Property provider for Scan3dFocalLength.
        /// Specify the focal length for the components (such as the cameras or the projector) involved into the current 3D scan pipeline. As the cameras always start from 0, the "Source" part is omittedthe Scan3dFocalLength is exactly the same as Scan3dSourceFocalLength. 
        /// Note: instead of a physical measurement, it is actually an equivalent focal length.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dFocalLength { get; set; }

        /// <summary>
        /// Property provider for Scan3dCoordinateOffset.
        /// Offset from sensor to reference coordinate system. 
        ///    Approach: (1) obtain the sensor resolution, along with the sensor physical size to get the pixel size; 
        ///    (2) compare the sensor central offset with the reference coordinate origin, usually the object is also centered. Then the numerator is the distance between the two, and the denominator is set as the pixel size the camera. It can also be called sensor offset.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dCoordinateOffset { get; set; }

        /// <summary>
        /// Property provider for Scan3dBaseline.
        /// Distance between camera centers. For example, stereo base, baseline between camera and projector. 
        ///             As there are always multiple cameras (in a multi-view mode) and projectors possible in a multi-device configuration, the two "Source" values indicate the index of the two components that produce the 3D data for the current pixel. 
        ///             For example, value 0 and 0 mean no camera, value 1 means the first camera (Lidar 0 or Monocular 0), value 2 means the second camera (Lidar 1), value 7 suggests companion camera (Monocular 1).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dBaseline { get; set; }

        /// <summary>
        /// Property provider for Scan3dPrincipalPointU.
        /// Camera sensor resolution may be different from the processed image resolution (for example, when binned or cropped). Due to the offset of optical center compared to the sensor center, Scan3dPrincipalPointU is provided for the calibration information.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dPrincipalPointU { get; set; }

        /// <summary>
        /// Property provider for Scan3dPrincipalPointV.
        /// Camera sensor resolution may be different from the processed image resolution (for example, when binned or cropped). Due to the offset of optical center compared to the sensor center, Scan3dPrincipalPointU and Scan3dPrincipalPointV are provided for the calibration information.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dPrincipalPointV { get; set; }

        /// <summary>
        /// Property provider for Scan3dInvalidDataFlag.
        /// Enable or disable the invalid data flag. If false: Scan3dCoordinateA, Scan3dCoordinateB, Scan3dCoordinateC, and RangeIntensity are all set to the Scan3dInvalidDataValue. If true: leave them unchanged. It's only important for the debug purpose. For the applications, leave it 0 as false.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode Scan3dInvalidDataFlag { get; set; }

        /// <summary>
        /// Property provider for Scan3dCoordinateScale.
        /// Scale from coordinate value to physical unit, i.e., meter. 
        ///            For base, the calibration is likely to be m. Also based on the precision requirement, absolute need to use uint16 or unit32.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float Scan3dCoordinateScale { get; set; }

        /// <summary>
        /// Property provider for SequencerPathSelector.
        /// Select the next set to be executed
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SequencerPathSelector { get; set; }

        /// <summary>
        /// Property provider for SequencerTriggerActivation.
        /// Control the trigger condition
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerTriggerActivation { get; set; }

        /// <summary>
        /// Property provider for SequencerConfigurationMode.
        /// Configures advanced features triggered by the Sequencer.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerConfigurationMode { get; set; }

        /// <summary>
        /// Property provider for SequencerSetNext.
        /// Select the set to be configured; selecting the next Set may trigger a loop back to another set or the termination of the Sequencer.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SequencerSetNext { get; set; }

        /// <summary>
        /// Property provider for SequencerSetValid.
        /// Control if the current set is valid
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerSetValid { get; set; }

        /// <summary>
        /// Property provider for SequencerSetStart.
        /// Select the first Set to be used
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SequencerSetStart { get; set; }

        /// <summary>
        /// Property provider for SequencerMode.
        /// Control the current state of the Sequencer
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerMode { get; set; }

        /// <summary>
        /// Property provider for SequencerConfigurationValid.
        /// Specify if the Sequencer configuration is valid
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerConfigurationValid { get; set; }

        /// <summary>
        /// Property provider for SequencerSetSelector.
        /// Select the sequencer configuration set action is expected for
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SequencerSetSelector { get; set; }

        /// <summary>
        /// Property provider for SequencerSetSave.
        /// Saves the current state of the Sequencer to the selected User Set. The User Set will be automatically selected.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command SequencerSetSave { get; set; }

        /// <summary>
        /// Property provider for SequencerSetLoad.
        /// Set CustomizedSequencer --  Loads the Sequencer configuration of the selected user Set into the device and makes it active. The User Set will be automatically selected.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command SequencerSetLoad { get; set; }

        /// <summary>
        /// Property provider for SequencerTriggerSource.
        /// Control the source of the trigger
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SequencerTriggerSource { get; set; }

        /// <summary>
        /// Property provider for SequencerFeatureEnable.
        /// Enable or disable the sequencer
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode SequencerFeatureEnable { get; set; }

        /// <summary>
        /// Property provider for SequencerConfigurationReset.
        /// Resets the Sequencer configuration to the factory values for the selected User Set. The User Set will be automatically selected.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command SequencerConfigurationReset { get; set; }

        /// <summary>
        /// Property provider for SerialPortStopBits.
        /// The number of stop bits used in asynchronous serial port transmission.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SerialPortStopBits { get; set; }

        /// <summary>
        /// Property provider for SerialTransmitQueueMaxCharacterCount.
        /// Maximum number of characters the Transmit Queue can hold.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialTransmitQueueMaxCharacterCount { get; set; }

        /// <summary>
        /// Property provider for SerialReceiveFramingErrorCount.
        /// Count of the number of byte framing errors encountered by the Serial Port during reception
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialReceiveFramingErrorCount { get; set; }

        /// <summary>
        /// Property provider for SerialReceiveQueueClear.
        /// Clear all characters in the serial reception queue.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command SerialReceiveQueueClear { get; set; }

        /// <summary>
        /// Property provider for SerialTransmitQueueCurrentCharacterCount.
        /// The number of characters currently in the Transmit Queue. Note that the number of characters will usually be reduced in background by a thread that will send characters out the serial port.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialTransmitQueueCurrentCharacterCount { get; set; }

        /// <summary>
        /// Property provider for SerialReceiveParityErrorCount.
        /// Count of the number of byte parity errors encountered by the Serial Port during reception. 
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialReceiveParityErrorCount { get; set; }

        /// <summary>
        /// Property provider for SerialPortBaudRate.
        /// The baud rate of the asynchronous serial port communication used.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SerialPortBaudRate { get; set; }

        /// <summary>
        /// Property provider for SerialPortDataBits.
        /// The number of data bits used in asynchronous serial port transmission. When Serial Port Parity is not None, you can use 8 data bits, otherwise you must use 7 bits.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialPortDataBits { get; set; }

        /// <summary>
        /// Property provider for SerialPortParity.
        /// The parity used for asynchronous port transmission.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SerialPortParity { get; set; }

        /// <summary>
        /// Property provider for SerialReceiveQueueCurrentCharacterCount.
        /// Number of characters currently in the reception queue. 
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialReceiveQueueCurrentCharacterCount { get; set; }

        /// <summary>
        /// Property provider for SerialPortSelector.
        /// SerialPortSelector
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SerialPortSelector { get; set; }

        /// <summary>
        /// Property provider for SerialPortSource.
        /// SerialPortSource
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SerialPortSource { get; set; }

        /// <summary>
        /// Property provider for SerialReceiveQueueMaxCharacterCount.
        /// Maximum number of characters the Reception Queue can hold.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SerialReceiveQueueMaxCharacterCount { get; set; }

        /// <summary>
        /// Property provider for SourceSelector.
        /// Control the sources
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration SourceSelector { get; set; }

        /// <summary>
        /// Property provider for SourceCount.
        /// The count of sources
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SourceCount { get; set; }

        /// <summary>
        /// Property provider for StereoResolution.
        /// Control the resolution divider of both height and width
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration StereoResolution { get; set; }

        /// <summary>
        /// Property provider for LargePenalty.
        /// Large penalty for SGM (when the disparity different between neighbor pixel > 1)
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer LargePenalty { get; set; }

        /// <summary>
        /// Property provider for UniquenessRatio.
        /// Uniqueness ratio for SGM, the range is [0, 50]
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer UniquenessRatio { get; set; }

        /// <summary>
        /// Property provider for StereoHeight.
        /// Height of the stereo image
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer StereoHeight { get; set; }

        /// <summary>
        /// Property provider for NumDirections.
        /// Nnumber of directions for SGM
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer NumDirections { get; set; }

        /// <summary>
        /// Property provider for StereoWidth.
        /// Width of the stereo image
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer StereoWidth { get; set; }

        /// <summary>
        /// Property provider for WindowSizeH.
        /// Height of the matching window, choice in 3, 4, 5, where 5 consumes more compute.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer WindowSizeH { get; set; }

        /// <summary>
        /// Property provider for WindowSizeW.
        /// Width of the matching window, choice in 3, 4, 5, where 5 consumes more compute.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer WindowSizeW { get; set; }

        /// <summary>
        /// Property provider for TotalDisparity.
        /// Total stereo disparity
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TotalDisparity { get; set; }

        /// <summary>
        /// Property provider for SmallPenalty.
        /// Small penalty for SGM (when the disparity different between neighbor pixel < 2)
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer SmallPenalty { get; set; }

        /// <summary>
        /// Property provider for MinZ.
        /// Nearest working distance in the disparity map. It is used to calculate the lower bound total disparity from a give nearest working distance
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float MinZ { get; set; }

        /// <summary>
        /// Property provider for MaxZ.
        /// Furthest working distance in the disparity map. It is used to calculate the upper bound total disparity from a give furthest working distance
        /// </summary>
        public virtual SpinnakerNET.GenApi.Float MaxZ { get; set; }

        /// <summary>
        /// Property provider for TestPendingAck.
        /// Test for GVCP pending ack, value range {0, 1000} (in ms).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TestPendingAck { get; set; }

        /// <summary>
        /// Property provider for TriggerEventTest.
        /// Execute a trigger that will generated the selected event.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command TriggerEventTest { get; set; }

        /// <summary>
        /// Property provider for GuiXmlManifestAddress.
        /// Address of the GUI-XML description file
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GuiXmlManifestAddress { get; set; }

        /// <summary>
        /// Property provider for Test0001.
        /// BFLY GevBoolean Test Node 0001
        /// Tab;Connection Control Test;
        /// Desc:;
        /// Tooltip:;
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer Test0001 { get; set; }

        /// <summary>
        /// Property provider for TestEventGenerate.
        /// Generate FrameStart event
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command TestEventGenerate { get; set; }

        /// <summary>
        /// Property provider for TransferBlockCount.
        /// Number of blocks sent by the device
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransferBlockCount { get; set; }

        /// <summary>
        /// Property provider for TransferStart.
        /// Start the transfer of all queued blocks from the receiver to device
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command TransferStart { get; set; }

        /// <summary>
        /// Property provider for TransferQueueMaxBlockCount.
        /// Maximum number of blocks waiting in the device transfer queue (This is only informational, as there is no realistic chance to fill the queue in predictable time).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransferQueueMaxBlockCount { get; set; }

        /// <summary>
        /// Property provider for TransferQueueCurrentBlockCount.
        /// Number of blocks sitting in the device transfer queue
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransferQueueCurrentBlockCount { get; set; }

        /// <summary>
        /// Property provider for TransferQueueMode.
        /// Defines how the transfer queue behave when the camera need to stream data, but the queue is full (either the host is not reading fast enough and we run out of buffers, or we have dropped data by manually clearing some blocks). 
        /// In all mode, no new data is streamed until the host clear a few blocks.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TransferQueueMode { get; set; }

        /// <summary>
        /// Property provider for TransferOperationMode.
        /// Defines how the device timeout scheduled action command out of order or too late
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TransferOperationMode { get; set; }

        /// <summary>
        /// Property provider for TransferStop.
        /// Stop (abort) transfer from the device to the receiver - FrameTransfer trashes any frame not sent - BlockTransfer still finishes sending the block being sent. Do not confuse this with AcquisitionStop.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command TransferStop { get; set; }

        /// <summary>
        /// Property provider for TransferQueueOverflowCount.
        /// How many time did the camera need to intentionally drop frame or parts of frame because both: Not enough buffers could be acquired from the image capture engine AND the transfer queue is full.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer TransferQueueOverflowCount { get; set; }

        /// <summary>
        /// Property provider for TransferControlMode.
        /// How the camera's transfer layer behaves in case of failure at the GEV level (not aware of the available and ready packets).
        /// Automatic : Lost or wrong block are resent until the block completes or the camera times out.
        /// UserControlled : Lost or wrong block are resent on command (see TransferRetry).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration TransferControlMode { get; set; }

        /// <summary>
        /// Property provider for GevCurrentIPConfigurationDHCP.
        /// Controls whether the DHCP IP configuration scheme is activated on the given logical link
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevCurrentIPConfigurationDHCP { get; set; }

        /// <summary>
        /// Property provider for GevInterfaceSelector.
        /// Selects which GigE logical link to control. Use NetworkInterfaceIndex to select a physical link.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevInterfaceSelector { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588ClockId.
        /// Identifier of the closest clock inside a channel originated by an IEEE 1588 PTP message.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevIEEE1588ClockId { get; set; }

        /// <summary>
        /// Property provider for GevSCPD.
        /// Provides the delay (in timestamp counter unit) to insert between each packet for the selected stream channel. This can be used as a crude flow-control mechanism if the application or the network infrastructure cannot keep up with the packets coming from the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCPD { get; set; }

        /// <summary>
        /// Property provider for GevSCPSPacketSize.
        /// Specifies the stream packet size, in bytes, to send on the selected channel for a GVSP transmitter or specifies the maximum packet size supported by a GVSP receiver. GevSCPSPacketSize maps to the SCPS register of the stream channel whose index corresponds to the GevStreamChannelSelector value that is selected. For a transmitter, the value should be set to no more than the maximum packet size supported by this transmitter and the network. The default value should be the maximum packet size supported by the network, if such information can be obtained. Otherwise, we recommend a default value of 1500 bytes. A GigEVision Receiver can reject a negotiated packet size by returning an error through the Packet Resend Mechanism. A GigEVision Transmitter application should be designed to handle such a rejection and lower its packet size appropriately.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCPSPacketSize { get; set; }

        /// <summary>
        /// Property provider for GevSCCFGUnconditionalStreaming.
        /// Indicates if the device implements unconditional streaming.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSCCFGUnconditionalStreaming { get; set; }

        /// <summary>
        /// Property provider for GevMCTT.
        /// Provides the transmission delay (in timestamp counter unit) to insert between each packet for this multicast stream channel. This can be used as a crude flow-control mechanism if the application or the network infrastructure cannot keep up with the packets coming from the device.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMCTT { get; set; }

        /// <summary>
        /// Property provider for GevSCPSDoNotFragment.
        /// Controls whether the "do not fragment" bit in the IP header is automatically set when sending the GevSP data to the specified destination address. Setting the bit instructs network devices along the streaming path not to fragment the packet. Enabled will force the device's IP packet to have the "DF" bit set to "1". Disabled will force the device's IP packet to have the "DF" bit set to "0".
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSCPSDoNotFragment { get; set; }

        /// <summary>
        /// Property provider for GevCurrentSubnetMask.
        /// Reports the effective subnet mask of the device on the given logical link
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevCurrentSubnetMask { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588ClockAccuracy.
        /// Accuracy of the clock relative to an IEEE 1588 timebase.  Return the closest value of IEEE 1588 value +-(strict)0.005
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevIEEE1588ClockAccuracy { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588Status.
        /// Returns the current status of the IEEE 1588 protocol for the physical or logical link the IEEE1588 is applied to.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevIEEE1588Status { get; set; }

        /// <summary>
        /// Property provider for GevMCDA.
        /// Provides the multicast destination IP address of the selected stream.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMCDA { get; set; }

        /// <summary>
        /// Property provider for GevSCPInterfaceIndex.
        /// Index of the physical network interface to use for this stream channel transmission [0..N]. This is meaningful only if the device implement more than one network interface. This has to be in agreement with GevNumberOfInterfaces.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCPInterfaceIndex { get; set; }

        /// <summary>
        /// Property provider for GevSupportedOption.
        /// Tell if the given option is supported or not.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSupportedOption { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588Mode.
        /// Selects the mode of operation of the IEEE 1588 protocol implementation for the physical or logical link the IEEE1588 is applied to.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevIEEE1588Mode { get; set; }

        /// <summary>
        /// Property provider for GevSCSP.
        /// Provides specific IEEE 802.1Q network traffic class for the selected stream channel
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCSP { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588.
        /// Enables the IEEE 1588 protocol for the physical or logical link the IEEE 1588 is applied to.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevIEEE1588 { get; set; }

        /// <summary>
        /// Property provider for GevSCCFGExtendedChunkData.
        /// Indicates if the current stream supports extended chunk data. This bit cannot be re-programmed to a different value than the one indicated by the register content.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSCCFGExtendedChunkData { get; set; }

        /// <summary>
        /// Property provider for GevGVCPExtendedStatusCodesSelector.
        /// This is a hint from the application to indicate what GVCP specification it supports. Application must select the highest version it can support (v1.2 initialize the feature to "true" if available, regardless to the transport layer used (PCIe, USB or Ethernet)
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevGVCPExtendedStatusCodesSelector { get; set; }

        /// <summary>
        /// Property provider for GevHeartbeatTimeout.
        /// Heartbeat timeout in milliseconds. Starting from 5 seconds, the packet interval can be adjusted in 1 second steps by writing the appropriate value in this register.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevHeartbeatTimeout { get; set; }

        /// <summary>
        /// Property provider for GevPersistentDefaultGateway.
        /// Controls the persistent default gateway for this logical link. Effective only if the device has been configured to use the persistent IP configuration scheme.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevPersistentDefaultGateway { get; set; }

        /// <summary>
        /// Property provider for GevCCP.
        /// Controller to device access privilege
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevCCP { get; set; }

        /// <summary>
        /// Property provider for GevPhysicalLinkConfigurationCapability.
        /// Indicates which speed / physical media / duplex capability is supported
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevPhysicalLinkConfigurationCapability { get; set; }

        /// <summary>
        /// Property provider for GevSCDA.
        /// Contains the destination address where the stream data should be sent. Controller needs to fill this entry prior to starting the stream. This entry is an IP address (IPv4),.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCDA { get; set; }

        /// <summary>
        /// Property provider for GevGVCPHeartbeatDisable.
        /// Controller can disable the heartbeat checking.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevGVCPHeartbeatDisable { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588ParentClockIdLatched.
        /// Identifier of the ParentClock of the closest clock given in GevIEEE1588ClockId.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevIEEE1588ParentClockIdLatched { get; set; }

        /// <summary>
        /// Property provider for GevNumberOfInterfaces.
        /// Indicates the number of physical network interfaces supported by the device. This is the number of physical link the device provide for network communications (Read  ). Controlling the number of active physical link must be done standard IEEE control, exposed by the NIC that support it.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevNumberOfInterfaces { get; set; }

        /// <summary>
        /// Property provider for GevNumberOfActiveLinks.
        /// This return the number of link currently configured to stream (different from the link configured with static IP and active, but not currently used for streaming).
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevNumberOfActiveLinks { get; set; }

        /// <summary>
        /// Property provider for GevTimestampTickFrequency.
        /// Frequency (in Hertz) of the fixed-frequency timestamp counter when the TimestampControl() is used.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevTimestampTickFrequency { get; set; }

        /// <summary>
        /// Property provider for GevCurrentDefaultGateway.
        /// Reports the effective default gateway of the device on the given logical link
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevCurrentDefaultGateway { get; set; }

        /// <summary>
        /// Property provider for GevStreamChannelSelector.
        /// Specifies which stream channel is currently selected.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevStreamChannelSelector { get; set; }

        /// <summary>
        /// Property provider for GevCurrentIPAddress.
        /// This feature will return the actual IP address used on the network for streaming data from the device to host. If this address is not valid, this address might be overwritten by implementations of the corresponding selector. The IP address is dependent on the selected network interface.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevCurrentIPAddress { get; set; }

        /// <summary>
        /// Property provider for GevPAUSEFrameReception.
        /// Indicates if PAUSE frames reception is supported. Setting this register to "true" enables the control of the device packet streaming rate during the initialization phase, enabling the corresponding capabilities.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevPAUSEFrameReception { get; set; }

        /// <summary>
        /// Property provider for GevGVCPExtendedStatusCodes.
        /// This is a hint from the application to indicate what GVCP specification it supports. Application must select the highest version it can support (v1.2 initialize the feature to "true" if available, regardless to the transport layer used (PCIe, USB or Ethernet)
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevGVCPExtendedStatusCodes { get; set; }

        /// <summary>
        /// Property provider for GevMCSP.
        /// Provides the multicast UDP source port of the selected stream 
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMCSP { get; set; }

        /// <summary>
        /// Property provider for GevGVCPPendingTimeout.
        /// Value specifying the delay in milliseconds between the moment the device sends the command acknowledge and the pending-ack. Value of 0 indicates no pending acknowledge.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevGVCPPendingTimeout { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588StatusLatched.
        /// Status of the IEEE 1588 protocol for the physical link. 
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevIEEE1588StatusLatched { get; set; }

        /// <summary>
        /// Property provider for GevFirstURL.
        /// URL of the first version of the device description file compatible with this device. Bootstrap all versions register sbould contain a vendor name string which will allow, when combined with the string in this register, to build a proper URL to accessing the device description file. This entry may also contain a full URL to use for accessing the device description file directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode GevFirstURL { get; set; }

        /// <summary>
        /// Property provider for GevMACAddress.
        /// Mac address of the given logical link - 6 bytes - 48 bits big indian format licenced to the device manufacturer by IEEE
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMACAddress { get; set; }

        /// <summary>
        /// Property provider for GevPersistentSubnetMask.
        /// Controls the persistent subnet mask associated with the current IP address of this logical link. Effective only if the device has been configured to use the persistent IP configuration scheme.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevPersistentSubnetMask { get; set; }

        /// <summary>
        /// Property provider for GevMCPHostPort.
        /// Provides the port to which the device must sends Messagechannel commands. Both UDP source and destination ports are the same
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMCPHostPort { get; set; }

        /// <summary>
        /// Property provider for GevSCPHostPort.
        /// Provides the port to which the device must sends the stream channel selected. Control channel privilege is required to write this register. Setting a port value of 0 instructs the device not to send stream on this channel. This feature corresponds to SCP register of the selected stream channel.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevSCPHostPort { get; set; }

        /// <summary>
        /// Property provider for GevGVCPPendingAck.
        /// Boolean specifying if the ACK_PENDING is supported during the command execution.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevGVCPPendingAck { get; set; }

        /// <summary>
        /// Property provider for GevPersistentIPAddress.
        /// Controls the persistent IP address for this logical link. Effective only if the device has been configured to use the persistent IP configuration scheme.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevPersistentIPAddress { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588DataSetLatch.
        /// Latch the device IEEE 1588 internal state into dedicated register to be read by the controller
        /// </summary>
        public virtual SpinnakerNET.GenApi.Command GevIEEE1588DataSetLatch { get; set; }

        /// <summary>
        /// Property provider for GevIEEE1588OffsetFromMasterLatched.
        /// Current OffsetFromMaster computed for the physical link the IEEE1588 is applied to.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevIEEE1588OffsetFromMasterLatched { get; set; }

        /// <summary>
        /// Property provider for GevSCPDirection.
        /// 0 = Transmitter  This side transmit packets (ie: normal camera transmit image data) 
        /// 1 = Receiver     This side receive data (ie: host to camera register write request, receive file, etc...)
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevSCPDirection { get; set; }

        /// <summary>
        /// Property provider for GevCurrentIPConfigurationLLA.
        /// Controls whether the LLA IP configuration scheme is activated on the given logical link
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevCurrentIPConfigurationLLA { get; set; }

        /// <summary>
        /// Property provider for GevCurrentIPConfigurationPersistentIP.
        /// Controls whether the Persistent IP configuration scheme is activated on the given logical link
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevCurrentIPConfigurationPersistentIP { get; set; }

        /// <summary>
        /// Property provider for GevPhysicalLinkConfiguration.
        /// Requested link configuration
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevPhysicalLinkConfiguration { get; set; }

        /// <summary>
        /// Property provider for GevSCPSFireTestPacket.
        /// When using a GVSP receiver, request sent from the receiver directed to the device to send a test packet on this stream-channel.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSCPSFireTestPacket { get; set; }

        /// <summary>
        /// Property provider for GevSecondURL.
        /// URL of the second version of the device description file compatible with this device. Bootstrap all versions register sbould contain a vendor name string which will allow, when combined with the string in this register, to build a proper URL to accessing the device description file. This entry may also contain a full URL to use for accessing the device description file directly.
        /// </summary>
        public virtual SpinnakerNET.GenApi.StringNode GevSecondURL { get; set; }

        /// <summary>
        /// Property provider for GevSupportedOptionSelector.
        /// Indicates which options are supported. One of these options must be TRUE.
        /// </summary>
        public virtual SpinnakerNET.GenApi.Enumeration GevSupportedOptionSelector { get; set; }

        /// <summary>
        /// Property provider for GevMCRC.
        /// Used by controlling device to write and verify signal quality
        /// </summary>
        public virtual SpinnakerNET.GenApi.Integer GevMCRC { get; set; }

        /// <summary>
        /// Property provider for GevSCPSBigEndian.
        /// Indicates the endianess of multi-byte pixel data for this stream. Set to "true" if the image data is streamed out in big-endian format. This is only relevant if the pixel format is > 8 bits per pixel.
        /// </summary>
        public virtual SpinnakerNET.GenApi.BoolNode GevSCPSBigEndian { get; set; }

	}
}
