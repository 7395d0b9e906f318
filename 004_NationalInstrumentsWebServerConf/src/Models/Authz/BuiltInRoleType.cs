/*
 * Built-in role kinds, with None first as the default value.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public enum BuiltInRoleType
    {
        None,
        Admins,
        Users,
        Everyone
    }
}
