/*
 * Values for INetFwRule.Protocol, which is typed int and so needs a cast.
 */
namespace NetFwTypeLib
{
    internal enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }
}
