// Stand-in for the configuration-explorer host: the host's result bag of a ViewApply; a view may
// defer its result and add it later under the cookie it was given.
using System;

namespace NationalInstruments.Internal.MAX.Interop
{
    public class ViewMessageResultBag : ImxViewMessageResultBag
    {
        private uint _nextCookie;

        public uint DeferResultReporting()
        {
            return ++_nextCookie;
        }

        public void AddResult(uint cookie, IntPtr item, int hr, string detail)
        {
            // Nothing here reads the results back.
        }
    }
}
