/*
 * Names the native library's integer result codes: zero is success, and each failure listed here
 * is a negative value from -1001 to -1007.
 */
namespace SpinnakerNET
{
    /// <summary>
    /// Error codes of the native library.
    /// </summary>
    public enum Error
    {
        SPINNAKER_ERR_SUCCESS = 0,
        SPINNAKER_ERR_ERROR = -1001,
        SPINNAKER_ERR_INVALID_HANDLE = -1002,
        SPINNAKER_ERR_INVALID_PARAMETER = -1003,
        SPINNAKER_ERR_OUT_OF_RANGE = -1004,
        SPINNAKER_ERR_ACCESS_DENIED = -1005,
        SPINNAKER_ERR_WRONG_TYPE = -1006,
        SPINNAKER_ERR_NOT_AVAILABLE = -1007
    }
}
