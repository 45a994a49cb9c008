using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Converters
{
    /// <summary>Money as text in the Brazilian format (R$ 1.234,56) and back.</summary>
    public class CurrencyConverter : IValueConverter
    {
        /// <summary>
        /// Created once and reused; the other number converters build a new pt-BR culture on every
        /// call.
        /// </summary>
        private static readonly CultureInfo Brazil = new CultureInfo("pt-BR");

        /// <summary>
        /// Example: 1234.5 gives R$ 1.234,50; null gives an empty string, not R$ 0,00.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? string.Empty : System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("C2", Brazil);

        /// <summary>
        /// NumberStyles.Currency accepts the R$ symbol and thousands dots, so R$ 1.234,50 parses to
        /// 1234.5; empty or invalid text becomes 0.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => double.TryParse(value?.ToString(), NumberStyles.Currency, Brazil, out var number) ? number : 0d;
    }

    /// <summary>Alternating row colour: the row's index in the list given as parameter picks EvenColor or OddColor.</summary>
    public class IndexToColorConverter : IValueConverter
    {
        public Color EvenColor { get; set; } = Color.White;
        public Color OddColor { get; set; } = Color.FromHex("#F2F2F2");
        public object ConverterParameter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Tries an ItemsView<Cell> such as ListView, then a plain ItemsView, then the ListView
            // ItemsSource property read from any bindable object; anything else leaves items null.
            var items = (parameter as ItemsView<Cell>)?.ItemsSource ?? (parameter as ItemsView)?.ItemsSource ?? (parameter as BindableObject)?.GetValue(ListView.ItemsSourceProperty) as IEnumerable;
            // IndexOf compares with Equals, so duplicate items all take the first copy's colour.
            // An item not in the list gives -1, and -1 % 2 is -1, so it gets OddColor. A null list
            // gives index 0, so it gets EvenColor.
            var index = items?.Cast<object>().ToList().IndexOf(value) ?? 0;
            return index % 2 == 0 ? EvenColor : OddColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>True when the value is a number other than zero or a non-empty text.</summary>
    public class ValueToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is string text ? !string.IsNullOrEmpty(text) : value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>A list price as text with two decimals (12,50).</summary>
    public class ValueListPriceConverter : IValueConverter
    {
        /// <summary>
        /// Example: 12.5 gives 12,50 and 1234 gives 1.234,00, with no currency symbol.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? string.Empty : System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("N2", new CultureInfo("pt-BR"));

        /// <summary>
        /// NumberStyles.Number accepts thousands dots and a decimal comma but not R$, so 1.234,00
        /// gives 1234 and R$ 5 gives 0.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => double.TryParse(value?.ToString(), NumberStyles.Number, new CultureInfo("pt-BR"), out var number) ? number : 0d;
    }

    /// <summary>A quantity as text with up to three decimals (1,5 or 0,350).</summary>
    public class DecimalFormatConverter : IValueConverter
    {
        /// <summary>
        /// The format rounds to three places, drops trailing zeros and adds no thousands separator:
        /// 1.5 gives 1,5, 2.0 gives 2, 0.12345 gives 0,123, 1234.5 gives 1234,5.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? string.Empty : System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("0.###", new CultureInfo("pt-BR"));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => double.TryParse(value?.ToString(), NumberStyles.Number, new CultureInfo("pt-BR"), out var number) ? number : 0d;
    }
}

namespace Draberix.Pdv.Nano.Converters
{
    /// <summary>Text in title case (LOJA CENTRO → Loja Centro).</summary>
    public class ToTitleCaseConverter : IValueConverter
    {
        /// <summary>
        /// Lowercasing first is needed because ToTitleCase leaves all-caps words as they are; it
        /// uses the current culture, not the culture argument.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToString().ToLower());

        /// <summary>
        /// Returns the edited text unchanged; the original casing is not restored.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>The negation of a boolean.</summary>
    public class InvertBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Anything that isn't a true bool, including null, gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
        /// <summary>
        /// The same rule as Convert, so the conversion is its own inverse.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
