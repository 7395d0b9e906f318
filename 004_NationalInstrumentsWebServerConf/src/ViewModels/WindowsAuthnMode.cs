namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Which Windows accounts the Windows provider accepts.
    /// </summary>
    public enum WindowsAuthnMode
    {
        All,
        SingleDomain,
        LocalOnly,
        DomainAndLocal = All
    }
}
