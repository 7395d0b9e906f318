namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Who may use an application: only administrators, everyone, or a mix per privilege.
    /// </summary>
    public enum AuthzState
    {
        Mixed,
        AdminsOnly,
        Everyone
    }
}
