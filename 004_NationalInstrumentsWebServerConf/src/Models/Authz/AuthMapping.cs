using System;
using System.Linq;
using Newtonsoft.Json;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// Class defining the mapping between selected users and a policy name
    /// </summary>
    public class AuthMapping
    {
        /// <summary>
        /// Constructs a new object from explicit mapping specifications
        /// </summary>
        /// <param name="type">The type of mapping</param>
        /// <param name="selector">Provides the criteria for selecting a user as part of the mapping</param>
        /// <param name="policy">Defines the policy name which will be applied</param>
        [JsonConstructor]
        public AuthMapping(string type, AuthMappingSelector selector, string policy)
        {
            Type = type;
            Selector = selector;
            Policy = policy;
        }

        /// <summary>
        /// Constructs a new object from auto-generation specifications
        /// </summary>
        /// <param name="type">The type of mapping</param>
        /// <param name="selector">Provides the criteria for selecting a user as part of the mapping</param>
        /// <param name="policy">Defines the policy name which will be applied</param>
        public AuthMapping(MappingType type, AuthMappingSelector selector, string policy)
        {
            Type = GetStringType(type);
            Selector = selector;
            Policy = policy;
        }

        /// <summary>
        /// Converts the enum to the stored type name. Both Windows group kinds map to
        /// "windows-group", and unknown values become "-".
        /// </summary>
        private static string GetStringType(MappingType mappingType)
        {
            switch (mappingType)
            {
                case MappingType.LdapAttribute:
                    return "ldap-attribute";
                case MappingType.LdapGroup:
                    return "ldap-group";
                case MappingType.LdapUser:
                    return "ldap-user";
                case MappingType.WindowsGroupName:
                case MappingType.WindowsGroup:
                    return "windows-group";
                case MappingType.WindowsUser:
                    return "windows-user";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Gets the name of the policy to apply to matching users
        /// </summary>
        public string Policy { get; }

        /// <summary>
        /// Gets the type of mapping which this represents
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Get a description of which criteria for a user must match for the mapping to be applied
        /// </summary>
        public AuthMappingSelector Selector { get; }
    }

    /// <summary>
    /// Class to define the criteria for fetching users for mapping
    /// </summary>
    public class AuthMappingSelector
    {
        /// <summary>
        /// Constructs a new object from explicit specification
        /// </summary>
        /// <param name="selectorKey">A key value that should be in the user data with the value provided by <see cref="SelectorValue"/></param>
        /// <param name="selectorValue">The value that <see cref="SelectorKey"/> should have in the user data</param>
        [JsonConstructor]
        public AuthMappingSelector(string selectorKey, string selectorValue)
        {
            SelectorKey = selectorKey;
            SelectorValue = selectorValue;
        }

        /// <summary>
        /// Constructs a new object from auto-generation specifications
        /// </summary>
        /// <param name="mappingType">The type of mapping to aid in determining which key/value to use</param>
        /// <param name="value">The remainder of the string to extract the key or value from</param>
        public AuthMappingSelector(MappingType mappingType, string value)
        {
            SelectorKey = GetSelectorKey(mappingType, value);
            SelectorValue = GetSelectorValue(mappingType, value);
        }

        /// <summary>
        /// For an LDAP attribute, the key is the text before the first '='; for example,
        /// "dept=sales" gives "dept". User and group kinds use a fixed key, and any other kind gets
        /// "-".
        /// </summary>
        private static string GetSelectorKey(MappingType mappingType, string value)
        {
            switch (mappingType)
            {
                case MappingType.LdapAttribute:
                    return value.Split(new [] {'='}).First();
                case MappingType.WindowsUser:
                case MappingType.LdapUser:
                    return "user";
                case MappingType.WindowsGroupName:
                case MappingType.WindowsGroup:
                case MappingType.LdapGroup:
                    return "group";
            }
            return "-";
        }

        /// <summary>
        /// For an LDAP attribute, the value is the text after the first '='; for example, "a=b=c"
        /// gives key "a" and value "b=c". A string with no '=' yields the whole string as both key
        /// and value.
        /// </summary>
        private static string GetSelectorValue(MappingType mappingType, string value)
        {
            switch (mappingType)
            {
                case MappingType.LdapAttribute:
                    return value.Split(new [] {'='}, 2).Last();
                default:
                    return value;
            }
        }

        /// <summary>
        /// Gets a key whose value should match <see cref="SelectorValue"/> in order for the mapping to be applied
        /// </summary>
        public string SelectorKey { get; }

        /// <summary>
        /// Gets a value for the user which should match the value of <see cref="SelectorKey"/> for the user if the mapping should be applied
        /// </summary>
        public string SelectorValue { get; }
    }
}
