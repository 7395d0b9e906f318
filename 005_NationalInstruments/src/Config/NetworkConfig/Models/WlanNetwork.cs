namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// A wireless network that an adapter is connected to, sees or has saved.
    /// </summary>
    public class WlanNetwork
    {
        public string SSID { get; set; }

        internal NetworkIDSource Source { get; set; }

        public override string ToString()
        {
            return SSID;
        }
    }
}
