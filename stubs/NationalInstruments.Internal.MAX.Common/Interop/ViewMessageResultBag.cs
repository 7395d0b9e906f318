// Stand-in for the configuration-explorer host: the host's result bag of a ViewApply; a view may
// defer its result and add it later under the cookie it was given.
using System;
using System.Collections.Generic;

namespace NationalInstruments.Internal.MAX.Interop
{
    public class ViewMessageResultBag : ImxViewMessageResultBag
    {
        private uint _nextCookie;

        public List<uint> Deferred { get; } = new List<uint>();

        public List<KeyValuePair<uint, int>> Results { get; } = new List<KeyValuePair<uint, int>>();

        public uint DeferResultReporting()
        {
            Deferred.Add(++_nextCookie);
            return _nextCookie;
        }

        public void AddResult(uint cookie, IntPtr item, int hr, string detail)
        {
            Results.Add(new KeyValuePair<uint, int>(cookie, hr));
        }
    }
}
