/*
 * Immutable subject alternative name that pairs a DNS or IP type with its text. Equality requires
 * both the type and the value to match, while the hash uses only the value, so a DNS entry and an
 * IP entry with the same text share a hash but are unequal.
 */
using System;
using System.Diagnostics;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    [DebuggerDisplay("({Type}) {Value}")]
    public class SubjectAltName
    {
        public enum NameType
        {
            DnsName,
            IpAddress
        }

        public NameType Type { get; }

        public string Value { get; }

        public SubjectAltName(NameType type, string value)
        {
            Type = type;
            Value = value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is SubjectAltName alt)
            {
                return alt.Type == Type && alt.Value == Value;
            }
            return false;
        }       
    }
}
