namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// Specifies the network id source for an adapter group
    /// </summary>
    internal enum NetworkIDSource
    {
        /// <summary>
        /// The network ID is based on the current connected ID
        /// </summary>
        Connected,
        /// <summary>
        /// The network ID is based on the available ID
        /// </summary>
        Available,
        /// <summary>
        /// The network ID is based on the saved ID
        /// </summary>
        Saved,
        /// <summary>
        /// The network ID is based on other (IP enabled, but not connected or available)
        /// </summary>
        Other,
    }
}
