// Stand-in for the configuration-explorer host: identifies a system property; tags are equal by id.
namespace NationalInstruments.Internal.SystemApi
{
    public class AttributeTag
    {
        public static readonly AttributeTag DriverUserAlias0 = new AttributeTag(0x0101F000, PropertyType.String);

        public AttributeTag(int id, PropertyType type)
        {
            Id = id;
            Type = type;
        }

        public AttributeTag(int id) : this(id, PropertyType.String)
        {
        }

        public int Id { get; }

        public PropertyType Type { get; }

        public override bool Equals(object obj)
        {
            return obj is AttributeTag other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
