/*
 * Flags for INetFwRule.Profiles; DOMAIN | PRIVATE | PUBLIC is 7, while ALL sets every bit.
 */
namespace NetFwTypeLib
{
    internal enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 0x1,
        NET_FW_PROFILE2_PRIVATE = 0x2,
        NET_FW_PROFILE2_PUBLIC = 0x4,
        NET_FW_PROFILE2_ALL = 0x7fffffff
    }
}
