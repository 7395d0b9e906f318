using System;

namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// A class containing attribute names, their values, and associated packet sizes.
    /// </summary>
    public class Property
    {
        /// <summary> List of all properties.</summary>
        private string[] valueList;
        /// <summary>List of all associated attributes.</summary>
        private string[] attrList;

        /// <summary>
        /// Constructor. Parses properties into list.
        /// </summary>
        /// <param name="values">List of all values of the property</param>
        /// <param name="attributes">List of attributes of the property.</param>
        public Property(String values, String attributes)
        {
            // Fields are separated by tab (character 9); neighbouring tabs give empty entries, and
            // text with no tab gives one entry.
            char[] delimiters = { Convert.ToChar(9) };
            // A null argument throws NullReferenceException here, so both fields are always set
            // after construction.
            valueList = values.Split(delimiters);
            attrList = attributes.Split(delimiters);
        }

        /// <summary>
        /// Property string values.
        /// </summary>
        public String[] Values
        {
            get
            {
                if (valueList == null)
                {
                    return null;
                }
                // Returns a copy so callers cannot change the stored list.
                return (String[])valueList.Clone();
            }
        }

        /// <summary>
        /// Property attribute values.
        /// </summary>
        public String[] Attributes
        {
            get
            {
                if (attrList == null)
                {
                    return null;
                }
                return (String[])attrList.Clone();
            }
        }
    }
}
