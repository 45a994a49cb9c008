/*
 * Builds in code a horizontal row for one marketing classification item, made of an icon glyph and
 * a name label truncated at the tail, both colored by the "BlueDefault" resource. Tapping the row
 * runs the page view model's GoToMarketingClassificationCommand with the item as parameter.
 * Resources are looked up on the page first, then on the application.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxContentPagePresentation(WrapInNavigationPage = false)]
	public partial class CartPage : MvxContentPage<CartViewModel>
	{
		private View LoadMarketingClassificationTemplate()
		{
			var layout = new StackLayout
			{
				BackgroundColor = Color.Transparent,
				Orientation = StackOrientation.Horizontal
			};

			var tapGesture = new TapGestureRecognizer();
			// The source is NanoMainGrid, so the path reaches the page's view model, not the item
			// bound to the row.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GoToMarketingClassificationCommand", source: NanoMainGrid));
			// "." passes the whole item bound to the row as the command parameter.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			layout.GestureRecognizers.Add(tapGesture);

			var iconLabel = new Label
			{
				BackgroundColor = Color.Transparent,
				FontSize = 15d,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = "\uF105",
				TextColor = (Color)FindResource("BlueDefault"),
				VerticalTextAlignment = TextAlignment.Center,
				FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light"
			};
			layout.Children.Add(iconLabel);

			var nameLabel = new Label
			{
				BackgroundColor = Color.Transparent,
				LineBreakMode = LineBreakMode.TailTruncation,
				Style = (Style)FindResource("TextBlockSmallBueStyle")
			};
			nameLabel.SetBinding(Label.TextProperty, new Binding("Name", BindingMode.OneWay));
			nameLabel.TextColor = (Color)FindResource("BlueDefault");
			layout.Children.Add(nameLabel);

			return layout;
		}

		private object FindResource(string key)
		{
			// Page resources take priority. If the key is in neither dictionary, the application
			// indexer throws.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}
	}
}
