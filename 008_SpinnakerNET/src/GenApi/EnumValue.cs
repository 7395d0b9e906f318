namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Struct for accessing both the string and integer value of an enumeration entry (enum node).
    /// 
    /// \note Getter methods will return the string value by default and throw an exception if it is not available.
    /// </summary>
    public struct EnumValue
    {
        string stringValue;
        long intValue;
        /// <summary>
        /// 0 is a valid enum integer, so this separate flag, not the value, records whether Int was
        /// supplied.
        /// </summary>
        bool intValueSet;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stringValue">Symbolic value of enum.</param>
        /// <param name="intValue">Integer value of enum.</param>
        public EnumValue(string stringValue, long intValue)
        {
            this.stringValue = stringValue;
            this.intValue = intValue;
            this.intValueSet = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Integer value of enum.</param>
        public EnumValue(long value)
        {
            this.stringValue = null;
            this.intValue = value;
            this.intValueSet = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">String value of enum.</param>
        public EnumValue(string value)
        {
            this.stringValue = value;
            this.intValue = 0;
            this.intValueSet = false;
        }

        /// <summary>
        /// Symbolic value of an enum. Will throw an error if not set.
        /// </summary>
        public string String
        {
            get
            {
                // A null string counts as "not set", so passing null to the string constructor
                // gives a value whose String getter throws.
                if (stringValue == null)
                {
                    throw new System.InvalidOperationException("System::String value not set.");
                }
                return stringValue;
            }
            set
            {
                stringValue = value;
            }
        }

        /// <summary>
        /// Integer value of an enum. Will throw an error if not set.
        /// </summary>
        public long Int
        {
            get
            {
                if (!intValueSet)
                {
                    throw new System.InvalidOperationException("Integer value not set.");
                }
                return intValue;
            }
            // Setting Int marks it as present even on a value built from a string, so afterwards
            // both parts can be read.
            set
            {
                intValue = value;
                intValueSet = true;
            }
        }

        /// <summary>
        /// Converts this object to a string.
        /// </summary>
        /// <param name="value">EnumValue struct value.</param>
        /// <returns>A string representation of this object.</returns>
        public static implicit operator string(EnumValue value)
        {
            // Throws InvalidOperationException when only the integer was given, for example a
            // value made from a long.
            return value.String;
        }

        /// <summary>
        /// Converts this object to an int.
        /// </summary>
        /// <param name="value">EnumValue struct value.</param>
        /// <returns>An Int64 (long) representation of this object.</returns>
        public static implicit operator long(EnumValue value)
        {
            // Throws when only the string was given, so the string-to-long path always fails
            // unless Int was set later.
            return value.Int;
        }

        /// <summary>
        /// Converts an int value to a EnumValue struct.
        /// </summary>
        /// <param name="value">Int64 (long) value.</param>
        /// <returns>An EnumValue struct object.</returns>
        public static implicit operator EnumValue(long value)
        {
            return new EnumValue(value);
        }

        /// <summary>
        /// Converts an string value to a EnumValue struct.
        /// </summary>
        /// <param name="value">string value.</param>
        /// <returns>An EnumValue struct object.</returns>
        public static implicit operator EnumValue(string value)
        {
            return new EnumValue(value);
        }
    }
}
