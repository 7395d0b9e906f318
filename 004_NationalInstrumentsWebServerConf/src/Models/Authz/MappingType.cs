namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// Kinds of role mapping. The member order is the order in which a role's mappings are written.
    /// </summary>
    public enum MappingType
    {
        WindowsGroup,
        WindowsGroupName,
        WindowsUser,
        LdapGroup,
        LdapUser,
        LdapAttribute,
        User
    }
}
