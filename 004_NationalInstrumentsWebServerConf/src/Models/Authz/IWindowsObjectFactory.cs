namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// Looks up Windows accounts and groups by name or by SID.
    /// </summary>
    public interface IWindowsObjectFactory
    {
        WindowsObject GetObjectFromName(string name);

        WindowsObject GetObjectFromSid(string sid);
    }
}
