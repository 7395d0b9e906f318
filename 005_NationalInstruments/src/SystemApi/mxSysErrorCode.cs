namespace NationalInstruments.SystemApi
{
    /// <summary>
    /// Error codes.
    /// </summary>
    public enum mxSysErrorCode
    {
        /// <summary>
        /// S_OK
        /// </summary>
        S_OK                               = 0x00000000,

        /// <summary>
        /// S_FALSE
        /// </summary>
        S_FALSE                            = 0x00000001,

        /// <summary>
        /// E_SYSAPI_NOTIMPL
        /// </summary>
        E_SYSAPI_NOTIMPL                   = unchecked((int)0x80004001),

        /// <summary>
        /// E_SYSAPI_POINTER
        /// </summary>
        E_SYSAPI_POINTER                   = unchecked((int)0x80004003),

        /// <summary>
        /// E_SYSAPI_FAIL
        /// </summary>
        E_SYSAPI_FAIL                      = unchecked((int)0x80004005),

        /// <summary>
        /// E_SYSAPI_UNEXPECTED
        /// </summary>
        E_SYSAPI_UNEXPECTED                = unchecked((int)0x8000ffff),

        /// <summary>
        /// E_SYSAPI_OUTOFMEMORY
        /// </summary>
        E_SYSAPI_OUTOFMEMORY               = unchecked((int)0x8007000e),

        /// <summary>
        /// E_SYSAPI_INVALIDARG
        /// </summary>
        E_SYSAPI_INVALIDARG                = unchecked((int)0x80070057),

        /// <summary>
        /// E_SYSAPI_TIMEOUT
        /// </summary>
        E_SYSAPI_TIMEOUT                   = unchecked((int)0x80040420),

        /// <summary>
        /// E_SYSAPI_PROP_MISMATCH
        /// </summary>
        E_SYSAPI_PROP_MISMATCH             = unchecked((int)0x80040370),

        /// <summary>
        /// E_SYSAPI_PROP_NOT_EXIST
        /// </summary>
        E_SYSAPI_PROP_NOT_EXIST            = unchecked((int)0x80040371),

        /// <summary>
        /// E_SYSAPI_URI_ILLEGAL_SYNTAX
        /// </summary>
        E_SYSAPI_URI_ILLEGAL_SYNTAX        = unchecked((int)0x80040372),

        /// <summary>
        /// E_SYSAPI_URI_TARGET_NOT_EXIST
        /// </summary>
        E_SYSAPI_URI_TARGET_NOT_EXIST      = unchecked((int)0x80040373),

        /// <summary>
        /// E_SYSAPI_URI_EXPERT_NOT_EXIST
        /// </summary>
        E_SYSAPI_URI_EXPERT_NOT_EXIST      = unchecked((int)0x80040374),

        /// <summary>
        /// E_SYSAPI_ITEM_NOT_EXIST
        /// </summary>
        E_SYSAPI_ITEM_NOT_EXIST            = unchecked((int)0x80040375),

        /// <summary>
        /// E_SYSAPI_INV_MODE
        /// </summary>
        E_SYSAPI_INV_MODE                  = unchecked((int)0x80040376),

        /// <summary>
        /// E_SYSAPI_REFRESH_PENDING
        /// </summary>
        E_SYSAPI_REFRESH_PENDING           = unchecked((int)0x80040377),

        /// <summary>
        /// E_SYSAPI_NOT_INSTALLED
        /// </summary>
        E_SYSAPI_NOT_INSTALLED             = unchecked((int)0x80040378),

        /// <summary>
        /// E_SYSAPI_CALLBACK_INSTALLED
        /// </summary>
        E_SYSAPI_CALLBACK_INSTALLED        = unchecked((int)0x80040379),

        /// <summary>
        /// E_SYSAPI_NAME_SYNTAX
        /// </summary>
        E_SYSAPI_NAME_SYNTAX               = unchecked((int)0x8004037A),

        /// <summary>
        /// E_SYSAPI_NAME_COLLISION
        /// </summary>
        E_SYSAPI_NAME_COLLISION            = unchecked((int)0x8004037B),

        /// <summary>
        /// E_SYSAPI_NO_TAG_VALIDATED
        /// </summary>
        E_SYSAPI_NO_TAG_VALIDATED          = unchecked((int)0x8004037C),

        /// <summary>
        /// E_SYSAPI_URI_UNAUTHORIZED
        /// </summary>
        E_SYSAPI_URI_UNAUTHORIZED          = unchecked((int)0x8004037D),

        /// <summary>
        /// E_SYSAPI_NAME_HAS_DEPENDENCIES
        /// </summary>
        E_SYSAPI_NAME_HAS_DEPENDENCIES     = unchecked((int)0x8004037E),

        /// <summary>
        /// E_SYSAPI_VALIDATION_VALUE
        /// </summary>
        E_SYSAPI_VALIDATION_VALUE          = unchecked((int)0x8004037F),

        /// <summary>
        /// E_SYSAPI_VALIDATION_INCONSISTENT
        /// </summary>
        E_SYSAPI_VALIDATION_INCONSISTENT   = unchecked((int)0x80040380),

        /// <summary>
        /// E_SYSAPI_CANCELLED
        /// </summary>
        E_SYSAPI_CANCELLED                 = unchecked((int)0x80040381),

        /// <summary>
        /// E_SYSAPI_RESPONSE_SYNTAX
        /// </summary>
        E_SYSAPI_RESPONSE_SYNTAX           = unchecked((int)0x80040382),

        /// <summary>
        /// E_SYSAPI_ITEM_NOT_PRESENT
        /// </summary>
        E_SYSAPI_ITEM_NOT_PRESENT          = unchecked((int)0x80040383),

        /// <summary>
        /// E_SYSAPI_ITEM_SIMULATED
        /// </summary>
        E_SYSAPI_ITEM_SIMULATED            = unchecked((int)0x80040384),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_WRONG_STATE
        /// </summary>
        E_SYSAPI_FIRMWARE_WRONG_STATE      = unchecked((int)0x80040385),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_WRONG_ITEM
        /// </summary>
        E_SYSAPI_FIRMWARE_WRONG_ITEM       = unchecked((int)0x80040386),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_BAD_IMAGE
        /// </summary>
        E_SYSAPI_FIRMWARE_BAD_IMAGE        = unchecked((int)0x80040387),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_BAD_VERSION
        /// </summary>
        E_SYSAPI_FIRMWARE_BAD_VERSION      = unchecked((int)0x80040388),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_OLDER_VERSION
        /// </summary>
        E_SYSAPI_FIRMWARE_OLDER_VERSION    = unchecked((int)0x80040389),

        /// <summary>
        /// E_SYSAPI_INV_LOGIN_CREDENTIALS
        /// </summary>
        E_SYSAPI_INV_LOGIN_CREDENTIALS     = unchecked((int)0x8004038A),

        /// <summary>
        /// E_SYSAPI_ENCRYPTION_FAILED
        /// </summary>
        E_SYSAPI_ENCRYPTION_FAILED         = unchecked((int)0x8004038C),

        /// <summary>
        /// E_SYSAPI_SOME_TAGS_NOT_VALIDATED
        /// </summary>
        E_SYSAPI_SOME_TAGS_NOT_VALIDATED   = unchecked((int)0x8004038D),

        /// <summary>
        /// E_SYSAPI_INV_CAL_CREDENTIALS
        /// </summary>
        E_SYSAPI_INV_CAL_CREDENTIALS       = unchecked((int)0x8004038E),

        /// <summary>
        /// E_SYSAPI_ITEM_PRESENT_NO_DELETE
        /// </summary>
        E_SYSAPI_ITEM_PRESENT_NO_DELETE    = unchecked((int)0x8004038f),

        /// <summary>
        /// E_SYSAPI_URI_TRANSMIT_ERROR
        /// </summary>
        E_SYSAPI_URI_TRANSMIT_ERROR        = unchecked((int)0x80040390),

        /// <summary>
        /// E_SYSAPI_DECRYPTION_FAILED
        /// </summary>
        E_SYSAPI_DECRYPTION_FAILED         = unchecked((int)0x80040391),

        /// <summary>
        /// E_SYSAPI_FIRMWARE_EXPERT_VERSION
        /// </summary>
        E_SYSAPI_FIRMWARE_EXPERT_VERSION   = unchecked((int)0x80040392),

        /// <summary>
        /// E_NISYSCFG_ENCRYPT_PHRASE_MISMATCH
        /// </summary>
        E_NISYSCFG_ENCRYPT_PHRASE_MISMATCH = unchecked((int)0x8004046f),

        /// <summary>
        /// E_NISYSCFG_INVALID_IP
        /// </summary>
        E_NISYSCFG_INVALID_IP              = unchecked((int)0x80040470),

        /// <summary>
        /// E_NISYSCFG_INVALID_GATEWAY
        /// </summary>
        E_NISYSCFG_INVALID_GATEWAY         = unchecked((int)0x80040471),

        /// <summary>
        /// E_NISYSCFG_INVALID_DNS
        /// </summary>
        E_NISYSCFG_INVALID_DNS             = unchecked((int)0x80040472),

        /// <summary>
        /// E_NISYSCFG_INVALID_SUBNET
        /// </summary>
        E_NISYSCFG_INVALID_SUBNET          = unchecked((int)0x80040473),

        /// <summary>
        /// E_NISYSCFG_CMD_NOT_SUPPORTED
        /// </summary>
        E_NISYSCFG_CMD_NOT_SUPPORTED       = unchecked((int)0x80040474),

        /// <summary>
        /// E_NISYSCFG_CONFIG_FAILED
        /// </summary>
        E_NISYSCFG_CONFIG_FAILED           = unchecked((int)0x80040475),

        /// <summary>
        /// E_NISYSCFG_LOCKED
        /// </summary>
        E_NISYSCFG_LOCKED                  = unchecked((int)0x80040476),

        /// <summary>
        /// E_NISYSCFG_BAD_PASSWORD
        /// </summary>
        E_NISYSCFG_BAD_PASSWORD            = unchecked((int)0x80040477),

        /// <summary>
        /// E_NISYSCFG_NOT_CONFIGURABLE
        /// </summary>
        E_NISYSCFG_NOT_CONFIGURABLE        = unchecked((int)0x80040478),

        /// <summary>
        /// E_NISYSCFG_UNLOCK_FAILED
        /// </summary>
        E_NISYSCFG_UNLOCK_FAILED           = unchecked((int)0x80040479),

        /// <summary>
        /// E_NISYSCFG_LOCK_FAILED
        /// </summary>
        E_NISYSCFG_LOCK_FAILED             = unchecked((int)0x8004047a),

        /// <summary>
        /// E_NISYSCFG_INSTALL
        /// </summary>
        E_NISYSCFG_INSTALL                 = unchecked((int)0x8004047b),

        /// <summary>
        /// E_NISYSCFG_INSTALL_CORRUPT
        /// </summary>
        E_NISYSCFG_INSTALL_CORRUPT         = unchecked((int)0x8004047c),

        /// <summary>
        /// E_NISYSCFG_EMPTY_FILE
        /// </summary>
        E_NISYSCFG_EMPTY_FILE              = unchecked((int)0x8004047d),

        /// <summary>
        /// E_NISYSCFG_UNCONFIGURED_IP
        /// </summary>
        E_NISYSCFG_UNCONFIGURED_IP         = unchecked((int)0x8004047e),

        /// <summary>
        /// E_NISYSCFG_INSTALL_GENERIC
        /// </summary>
        E_NISYSCFG_INSTALL_GENERIC         = unchecked((int)0x80040480),

        /// <summary>
        /// E_NISYSCFG_DOWNLOAD_STARTED
        /// </summary>
        E_NISYSCFG_DOWNLOAD_STARTED        = unchecked((int)0x80040482),

        /// <summary>
        /// E_NISYSCFG_ABORT
        /// </summary>
        E_NISYSCFG_ABORT                   = unchecked((int)0x80040483),

        /// <summary>
        /// E_NISYSCFG_DISK_FULL
        /// </summary>
        E_NISYSCFG_DISK_FULL               = unchecked((int)0x8004048e),

        /// <summary>
        /// E_NISYSCFG_HDFORMAT_FAILED
        /// </summary>
        E_NISYSCFG_HDFORMAT_FAILED         = unchecked((int)0x8004048f),

        /// <summary>
        /// E_NISYSCFG_HDFORMAT_SAFE_MODE
        /// </summary>
        E_NISYSCFG_HDFORMAT_SAFE_MODE      = unchecked((int)0x80040490),

        /// <summary>
        /// E_NISYSCFG_HDFORMAT_NO_REBOOT
        /// </summary>
        E_NISYSCFG_HDFORMAT_NO_REBOOT      = unchecked((int)0x80040491),

        /// <summary>
        /// E_NISYSCFG_GET_REMOTE_FILES
        /// </summary>
        E_NISYSCFG_GET_REMOTE_FILES        = unchecked((int)0x80040495),

        /// <summary>
        /// E_NISYSCFG_PUT_REMOTE_FILES
        /// </summary>
        E_NISYSCFG_PUT_REMOTE_FILES        = unchecked((int)0x80040496),

        /// <summary>
        /// E_NISYSCFG_INVALID_IMAGE
        /// </summary>
        E_NISYSCFG_INVALID_IMAGE           = unchecked((int)0x80040497),

        /// <summary>
        /// E_NISYSCFG_IMAGE_DEVICE_CODE
        /// </summary>
        E_NISYSCFG_IMAGE_DEVICE_CODE       = unchecked((int)0x80040498),

        /// <summary>
        /// E_NISYSCFG_SYSTEM_MISMATCH
        /// </summary>
        E_NISYSCFG_SYSTEM_MISMATCH         = unchecked((int)0x80040499),

        /// <summary>
        /// E_NISYSCFG_HDFORMAT_WRONG_FS
        /// </summary>
        E_NISYSCFG_HDFORMAT_WRONG_FS       = unchecked((int)0x8004049a),

        /// <summary>
        /// E_NISYSCFG_NO_CUSTOM_INSTALL
        /// </summary>
        E_NISYSCFG_NO_CUSTOM_INSTALL       = unchecked((int)0x8004049b),

        /// <summary>
        /// E_NISYSCFG_FTP_FAILED
        /// </summary>
        E_NISYSCFG_FTP_FAILED              = unchecked((int)0x8004049c),

        /// <summary>
        /// E_NISYSCFG_TIMEOUT
        /// </summary>
        E_NISYSCFG_TIMEOUT                 = unchecked((int)0x8004049d),

        /// <summary>
        /// E_NISYSCFG_FILENOTFOUND
        /// </summary>
        E_NISYSCFG_FILENOTFOUND            = unchecked((int)0x8004049e),

        /// <summary>
        /// E_NISYSCFG_DIRNOTFOUND
        /// </summary>
        E_NISYSCFG_DIRNOTFOUND             = unchecked((int)0x8004049f),

        /// <summary>
        /// E_NISYSCFG_PATHNOTFOUND
        /// </summary>
        E_NISYSCFG_PATHNOTFOUND            = unchecked((int)0x800404a0),

        /// <summary>
        /// E_NISYSCFG_NO_SOFTWARE_AVAILABLE
        /// </summary>
        E_NISYSCFG_NO_SOFTWARE_AVAILABLE   = unchecked((int)0x800404a1),

        /// <summary>
        /// E_NISYSCFG_OVERWRITE_ERROR
        /// </summary>
        E_NISYSCFG_OVERWRITE_ERROR         = unchecked((int)0x800404a2),

        /// <summary>
        /// E_NISYSCFG_HDFORMAT_KEEP_CONFIG
        /// </summary>
        E_NISYSCFG_HDFORMAT_KEEP_CONFIG    = unchecked((int)0x800404a3),

        /// <summary>
        /// E_NISYSCFG_FILE_OR_PATH_TOO_LONG
        /// </summary>
        E_NISYSCFG_FILE_OR_PATH_TOO_LONG   = unchecked((int)0x800404a4),

        /// <summary>
        /// E_NISYSCFG_IOPERMISSIONDENIED
        /// </summary>
        E_NISYSCFG_IOPERMISSIONDENIED      = unchecked((int)0x800404a6),

        /// <summary>
        /// E_NISYSCFG_PATHALREADYEXISTS
        /// </summary>
        E_NISYSCFG_PATHALREADYEXISTS       = unchecked((int)0x800404a7),

        /// <summary>
        /// E_NISYSCFG_EXECUTIONFAILURE
        /// </summary>
        E_NISYSCFG_EXECUTIONFAILURE        = unchecked((int)0x800404a8),

        /// <summary>
        /// E_NISYSCFG_DOWNLOADERROR
        /// </summary>
        E_NISYSCFG_DOWNLOADERROR           = unchecked((int)0x800404a9),

        /// <summary>
        /// E_NISYSCFG_NETSEND
        /// </summary>
        E_NISYSCFG_NETSEND                 = unchecked((int)0x800404ab),

        /// <summary>
        /// E_NISYSCFG_CONTACTHOST
        /// </summary>
        E_NISYSCFG_CONTACTHOST             = unchecked((int)0x800404ac),

        /// <summary>
        /// E_NISYSCFG_NETSVC_DOWN
        /// </summary>
        E_NISYSCFG_NETSVC_DOWN             = unchecked((int)0x800404ad),

        /// <summary>
        /// E_NISYSCFG_NO_CONFIRM
        /// </summary>
        E_NISYSCFG_NO_CONFIRM              = unchecked((int)0x800404ae),

        /// <summary>
        /// E_NISYSCFG_HOST_RESOLVE
        /// </summary>
        E_NISYSCFG_HOST_RESOLVE            = unchecked((int)0x800404AF),

        /// <summary>
        /// E_NISYSCFG_REBOOT_TIMEOUT
        /// </summary>
        E_NISYSCFG_REBOOT_TIMEOUT          = unchecked((int)0x800404b0),

        /// <summary>
        /// E_NISYSCFG_NO_CONFIRM_FP1600
        /// </summary>
        E_NISYSCFG_NO_CONFIRM_FP1600       = unchecked((int)0x800404b1),

        /// <summary>
        /// E_NISYSCFG_DUPLICATESTARTUP
        /// </summary>
        E_NISYSCFG_DUPLICATESTARTUP        = unchecked((int)0x800404b4),

        /// <summary>
        /// E_NISYSCFG_REMOTEINVALIDARGUMENT
        /// </summary>
        E_NISYSCFG_REMOTEINVALIDARGUMENT   = unchecked((int)0x800404b5),

        /// <summary>
        /// E_NISYSCFG_NOTUNINSTALLABLE
        /// </summary>
        E_NISYSCFG_NOTUNINSTALLABLE        = unchecked((int)0x800404b6),

        /// <summary>
        /// E_NISYSCFG_DUPLICATESNOTALLOWED
        /// </summary>
        E_NISYSCFG_DUPLICATESNOTALLOWED    = unchecked((int)0x800404b7),

        /// <summary>
        /// E_NISYSCFG_NOTINSTALLABLE
        /// </summary>
        E_NISYSCFG_NOTINSTALLABLE          = unchecked((int)0x800404b8),

        /// <summary>
        /// E_NISYSCFG_WRONGDEVICE
        /// </summary>
        E_NISYSCFG_WRONGDEVICE             = unchecked((int)0x800404b9),

        /// <summary>
        /// E_NISYSCFG_WRONGOS
        /// </summary>
        E_NISYSCFG_WRONGOS                 = unchecked((int)0x800404ba),

        /// <summary>
        /// E_NISYSCFG_OSVERSIONTOOOLD
        /// </summary>
        E_NISYSCFG_OSVERSIONTOOOLD         = unchecked((int)0x800404bb),

        /// <summary>
        /// E_NISYSCFG_IOERROR
        /// </summary>
        E_NISYSCFG_IOERROR                 = unchecked((int)0x800404bc),

        /// <summary>
        /// E_NISYSCFG_CORRUPTCONFIG
        /// </summary>
        E_NISYSCFG_CORRUPTCONFIG           = unchecked((int)0x800404bd),

        /// <summary>
        /// E_NISYSCFG_BUFFEROVERFLOW
        /// </summary>
        E_NISYSCFG_BUFFEROVERFLOW          = unchecked((int)0x800404be),

        /// <summary>
        /// E_NISYSCFG_UNSUPPORTEDCDFVERSION
        /// </summary>
        E_NISYSCFG_UNSUPPORTEDCDFVERSION   = unchecked((int)0x800404bf),

        /// <summary>
        /// E_NISYSCFG_INVALIDSTACK
        /// </summary>
        E_NISYSCFG_INVALIDSTACK            = unchecked((int)0x800404c0),

        /// <summary>
        /// E_NISYSCFG_INCOMPLETESTACK
        /// </summary>
        E_NISYSCFG_INCOMPLETESTACK         = unchecked((int)0x800404c1),

        /// <summary>
        /// E_NISYSCFG_STACKITEMMISSING
        /// </summary>
        E_NISYSCFG_STACKITEMMISSING        = unchecked((int)0x800404c2),

        /// <summary>
        /// E_NISYSCFG_TOPLEVELHIDDENCOMPONENTERROR
        /// </summary>
        E_NISYSCFG_TOPLEVELHIDDENCOMPONENTERROR = unchecked((int)0x800404c3),

        /// <summary>
        /// E_NISYSCFG_INVALIDADDON
        /// </summary>
        E_NISYSCFG_INVALIDADDON = unchecked((int)0x800404c4),

        /// <summary>
        /// E_NISYSCFG_NORTIMAGESFOLDER
        /// </summary>
        E_NISYSCFG_NORTIMAGESFOLDER        = unchecked((int)0x800404c5),

        /// <summary>
        /// E_NISYSCFG_NORTIMAGESREGISTRY
        /// </summary>
        E_NISYSCFG_NORTIMAGESREGISTRY      = unchecked((int)0x800404c6),

        /// <summary>
        /// E_NISYSCFG_UNSUPPORTEDOS
        /// </summary>
        E_NISYSCFG_UNSUPPORTEDOS           = unchecked((int)0x800404c8),

        /// <summary>
        /// E_NISYSCFG_EXACTVERSIONREQUIRED
        /// </summary>
        E_NISYSCFG_EXACTVERSIONREQUIRED    = unchecked((int)0x800404c9),

        /// <summary>
        /// E_NISYSCFG_INVALIDSTARTUP
        /// </summary>
        E_NISYSCFG_INVALIDSTARTUP          = unchecked((int)0x800404cb)
    }
}
