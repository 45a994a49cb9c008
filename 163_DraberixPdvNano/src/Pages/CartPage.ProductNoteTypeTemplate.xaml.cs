/*
 * Builds, in code, a per-item template for the cart page: a rounded, white-bordered frame whose
 * background follows the item's Color and whose label shows its ProductNoteType, styled from a
 * resource looked up by key.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
	[MvxContentPagePresentation(WrapInNavigationPage = false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CartPage : MvxContentPage<CartViewModel>
	{
		public CartPage ()
		{
			InitializeComponent ();
		}

		private DataTemplate CreateProductNoteTypeTemplate ()
		{
			// The factory runs once per rendered item, so each item gets its own frame, grid and
			// label.
			return new DataTemplate (() =>
			{
				var frame = new Frame
				{
					Padding = new Thickness (1),
					BorderColor = Color.White,
					CornerRadius = 5,
					HeightRequest = 30
				};
				frame.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("Color", BindingMode.TwoWay));

				var grid = new Grid ();
				grid.SetBinding (VisualElement.BackgroundColorProperty, "Color");

				var label = new Label ();
				label.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("Color", BindingMode.TwoWay));
				// FindStyle returns null when neither dictionary has the key, leaving the default
				// style.
				label.Style = FindStyle ("TextBlockHiperSmallGrayStyle");
				label.SetBinding (Label.TextProperty, new Binding ("ProductNoteType", BindingMode.TwoWay));
				label.TextColor = Color.Black;

				grid.Children.Add (label);
				frame.Content = grid;
				return frame;
			});
		}

		private Style FindStyle (string key)
		{
			// Page resources win over application ones; a non-Style value under the key gives
			// null.
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value as Style;
			var appResources = Xamarin.Forms.Application.Current?.Resources;
			if (appResources != null && appResources.TryGetValue (key, out value))
				return value as Style;
			return null;
		}
	}
}
