/*
 * Kinds of Windows account object, with NotSet as the default value.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public enum WindowsObjectType
    {
        NotSet,
        User,
        Group,
        Other
    }
}
