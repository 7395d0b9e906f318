/*
 * Holds a three-part version number in short fields that the constructor sets and the properties
 * can change, and renders it as dotted text.
 */
using System;

namespace SpinnakerNET.GenApi
{
    public class Version
    {
        private short major;
        private short minor;
        private short subMinor;

        /// <summary>
        /// Stores the three values as given, with no range checks, so negative numbers are kept.
        /// </summary>
        public Version(short major, short minor, short subMinor)
        {
            this.major = major;
            this.minor = minor;
            this.subMinor = subMinor;
        }

        //
        // Summary:
        //     Major version number.
        public short Major
        {
            get
            {
                return major;
            }
            set
            {
                major = value;
            }
        }
        //
        // Summary:
        //     Minor version number.
        public short Minor
        {
            get
            {
                return minor;
            }
            set
            {
                minor = value;
            }
        }
        //
        // Summary:
        //     Sub-Minor version number.
        public short SubMinor
        {
            get
            {
                return subMinor;
            }
            set
            {
                subMinor = value;
            }
        }

        //
        // Summary:
        //     Returns a System.String that represents this instance.
        public override string ToString()
        {
            // Reads through the properties, so values changed by a setter are used; parts are not
            // padded, so Version(2, 0, 15) gives "2.0.15".
            return Major.ToString() + "." + Minor.ToString() + "." + SubMinor.ToString();
        }
    }
}
