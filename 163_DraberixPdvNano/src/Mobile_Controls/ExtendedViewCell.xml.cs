/*
 * Extends ViewCell with a bindable SelectedBackgroundColor property, so each cell can have its
 * selected-state colour set or bound in XAML. Nothing in this class applies the colour; it is only
 * stored.
 */
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    public class ExtendedViewCell : Xamarin.Forms.ViewCell
    {
        /// <summary>
        /// Defaults to Color.Default, which marks the colour as unset rather than naming a real
        /// colour.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty SelectedBackgroundColorProperty = Xamarin.Forms.BindableProperty.Create(
                                                                                    propertyName: "SelectedBackgroundColor",
                                                                                    returnType: typeof(Xamarin.Forms.Color),
                                                                                    declaringType: typeof(ExtendedViewCell),
                                                                                    defaultValue: Xamarin.Forms.Color.Default);

        public Xamarin.Forms.Color SelectedBackgroundColor
        {
            get { return (Xamarin.Forms.Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
