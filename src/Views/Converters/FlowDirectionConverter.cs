using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Installer.Views.Converters
{
    /// <summary>
    /// Turns "is right-to-left" into a FlowDirection, so layouts follow the language of the current UI culture.
    /// </summary>
    public class FlowDirectionConverter : IValueConverter
    {
        /// <summary>
        /// A binding of the current UI culture's reading direction through this converter.
        /// </summary>
        public static Binding CreateBinding()
        {
            return new Binding(nameof(TextInfo.IsRightToLeft))
            {
                Source = CultureInfo.CurrentUICulture.TextInfo,
                Mode = BindingMode.OneWay,
                Converter = new FlowDirectionConverter()
            };
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FlowDirection.RightToLeft;
        }
    }
}
