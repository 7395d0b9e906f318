namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Properties of the server itself.
    /// </summary>
    public interface IServerPropertyStore
    {
        bool IsConfigured { get; set; }
    }
}
