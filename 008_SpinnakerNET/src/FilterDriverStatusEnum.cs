namespace SpinnakerNET
{
	/// <summary>
	/// Details whether driver filter is not supported, disabled, or enabled.
	/// </summary>
	public enum FilterDriverStatusEnum
	{
		/// <summary>
		/// Implicit values 0 to 2 follow declaration order.
		/// </summary>
		NotSupported,
		Disabled,
		Enabled,
		/// <summary>
		/// Count of statuses (3), not a status itself; keep it last.
		/// </summary>
		NUMFILTERDRIVERSTATUS
	}
}
