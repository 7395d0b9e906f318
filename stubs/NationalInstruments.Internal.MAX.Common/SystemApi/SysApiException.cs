// Stand-in for the configuration-explorer host: the error a property bag raises.
using System;

namespace NationalInstruments.Internal.SystemApi
{
    public class SysApiException : Exception
    {
        public SysApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
