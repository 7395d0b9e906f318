using System;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Authz.Mappings;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Notifications;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Picks the mapping view model for a MappingType. Creators are for new mappings and editors
    /// are for existing ones.
    /// </summary>
    public class RoleMappingViewModelFactory : IRoleMappingViewModelFactory
    {
        private readonly IAuthenticationSettingsViewModel _authn;
        private readonly IApplicationNotifier _notifier;
        private readonly IWindowsObjectFactory _winFactory;

        /// <summary>
        /// Constructs a new RoleMappingViewModelFactory.
        /// </summary>
        /// <param name="authn">Authentication provider describing the array of available providers and their state.</param>
        /// <param name="winFactory">Factory for creating wrappers to Windows security objects.</param>
        /// <param name="notifier">Interface to pass on to mapping objects.</param>
        public RoleMappingViewModelFactory(IAuthenticationSettingsViewModel authn, IWindowsObjectFactory winFactory, IApplicationNotifier notifier)
        {
            _authn = authn;
            _winFactory = winFactory;
            _notifier = notifier;
        }

        public IRoleMappingViewModel CreateMappingCreator(MappingType type, IRoleViewModel role)
        {
            // There is a matching method for CreateMappingEditor; if you add a method here, add a method there too when needed.
            switch (type)
            {
                case MappingType.WindowsGroup:
                case MappingType.WindowsGroupName:
                case MappingType.WindowsUser:
                    // Only the Windows types receive the role and the Windows object factory.
                    return new WindowsObjectMappingViewModel(type, role, _authn, _winFactory);
                case MappingType.LdapGroup:
                case MappingType.LdapUser:
                    return new LdapStringMappingViewModel(type, _authn);
                case MappingType.LdapAttribute:
                    return new LdapAttributeMappingViewModel(_authn);

                // MappingType.User is accepted only by CreateMappingEditor, so asking for a User
                // creator lands here and throws.
                default:
                    throw new ArgumentException($"Unknown mapping type {type}", nameof(type));
            }
        }

        public IRoleMappingViewModel CreateMappingEditor(Mapping mapping, IRoleViewModel role)
        {
            // There is a matching method for CreateMappingCreator; if you add a method here, add a method there too when needed.
            switch (mapping.MappingType)
            {
                case MappingType.WindowsGroup:
                case MappingType.WindowsGroupName:
                case MappingType.WindowsUser:
                    return new WindowsObjectMappingViewModel(mapping, role, _authn, _winFactory, _notifier);

                // User mappings are edited here but never created through CreateMappingCreator.
                case MappingType.User:
                    return new UserMappingViewModel(mapping, role, _authn, _notifier);

                case MappingType.LdapGroup:
                case MappingType.LdapUser:
                    return new LdapStringMappingViewModel(mapping, _authn, _notifier);
                case MappingType.LdapAttribute:
                    return new LdapAttributeMappingViewModel(mapping, _authn, _notifier);

                default:
                    throw new ArgumentException($"Unknown mapping type {mapping.MappingType}", nameof(mapping));
            }
        }
    }
}
