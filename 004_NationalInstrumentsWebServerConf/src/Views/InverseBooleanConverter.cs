using System;
using System.Globalization;
using System.Windows.Data;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Binds a check box or an enabled state to the opposite of a boolean.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
