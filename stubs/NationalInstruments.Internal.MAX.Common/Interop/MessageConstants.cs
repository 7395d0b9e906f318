// Stand-in for the configuration-explorer host: names of host messages.
namespace NationalInstruments.Internal.MAX.Interop
{
    public static class MessageConstants
    {
        public const string RefreshConnectedState = "NI:MAX:RefreshConnectedState";
    }
}
