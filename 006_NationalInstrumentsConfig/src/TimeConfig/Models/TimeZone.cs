using System;
using System.Text;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.TimeConfig.Models
{
    /// <summary>
    /// Event that is raised when a revert has completed.
    /// </summary>
    public class RevertCompletedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructor requiring the result code.
        /// </summary>
        /// <param name="resultCode">The result code.</param>
        public RevertCompletedEventArgs(int resultCode)
        {
            // Set only here; the private setter keeps the code fixed once the event is raised.
            ResultCode = resultCode;
        }

        /// <summary>
        /// The result code of the revert operation
        /// </summary>
        public int ResultCode { get; private set; }
    }
    /// <summary>
    /// This class implements a TimeZone object
    /// </summary>
    public class TimeZone
    {
        /// <summary>
        /// The three fields are assigned only in the constructor and never changed, so a TimeZone
        /// is immutable.
        /// </summary>
        string _name;
        string _code;
        string _codeDST;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the TimeZone.  This may be different than the human readable version if the timezone is not supported on this platform.</param>
        /// <param name="code">The code that is used when Daylight Savings Time is not used.</param>
        /// <param name="codeDST">The code that is used when Daylight Savings Time is used.</param>
        public TimeZone(string name, string code, string codeDST)
        {
            this._name = name;
            this._code = code;
            this._codeDST = codeDST;
        }
        /// <summary>
        /// Gets the Name.  This may be different than the human readable version if the timezone is not supported on this platform.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// The code that is used when Daylight Savings Time is not used.
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }
        }
        /// <summary>
        /// The code that is used when Daylight Savings Time is used.
        /// </summary>
        public string CodeDST
        {
            get
            {
                return _codeDST;
            }
        }
        /// <summary>
        /// The human readable string is used for the timezone's ToString method.
        /// </summary>
        public string HumanReadableString
        {
            get
            {
                // Name is used as a resource key in the current StringLibrary culture, so a name
                // with no matching resource gives no readable text.
                return StringLibrary.ResourceManager.GetString(_name, StringLibrary.Culture);
            }
        }
        /// <summary>
        /// ToString() method
        /// </summary>
        /// <returns>The string representation of a TimeZone is the Human Readable version of the name.</returns>
        public override string ToString()
        {
            // Display controls that call ToString show the localized text rather than Name, so two
            // zones can show alike while their names differ.
            return HumanReadableString;
        }
    }
}
