/*
 * Inbound or outbound rule direction; MAX only marks the end of the range.
 */
namespace NetFwTypeLib
{
    internal enum NET_FW_RULE_DIRECTION_
    {
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT = 2,
        NET_FW_RULE_DIR_MAX = 3
    }
}
