/*
 * Rule actions as the type library numbers them; MAX only marks the end.
 */
namespace NetFwTypeLib
{
    internal enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1,
        NET_FW_ACTION_MAX = 2
    }
}
