/*
 * WPF value converter that upper-cases string values and passes every other value through
 * unchanged. Deriving from MarkupExtension lets XAML use it inline, and every such use shares one
 * lazily created instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace PDV.UI.Helpers.Converter
{
    public class ToUpperCaseConverter : MarkupExtension, IValueConverter
    {
        private static ToUpperCaseConverter _converter = null;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null) _converter = new ToUpperCaseConverter();
            return _converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                string inputString = (string)value;
                return inputString.ToUpper();
            }
            else return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Edited text goes back to the source exactly as typed, so the source may still
            // receive lower-case letters.
            return value;
        }

    }
}
