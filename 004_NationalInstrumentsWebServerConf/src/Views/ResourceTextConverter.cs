using System;
using System.Globalization;
using System.Windows.Data;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// The program's text named by the converter parameter, formatted with the bound value (XAML
    /// cannot reach the internal Resources class through x:Static).
    /// </summary>
    public class ResourceTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            string.Format(culture, Resources.ResourceManager.GetString((string)parameter, culture), value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
