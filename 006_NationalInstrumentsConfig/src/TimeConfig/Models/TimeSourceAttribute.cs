/*
 * Declares three time-source attribute tags, built from ids alone, without the PropertyType that
 * SystemAttribute tags carry.
 */
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.TimeConfig.Models
{
    internal static class TimeSourceAttribute
    {
        public static readonly AttributeTag Name = new AttributeTag(220270592);
        public static readonly AttributeTag Enable = new AttributeTag(220274688);
        public static readonly AttributeTag Priority = new AttributeTag(220278784);
    }
}
