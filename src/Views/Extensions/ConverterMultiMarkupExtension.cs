/*
 * Base for multi-value converters that can be written straight into XAML as markup extensions;
 * ProvideValue returns a lazily created T.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Installer.Views.Extensions
{
    public abstract class ConverterMultiMarkupExtension<T> : MarkupExtension, IMultiValueConverter where T : class, new()
    {
        /// <summary>
        /// Static per closed generic type, so every use with the same T shares one instance.
        /// </summary>
        private static T? _converter;

        #region IMultiValueConverter Members

        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public abstract object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter ??= new T();
        }
    }
}
