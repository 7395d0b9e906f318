namespace SpinnakerNET
{
	/// <summary>
	/// The pixel format namespace defines which methods are used to interpret pixel formats.
	/// </summary>
	public enum PixelFormatNamespaceID
	{
		/// <summary>
		/// Pixel format is unknown.
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_UNKNOWN,
		/// <summary>
		/// Same as PFNC.
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_GEV,
		/// <summary>
		/// Proprietary format for IIDC cameras.
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_IIDC,
		/// <summary>
		/// PFNC for 16 bit camera adapters (does not currently exist).
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_PFNC_16BIT,
		/// <summary>
		/// PFNC for 32 bit camera adapters.
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_PFNC_32BIT,
		/// <summary>
		/// Custom ID. This value corresponds to the beginning of the range which is reserved for user-defined namespaces.
		/// </summary>
		SPINNAKER_PIXELFORMAT_NAMESPACE_CUSTOM_ID = 1000,
	}
}
