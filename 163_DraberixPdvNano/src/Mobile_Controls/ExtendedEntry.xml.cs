/*
 * Adds a bindable Padding property to the standard Entry control, so padding can be set or
 * data-bound from XAML like other properties. The value is kept in the bindable property store
 * rather than in a field.
 */
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    public class ExtendedEntry : Xamarin.Forms.Entry
    {
        /// <summary>
        /// Defaults to zero on all four sides when never set.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty PaddingProperty = Xamarin.Forms.BindableProperty.Create(
                                                                                    propertyName: "Padding",
                                                                                    returnType: typeof(Xamarin.Forms.Thickness),
                                                                                    declaringType: typeof(ExtendedEntry),
                                                                                    defaultValue: new Xamarin.Forms.Thickness(0));

        public Xamarin.Forms.Thickness Padding
        {
            get { return (Xamarin.Forms.Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
    }
}
