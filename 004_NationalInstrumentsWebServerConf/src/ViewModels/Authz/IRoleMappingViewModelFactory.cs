using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// Creates the mapping view models of a role.
    /// </summary>
    public interface IRoleMappingViewModelFactory
    {
        IRoleMappingViewModel CreateMappingCreator(MappingType type, IRoleViewModel role);

        IRoleMappingViewModel CreateMappingEditor(Mapping mapping, IRoleViewModel role);
    }
}
