/*
 * Turns a list of typed account names into mappings on the admins role when setup finishes. Each
 * name is resolved through the factory to a Windows group or user and mapped by its SID. Names
 * that resolve to nothing, or to another kind of object, fall back to a group-name mapping holding
 * the raw text. Existing mappings are cleared first unless ShouldClearMappings is off, and the
 * built-in Administrators group is appended while EnableAdministratorsGroup is set.
 */
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.Properties;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public class AdminUsersPageViewModel : PageViewModel
    {
        private readonly IRoleViewModel _adminsRole;
        private readonly IWindowsObjectFactory _factory;


        private bool _enableGroup;


        public AdminUsersPageViewModel(IRoleViewModel adminsRole, IWindowsObjectFactory factory)
            : base(Resources.AdminUsersPage)
        {
            _adminsRole = adminsRole;
            _factory = factory;

            _enableGroup = true;
            AdminUsers = new GrowableObservableCollection();
            // Defaults to clearing; the authentication provider sets this from the
            // provider-selection page so a file-provider "admin" mapping written earlier is kept.
            ShouldClearMappings = true;
        }


        public GrowableObservableCollection AdminUsers { get; }

        public bool EnableAdministratorsGroup
        {
            get { return _enableGroup; }
            set
            {
                if (_enableGroup != value)
                {
                    _enableGroup = value;
                    OnPropertyChanged(nameof(EnableAdministratorsGroup));
                }
            }
        }

        public bool ShouldClearMappings { get; set; }


        public override Task FinishingAsync()
        {
            if (ShouldClearMappings)
                _adminsRole.ClearMappingsCommand.Execute(null);

            foreach (string name in AdminUsers.Values())
            {
                if (_factory.GetObjectFromName(name) is WindowsObject obj)
                {
                    switch (obj.ObjectType)
                    {
                        case WindowsObjectType.Group:
                            _adminsRole.AddMapping(new Mapping(MappingType.WindowsGroup, obj.Sid));
                            continue;
                        case WindowsObjectType.User:
                            _adminsRole.AddMapping(new Mapping(MappingType.WindowsUser, obj.Sid));
                            continue;
                    }
                }

                // Reached for unresolved names and for object types other than Group or User,
                // because both handled cases continue straight to the next name.
                _adminsRole.AddMapping(new Mapping(MappingType.WindowsGroupName, name));
            }

            if (_enableGroup)
            {
                // A null domain SID is accepted for this well-known built-in group.
                var sid = new System.Security.Principal.SecurityIdentifier(
                    System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, 
                    null);
                _adminsRole.AddMapping(new Mapping(MappingType.WindowsGroup, sid.Value));
            }

            return Task.CompletedTask;
        }
    }
}
