using System;
using System.Globalization;
using System.Windows.Data;

namespace Installer.Views.Converters
{
    /// <summary>
    /// Negates a bool, e.g. DynamicBackground to ForceStatic, IsCheckboxBlocked to IsEnabled.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is not true;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is not true;
    }
}
