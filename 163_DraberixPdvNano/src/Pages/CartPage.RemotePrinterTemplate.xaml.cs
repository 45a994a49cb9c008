/*
 * Builds, in code, the item template for the page's remote printer list, and looks up converters,
 * styles and colours by key. Each item is a padded grid whose background comes from a converter,
 * with a Selected visual state that switches to another colour. A single centred, one-line label
 * shows the printer name through a title-case converter. FindResource supplies every resource the
 * template uses.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
	[MvxContentPagePresentation(WrapInNavigationPage = false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CartPage : MvxContentPage<CartViewModel>
	{
		public CartPage()
		{
			InitializeComponent();
		}

		private DataTemplate CreateRemotePrinterItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid { Padding = new Thickness(7d) };
				// The "." path passes the whole item to the converter, and the element named
				// RemotePrinterList is passed as its parameter.
				grid.SetBinding(VisualElement.BackgroundColorProperty,
					new Binding(".",
						converter: (IValueConverter)FindResource("IndexToColorConverterGrid"),
						converterParameter: this.FindByName<object>("RemotePrinterList")));

				// The Normal and Selected state names in a CommonStates group are what the
				// framework's selection handling switches between.
				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(new VisualState { Name = "Normal" });
				var selectedState = new VisualState { Name = "Selected" };
				selectedState.Setters.Add(new Setter
				{
					Property = VisualElement.BackgroundColorProperty,
					Value = FindResource("Blue200")
				});
				commonStates.States.Add(selectedState);
				VisualStateManager.GetVisualStateGroups(grid).Add(commonStates);

				var nameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Center,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 1,
					Style = (Style)FindResource("TextBlockBlackStyle")
				};
				nameLabel.SetBinding(Label.TextProperty,
					new Binding(nameof(PrinterModel.Name),
						converter: (IValueConverter)FindResource("ToTitleCaseConverter")));

				grid.Children.Add(nameLabel);
				return grid;
			});
		}

		/// <summary>
		/// Page resources win over application resources with the same key. A missing key gives
		/// null.
		/// </summary>
		private object FindResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			var application = Xamarin.Forms.Application.Current;
			if (application?.Resources != null && application.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
