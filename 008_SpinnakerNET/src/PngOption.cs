using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SpinnakerNET
{
    //
    // Summary:
    //     Defines PNG image file saving options.
    public class PngOption
    {
        //
        // Summary:
        //     Determines if write image in interlaced mode.
        public bool interlaced { get; set; }

        //
        // Summary:
        //     Compression level of zlib library, 0-Z_NO_COMPRESSION ~ 9-Z_BEST_COMPRESSION.
        public uint compressionLevel { get; set; }

        /// <summary>
        /// Other fields keep their defaults, so interlaced is false. A level of 6 sits between 0
        /// (no compression) and 9 (best).
        /// </summary>
        public PngOption()
        {
            compressionLevel = 6;
        }
    }

    //
    // Summary:
    //     Defines PPM image file saving options.
    public class PpmOption
    {
        //
        // Summary:
        //     Determines if write image in binary format.
        public bool binaryFile { get; set; }

        public PpmOption()
        {
            // Binary output is the default; set it to false to write the ASCII form.
            binaryFile = true;
        }
    }

    //
    // Summary:
    //     Defines PGM image file saving options.
    public class PgmOption
    {
        //
        // Summary:
        //     Determines if write image in binary format.
        public bool binaryFile { get; set; }

        public PgmOption()
        {
            // Binary output is the default; set it to false to write the ASCII form.
            binaryFile = true;
        }
    }

    //
    // Summary:
    //     Defines TIFF image file saving options.
    public class TiffOption
    {
        //
        // Summary:
        //     Compression method.
        public TIFFCompressionMethod compression { get; set; }

        public TiffOption()
        {
            // LZW is the default; other methods come from TIFFCompressionMethod.
            compression = TIFFCompressionMethod.Lzw;
        }
    }

    //
    // Summary:
    //     Defines JPEG image file saving options.
    public class JpegOption
    {
        //
        // Summary:
        //     Determines if write image in progressive format.
        public bool progressive { get; set; }
        //
        // Summary:
        //     Determines the quality of the output for lossy jpeg compression. An image quality
        //     setting of zero results in a very poor image where high frequency information
        //     is lost. Greater values present higher quality images but are larger in size.
        public uint quality { get; set; }

        public JpegOption()
        {
            // Progressive is false by default. A quality of 75 is used unless changed; a higher
            // value gives larger files.
            quality = 75;
        }
    }

    //
    // Summary:
    //     Defines JPEG2 image file saving options.
    public class Jpg2Option
    {
        //
        // Summary:
        //     Determines the quality of the output ranging from 1-100. An image quality setting
        //     of zero results in a very poor image where high frequency information is lost.
        //     Greater values present higher quality images but are larger in size.
        public uint quality { get; set; }

        public Jpg2Option()
        {
            // The default quality is 16, far below the 1-100 upper end, so output is small and
            // lossy unless it is raised.
            quality = 16;
        }
    }

    //
    // Summary:
    //     Defines BMP image file saving options.
    public class BmpOption
    {
        //
        // Summary:
        //     Determines if write image in indexed color (8bit) mode.
        public bool indexedColor_8bit { get; set; }

        public BmpOption()
        {
            // Set explicitly to false, matching the bool default; indexed 8-bit output must be
            // asked for.
            indexedColor_8bit = false;
        }
    }

    //
    // Summary:
    //     Defines AVI image file writing options.
    public class AviOption
    {
        //
        // Summary:
        //     Set the frame rate (fps) that determines the playback speed of the video.
        public float frameRate { get; set; }
        //
        // Summary:
        //     Set the width of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent width. This setting is only necessary if
        //     the application is scaling the images.
        public int width { get; set; }
        //
        // Summary:
        //     Set the height of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent height. This setting is only necessary if
        //     the application is scaling the images.
        public int height { get; set; }

        public AviOption()
        {
            // The default playback rate is 15 fps. A width or height of 0 is used unless the
            // application scales the images.
            frameRate = 15;
            width = 0;
            height = 0;
        }
    }

    /// <summary>
    /// Motion-JPEG video options; the defaults match AviOption, with a JPEG quality added.
    /// </summary>
    public class MJPGOption
    {
        //
        // Summary:
        //     Set the frame rate (fps) that determines the playback speed of the video.
        public float frameRate { get; set; }
        //
        // Summary:
        //     Determines the quality of the output ranging from 1-100. An image quality setting
        //     of zero results in a very poor image where high frequency information is lost.
        //     Greater values present higher quality images but are larger in size.
        public int quality { get; set; }
        //
        // Summary:
        //     Set the width of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent width. This setting is only necessary if
        //     the application is scaling the images.
        public int width { get; set; }
        //
        // Summary:
        //     Set the height of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent height. This setting is only necessary if
        //     the application is scaling the images.
        public int height { get; set; }

        public MJPGOption()
        {
            // 15 fps with quality 75, matching the JpegOption default quality; a size of 0 is kept
            // unless scaling.
            frameRate = 15;
            quality = 75;
            width = 0;
            height = 0;
        }
    }

    //
    // Summary:
    //     Defines H264 image file writing options.
    public class H264Option
    {
        //
        // Summary:
        //     Set the frame rate (fps) that determines the playback speed of the video.
        public float frameRate { get; set; }
        //
        // Summary:
        //     Set the width of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent width. This setting is only necessary if
        //     the application is scaling the images.
        public int width { get; set; }
        //
        // Summary:
        //     Set the height of video in pixels. This value can only be set if the images being
        //     added to the video are of consistent height. This setting is only necessary if
        //     the application is scaling the images.
        public int height { get; set; }
        //
        // Summary:
        //     Set the bitrate of the video file in number of bits per second. Larger values
        //     are larger files with higher quality, smaller values tend to smaller files and
        //     lower quality.
        public int bitrate { get; set; }

        //
        // Summary:
        //     Set the video to export in MP4 encapsulation format otherwise it will be in matroska
        //     (mkv) container format.
        public bool useMP4;

        //
        // Summary:
        //     Set the compression factor (CRF) must be in the range 0 (lossless compression)
        //     to 51 (worst quality). The higher the CRF value, the more the file is compressed.
        public uint crf;

        public H264Option()
        {
            frameRate = 15;
            width = 0;
            height = 0;
            // The default bitrate is 1,000,000 bits per second, i.e. 1 Mbit/s, or about 125 KB for
            // each second of video.
            bitrate = 1000000;

            // MP4 is the default container; false gives MKV.
            useMP4 = true;
            // 0 corresponds to lossless
            // 51 corresponds to lowest quality
            crf = 23;
        }
    }

    //
    // Summary:
    //     This class defines the System Library Version information
    public class LibraryVersion
    {
        // Summary:
        //     Library major version
        public int major { get; set; }
        // Summary:
        //     Library minor version
        public int minor { get; set; }
        // Summary:
        //     Library type version
        public int type { get; set; }
        // Summary:
        //     Library build version
        public int build { get; set; }
    }

    //
    // Summary:
    //     Data returned from a call to IInterface::ActionCommand or IInterfaceGige::ActionCommand.
    public class ActionCommandResult
    {
        //
        // Summary:
        //     Gets or sets the device address.
        //
        //
        // Value:
        //     The device address.
        public uint DeviceAddress { get; set; }
        //
        // Summary:
        //     Gets or set he status of the target device.
        //
        // Value:
        //     The ActionCommand status.
        public ActionCommandStatus Status { get; set; }

        public ActionCommandResult()
        {
            // The address is set to 0 explicitly; Status keeps the enum default value.
            DeviceAddress = 0;
        }
    }

    //
    // Summary:
    //     Available CCM settings
    public class CCMSettings
    {
        /// <summary>
        /// Public fields, not properties; the constructor below sets a value for each one.
        /// </summary>
        public CCMApplication Application;

        public CCMType Type;

        public CCMSensor Sensor;

        public CCMColorTemperature ColorTemperature;

        public CCMColorSpace ColorSpace;

        public string CustomCCMCode;

        public CCMSettings()
        {
            Application = CCMApplication.MICROSCOPY;

            Type = CCMType.LINEAR;

            Sensor = CCMSensor.IMX250;

            ColorTemperature = CCMColorTemperature.LED_4649K;

            ColorSpace = CCMColorSpace.SRGB;

            // The custom code starts as an empty string, not null.
            CustomCCMCode = "";
        }

    }

    //
    // Summary:
    //     Defines a pixels position with u and v coordinates.
    public struct ImagePixel
    {
        //
        // Summary:
        //     This represents the column the pixel as at.
        public uint u { get; set; }
        //
        // Summary:
        //     This represents the row the pixel as at.
        public uint v { get; set; }
    }


    //
    // Summary:
    //     This structure defines a point of 3D information with its associated pixel and
    //     RGB values.
    public struct Stereo3DPoint
    {
        //
        // Summary:
        //     The pixel associated with this point.
        public ImagePixel pixel;

        //
        // Summary:
        //     The real-world cartesian X, Y, Z, coordinates, in m
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public byte r { get; set; }
        public byte g { get; set; }
        public byte b { get; set; }
    }

    //
    // Summary:
    //     3D point cloud parameters, used for point cloud calculation and manipulation
    public class PointCloudParameters
    {
        //
        // Summary:
        //     Point cloud decimation, must be 1, 2, or 4
        //
        //
        // Value:
        //     The decimation factor.
        public uint decimationFactor { get; set; }

        //
        // Summary:
        //     The region of the disparity image used for 3D calculations
        //
        //
        // Value:
        //     The left coordinate.
        public uint ROIImageLeft { get; set; }

        //
        // Value:
        //     The top coordinate.
        public uint ROIImageTop { get; set; }

        //
        // Value:
        //     The right coordinate.
        public uint ROIImageRight { get; set; }

        //
        // Value:
        //     The bottom coordinate.
        public uint ROIImageBottom { get; set; }

        //
        // Summary:
        //     The ROI 3D world coordinates in m
        //
        //
        // Value:
        //     Mininmum x value.
        public float ROIWorldCoordinatesXMin { get; set; }

        //
        // Value:
        //     Maximum x value.
        public float ROIWorldCoordinatesXMax { get; set; }

        //
        // Value:
        //     Minimum y value.
        public float ROIWorldCoordinatesYMin { get; set; }

        //
        // Value:
        //     Maximum y value.
        public float ROIWorldCoordinatesYMax { get; set; }

        //
        // Value:
        //     Minimum z value.
        public float ROIWorldCoordinatesZMin { get; set; }

        //
        // Value:
        //     Maximum z value.
        public float ROIWorldCoordinatesZMax { get; set; }

        public PointCloudParameters()
        {
            // A decimation of 1 means no decimation; only 1, 2 and 4 are documented, and nothing
            // here checks the value.
            decimationFactor = 1;

            ROIImageLeft = 0;
            ROIImageTop = 0;
            // The default image ROI covers 2048 by 1536 pixels, starting at the origin.
            ROIImageRight = 2048;
            ROIImageBottom = 1536;

            // The world ROI defaults to plus or minus 500 on X and Y, and 0 to 500 on Z, starting
            // at zero depth.
            ROIWorldCoordinatesXMin = -500;
            ROIWorldCoordinatesXMax = 500;
            ROIWorldCoordinatesYMin = -500;
            ROIWorldCoordinatesYMax = 500;
            ROIWorldCoordinatesZMin = 0;
            ROIWorldCoordinatesZMax = 500;
        }
    }

    //
    // Summary:
    //     Stereo camera calibration parameters
    public class StereoCameraParameters
    {
        //
        // Summary:
        //     Constant offset in m, for X, Y, and Z-coordinates
        //
        //
        // Value:
        //     The coordinate offset.
        public float coordinateOffset { get; set; }

        //
        // Summary:
        //     The baseline in m, or distance over which binocular disparity is measured.
        //
        //
        // Value:
        //     The baseline.
        public float baseline { get; set; }

        //
        // Summary:
        //     Focal length, in px
        //
        //
        // Value:
        //     The focal length.
        public float focalLength { get; set; }

        //
        // Summary:
        //     Principal point of both cameras, horizontal
        //
        //
        // Value:
        //     The principal point u.
        public float principalPointU { get; set; }

        //
        // Summary:
        //     Principal point of both cameras, vertical
        //
        //
        // Value:
        //     The principal point v.
        public float principalPointV { get; set; }

        //
        // Summary:
        //     Disparity values are multiplied by this scale factor to produce 3D information
        //
        //
        // Value:
        //     The disparity scale factor.
        public float disparityScaleFactor { get; set; }

        //
        // Summary:
        //     Invalid disparity data value
        //
        //
        // Value:
        //     The invalid data value.
        public float invalidDataValue { get; set; }

        //
        // Summary:
        //     Determines whether to use the invalid data value in calculations.
        //
        //
        // Value:
        //     true to use invalid data flag, otherswise , false.
        public bool invalidDataFlag { get; set; }

        //
        // Summary:
        //     Total disparity of camera
        //
        //
        // Value:
        //     The total disparity.
        public uint totalDisparity { get; set; }

        public StereoCameraParameters()
        {
            coordinateOffset = 0;
            // The defaults describe one camera setup: a baseline of 0.24 m and a focal length of
            // 1300 px.
            baseline = 0.24f;
            focalLength = 1300;
            // A principal point of (1024, 768) is the centre of the default 2048 by 1536 ROI.
            principalPointU = 1024f;
            principalPointV = 768f;
            // 1/64 = 0.015625, so a raw disparity of 640 scales to 10.
            disparityScaleFactor = 1.0f / 64.0f;
            invalidDataValue = 0;
            invalidDataFlag = true;
            // Invalid pixels are marked with 0, and the flag means that value is used. The total
            // disparity defaults to 256.
            totalDisparity = 256;
        }
    }

    //
    // Summary:
    //     Exception type for SpinnakerNET.
    public class SpinnakerException : Exception
    {
        private Error m_errorCode;
        //
        // Summary:
        //     Constructs a SpinnakerException with a given message and inner exception.
        //
        // Parameters:
        //   message:
        //     Exception message.
        //
        //   inner:
        //     Inner exception for this exception. This is the exception that caused this exception
        //     to be thrown.
        public SpinnakerException(string message, Exception inner) : base(message, inner)
        {
            // Without an explicit code, an exception reports the generic SPINNAKER_ERR_ERROR.
            m_errorCode = Error.SPINNAKER_ERR_ERROR;
        }
        //
        // Summary:
        //     Constructs a SpinnakerException with a given message and error code.
        //
        // Parameters:
        //   message:
        //     Exception message.
        //
        //   error:
        //     Specify the error code of this exception.
        public SpinnakerException(string message, Error error) : base(message)
        {
            m_errorCode = error;
        }

        //
        // Summary:
        //     Constructs a SpinnakerException with a given message.
        //
        // Parameters:
        //   message:
        //     Exception message.
        public SpinnakerException(string message) : base(message)
        {
            m_errorCode = Error.SPINNAKER_ERR_ERROR;
        }

        //
        // Summary:
        //     Constructs a SpinnakerException.
        public SpinnakerException() : base()
        {
            m_errorCode = Error.SPINNAKER_ERR_ERROR;
        }

        //
        // Summary:
        //     Gets the native file where exception is first reported.
        //
        //
        // Value:
        //     A System.String that contains the native file name and other information,
        //     building up the exception trace.
        public string NativeErrorTrace
        {
            // Built on each read. It depends on the Native.* Data entries being present.
            get { return "Error Trace:" + Environment.NewLine + "Source: " + FormatErrorInfo(); }
        }

        public Error ErrorCode { get { return m_errorCode; } }

        private string FormatErrorInfo()
        {
            // Formats each Data entry as it is; a missing entry formats as empty. The format is
            // file(line) Built: date, time - message.
            return string.Format("{0}({1}) Built: {2}, {3} - {4}",
                (string)this.Data["Native.FileName"], this.Data["Native.LineNumber"],
                (string)this.Data["Native.BuildDate"], (string)this.Data["Native.BuildTime"],
                (string)this.Data["Native.ErrorMessage"]);
        }
    }

    //
    // Summary:
    //     Event handler for log events.
    public abstract partial class ManagedLoggingEventHandler : IDisposable
    {
        internal unsafe LoggingEventRedirector* m_nativeEvent;
        // Held for the handler's life: native code calls back through it.
        private OnLoggingEventDelegate m_callOnLoggingEventDelegate;

        public unsafe ManagedLoggingEventHandler()
        {
            LoggingEventRedirector* nativeEvent;
            m_callOnLoggingEventDelegate =
                new OnLoggingEventDelegate(CallOnLoggingEvent);

            // Raw 48-byte native allocation; the constructor call below places the redirector into
            // this memory.
            LoggingEventRedirector* native_loggingEvent =
                (LoggingEventRedirector*)GenApi.Helper.NativeMethods.@new(48uL);
            // constructed stays false only if an exception escapes the try, and only then does the
            // finally free the raw block.
            bool constructed = false;

            try
            {
                if (native_loggingEvent != null)
                {
                    // The delegate is passed into native code. Native code calls back through it,
                    // so it must stay alive as long as the redirector does.
                    nativeEvent = GenApi.Helper.NativeMethods.LoggingEventRedirector_new_with_OnLoggingEvent(
                        native_loggingEvent, m_callOnLoggingEventDelegate, 1);
                }
                else
                {
                    // If the allocation failed, m_nativeEvent ends up null and no event is
                    // forwarded.
                    nativeEvent = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    GenApi.Helper.NativeMethods.delete(native_loggingEvent, 48uL);
                }
            }

            m_nativeEvent = nativeEvent;
        }

        //
        // Summary:
        //     Default callback to be called OnLogEvent.
        //
        // Parameters:
        //   loggingEvent:
        //     Log event data.
        public abstract void OnLogEvent(ManagedLoggingEventData loggingEvent);

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path does cleanup. The finalizer path releases nothing here.
            if (disposing)
            {
                // don't access other managed objects inside destructor,
                // they already might have been garbage collected
                // release managed resources here (managed finalizer, public Dispose())

                __dtor();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    //
    // Summary:
    //     Manages logging events for SpinnakerNET.
    internal class ManagedLogger
    {
        /// <summary>
        /// Handlers in registration order; duplicates are rejected by the Contains check below. The
        /// list has no locking.
        /// </summary>
        private List<ManagedLoggingEventHandler> m_callbackList;
        private ManagedLoggingLevel m_level;

        //
        // Summary:
        //     Singleton to manage logging events.
        public static ManagedLogger Instance { get { return m_instance; } }

        //
        // Summary:
        //     Register an event handler to receive incoming logging events.
        //
        // Parameters:
        //   loggingEventHandler:
        public void RegisterLoggingEventHandler(ManagedLoggingEventHandler loggingEventHandler)
        {
            // A null handler gives SpinnakerException, not ArgumentNullException.
            if (loggingEventHandler == null)
                throw new SpinnakerException("ManagedLoggingEventHandler object is NULL");

            // Registering the same handler twice is ignored, so it never receives an event twice.
            if (!m_callbackList.Contains(loggingEventHandler))
            {
                m_callbackList.Add(loggingEventHandler);
            }
        }

        //
        // Summary:
        //     Unregister all event handlers.
        public void UnregisterLoggingEventHandler()
        {
            // Removes every handler at once. The level is left unchanged.
            m_callbackList.Clear();
        }

        //
        // Summary:
        //     Unregister the specified event handler.
        public void UnregisterLoggingEventHandler(ManagedLoggingEventHandler loggingEventHandler)
        {
            if (loggingEventHandler == null)
                throw new SpinnakerException("ManagedLoggingEventHandler object is NULL");

            // Removing an unregistered handler does nothing.
            if (m_callbackList.Contains(loggingEventHandler))
            {
                m_callbackList.Remove(loggingEventHandler);
            }
        }


        public void SetLoggingCallbackPriority(ManagedLoggingLevel level)
        {
            // The level is only stored here; no code in this class filters on it.
            m_level = level;
        }

        public ManagedLoggingLevel GetLoggingCallbackPriority()
        {
            return m_level;
        }


        /// <summary>
        /// Blocks copy construction; the single instance comes only from Instance.
        /// </summary>
        private ManagedLogger(ManagedLogger other)
        {
            throw new InvalidOperationException("singleton cannot be copy-constructed");
        }

        private ManagedLogger()
        {
            m_callbackList = new List<ManagedLoggingEventHandler>();
            // Debug is the starting level, so nothing is held back by the stored level.
            m_level = ManagedLoggingLevel.LOG_LEVEL_DEBUG;
        }

        private void DoCallback(ManagedLoggingEventData loggingEvent)
        {
            // Don't do callback if there is nothing to callback.
            if (m_callbackList.Count != 0)
            {
                // Handlers run one after another on the caller's thread. A register or unregister
                // during the loop breaks the enumeration, and a throwing handler stops delivery to
                // the handlers after it.
                foreach (ManagedLoggingEventHandler callback in m_callbackList)
                {
                    callback.OnLogEvent(loggingEvent);
                }
            }
        }

        /// <summary>
        /// A static readonly initializer builds the instance once, on first use, in a thread-safe
        /// way.
        /// </summary>
        private static readonly ManagedLogger m_instance = new ManagedLogger();
    }
}
