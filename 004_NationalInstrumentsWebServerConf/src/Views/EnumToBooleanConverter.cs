using System;
using System.Globalization;
using System.Windows.Data;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Binds a radio button to one value of an enumeration, named by the converter parameter.
    /// Values are compared, so every name of a value matches (WindowsAuthnMode.All and DomainAndLocal).
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Enum && parameter != null && value.Equals(Enum.Parse(value.GetType(), parameter.ToString()));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is bool b && b ? Enum.Parse(targetType, parameter.ToString()) : Binding.DoNothing;
    }
}
