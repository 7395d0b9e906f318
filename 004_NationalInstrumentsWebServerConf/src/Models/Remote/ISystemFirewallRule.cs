namespace NationalInstruments.Web.ServerConfiguration.Models.Remote
{
    /// <summary>
    /// The system firewall's rule for the server.
    /// </summary>
    public interface ISystemFirewallRule : IStore
    {
        bool IsEnabled { get; set; }

        bool IsPublicAllowed { get; set; }
    }
}
