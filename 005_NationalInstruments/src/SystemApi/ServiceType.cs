/*
 * Names service kinds. Members take implicit values from 0 upward, so inserting or reordering one
 * shifts every later value.
 */
using System;

namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Service Type
    /// </summary>
    public enum ServiceType
    {
        mDnsNiTcp,
        mDnsNiRealtime,
        mDnsNiSysapi,
        mDnsNiHttp,
        LocalSystem,
        LocalNetInterface,
        LocalTimeKeeper,
        LocalTimeSource,
        mDnsLxi,
        LocalFpga
    }

    #endregion
}
