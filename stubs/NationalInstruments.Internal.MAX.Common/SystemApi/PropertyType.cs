// Stand-in for the configuration-explorer host: the value types of system properties.
namespace NationalInstruments.Internal.SystemApi
{
    public enum PropertyType
    {
        String,
        String32,
        Bool,
        Boolean,
        I32,
        U32,
        U64,
        Unsigned32,
        Unsigned64,
        Timestamp
    }
}
