/*
 * Holds the name, domain, kind and SID of a Windows object; HtRoleStore reads only Name, after
 * looking an object up by SID.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public class WindowsObject
    {
        public WindowsObject(WindowsObjectType type, string name, string domain, string sid)
        {
            Domain = domain;
            Name = name;
            ObjectType = type;
            Sid = sid;
        }

        public string Domain { get; }
        public string Name { get; }
        public WindowsObjectType ObjectType { get; }
        public string Sid { get; }
    }
}
