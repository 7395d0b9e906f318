using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace NationalInstruments.Config.TimeConfig
{
    /// <summary>
    /// A class implementing IValueConverter for converting a DateTime into a long-form time.  This class also exposes
    /// the ability to convert a string representing a time into a DateTime.
    /// </summary>
    [SuppressMessage(tags.AABI.Help.GENERAL, tags.AABI.Help.CLASS_COMMENT_MISSING)]
    public class DateTimeConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// IValueConverter.Convert implementation.  This method converts a DateTime object into a string representation
        /// of the time portion of the DateTime.  The value parameter must be a DateTime object, and the targetType must
        /// be string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding source must be a DateTime; any other value, including null, is rejected
            // rather than shown as text.
            if (!(value is DateTime))
            {
                throw new NotSupportedException("The binding source was not a DateTime as expected.");
            }

            if (targetType != typeof(string))
            {
                throw new NotSupportedException("The target UI control property was not a string.");
            }

            // Only the time of day is shown, formatted by the current thread culture rather than
            // the culture argument, so the date part is dropped.
            return ((DateTime)value).ToLongTimeString();
        }

        /// <summary>
        /// IValueConverter.ConvertBack implementation.  This method converts a string to a DateTime object.  If the
        /// string could not be parsed a DateTime whose value is DateTime.MinValue is returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value becomes null here, and TryParse then fails, so it falls through
            // to DateTime.MinValue.
            string source = value as string;
            if (targetType != typeof(DateTime))
            {
                throw new NotSupportedException("The binding source was not a DateTime as expected.");
            }

            DateTime parsedTime;
            if (DateTime.TryParse(source, out parsedTime))
            {
                return parsedTime;
            }

            // MinValue marks unparseable input; the binding receives it instead of a conversion
            // error.
            return DateTime.MinValue;
        }

        #endregion IValueConverter Members
    }
}
