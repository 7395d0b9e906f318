/*
 * Pairs a mapping type with its argument text; both are settable, and nothing here checks the
 * argument's format.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public class Mapping
    {
        public Mapping(MappingType mappingType, string mappingArg)
        {
            MappingType = mappingType;
            MappingArg = mappingArg;
        }

        public MappingType MappingType { get; set; }

        public string MappingArg { get; set; }
    }
}
