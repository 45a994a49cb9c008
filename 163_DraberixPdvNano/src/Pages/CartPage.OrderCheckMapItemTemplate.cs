/*
 * Builds in code the row template for each entry of the cart's order-check list, as a grid of
 * labels bound to the entry's fields. LoadDataTemplate creates the grid and its labels. It gets
 * styles and converters from GetStaticResource and the background converter's parameter from
 * FindReference. Both helpers walk the parentValues field in order, so its contents decide which
 * resources and named elements the template can reach.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;

namespace Draberix.Pdv.Nano.Pages
{
	public partial class CartPage : MvxContentPage<CartViewModel>
	{
		private sealed partial class cw
		{
			internal object LoadDataTemplate ()
			{
				var grid = new Grid ();
				// Binding to "." hands the converter the whole entry, with the element named
				// CollectionCartItemsOrdercheckMap as its parameter; if no parent scope holds that
				// name, the parameter is null.
				grid.SetBinding (VisualElement.BackgroundColorProperty, new Binding (".") {
					Converter = (IValueConverter)GetStaticResource ("IndexToColorConverterGrid"),
					ConverterParameter = FindReference ("CollectionCartItemsOrdercheckMap")
				});
				// Star widths split the row 3 : 1 : 1.4 over 5.4 units, so a 540-unit-wide row
				// gives columns of about 300, 100 and 140.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1.4, GridUnitType.Star) });
				// Row 0 holds the item line and row 1 the quantity line, while row 2 is left for
				// the observation that spans all three columns.
				grid.RowDefinitions.Add (new RowDefinition ());
				grid.RowDefinitions.Add (new RowDefinition ());
				grid.RowDefinitions.Add (new RowDefinition ());

				var itemLabel = new Label {
					Margin = new Thickness (5, 0, 0, 0),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HorizontalTextAlignment = TextAlignment.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					Style = (Style)GetStaticResource ("TextBlockSmallBlackStyle")
				};
				// No row is set here, so the label stays in row 0.
				Grid.SetColumn (itemLabel, 0);
				itemLabel.SetBinding (Label.TextColorProperty, new Binding ("StatusColor", BindingMode.OneWay));
				var itemText = new FormattedString ();
				var itemIdSpan = new Span ();
				itemIdSpan.SetBinding (Span.TextProperty, new Binding ("ItemId", BindingMode.OneWay));
				itemText.Spans.Add (itemIdSpan);
				itemText.Spans.Add (new Span { Text = "-" });
				var productNameSpan = new Span ();
				// The name span uses the binding's default mode and passes ProductName through the
				// title-case converter before display.
				productNameSpan.SetBinding (Span.TextProperty, new Binding ("ProductName", converter: (IValueConverter)GetStaticResource ("ToTitleCaseConverter")));
				itemText.Spans.Add (productNameSpan);
				itemLabel.FormattedText = itemText;
				grid.Children.Add (itemLabel);

				var quantityLabel = new Label {
					Margin = new Thickness (5, 0, 0, 0),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HorizontalTextAlignment = TextAlignment.Start,
					LineBreakMode = LineBreakMode.TailTruncation,
					Style = (Style)GetStaticResource ("TextBlockSmallBlackStyle")
				};
				Grid.SetRow (quantityLabel, 1);
				Grid.SetColumn (quantityLabel, 0);
				quantityLabel.SetBinding (Label.TextColorProperty, new Binding ("StatusColor", BindingMode.OneWay));
				quantityLabel.VerticalOptions = LayoutOptions.Center;
				var quantityText = new FormattedString ();
				var quantitySpan = new Span ();
				// N2 shows two decimals with the current culture's group separator, so 1234.5
				// becomes "1,234.50" under en-US; the C format below adds that culture's currency
				// symbol.
				quantitySpan.SetBinding (Span.TextProperty, new Binding ("Quantity", stringFormat: "{0:N2}"));
				quantityText.Spans.Add (quantitySpan);
				quantityText.Spans.Add (new Span { Text = " X  " });
				var sellValueSpan = new Span ();
				sellValueSpan.SetBinding (Span.TextProperty, new Binding ("SellValue", stringFormat: "{0:C}"));
				quantityText.Spans.Add (sellValueSpan);
				quantityLabel.FormattedText = quantityText;
				grid.Children.Add (quantityLabel);

				var timeLabel = new Label ();
				Grid.SetRow (timeLabel, 0);
				// The time covers rows 0 and 1 of the middle column and shows a 24-hour clock,
				// e.g. 14:05:09.
				Grid.SetRowSpan (timeLabel, 2);
				Grid.SetColumn (timeLabel, 1);
				timeLabel.Style = (Style)GetStaticResource ("TextBlockHiperSmallGrayStyle");
				timeLabel.SetBinding (Label.TextProperty, new Binding ("OrderCheckItemTime", stringFormat: "{0:HH:mm:ss}"));
				grid.Children.Add (timeLabel);

				var sellerLabel = new Label ();
				Grid.SetRow (sellerLabel, 1);
				Grid.SetColumn (sellerLabel, 1);
				// The seller login sits in row 1 and stretches across the middle and right
				// columns.
				Grid.SetColumnSpan (sellerLabel, 2);
				sellerLabel.Style = (Style)GetStaticResource ("TextBlockHiperSmallGrayStyle");
				sellerLabel.SetBinding (Label.TextProperty, new Binding ("SellerLogin"));
				grid.Children.Add (sellerLabel);

				var totalLabel = new Label {
					Margin = new Thickness (0, 0, 5, 0),
					HorizontalTextAlignment = TextAlignment.Start
				};
				Grid.SetRow (totalLabel, 0);
				Grid.SetRowSpan (totalLabel, 2);
				Grid.SetColumn (totalLabel, 2);
				totalLabel.Style = (Style)GetStaticResource ("TextBlockSmallBlackStyle");
				totalLabel.SetBinding (Label.TextProperty, new Binding ("TotalValue", stringFormat: "{0:C}"));
				totalLabel.SetBinding (Label.TextColorProperty, new Binding ("StatusColor", BindingMode.OneWay));
				grid.Children.Add (totalLabel);

				var observationLabel = new Label {
					Margin = new Thickness (0, 0, 20, 0)
				};
				Grid.SetRow (observationLabel, 2);
				Grid.SetColumn (observationLabel, 0);
				Grid.SetColumnSpan (observationLabel, 3);
				observationLabel.Style = (Style)GetStaticResource ("TextBlockSmallBlackStyle");
				observationLabel.SetBinding (Label.TextProperty, new Binding ("CompletedObservation", BindingMode.TwoWay));
				grid.Children.Add (observationLabel);

				return grid;
			}

			/// <summary>
			/// The first VisualElement among the parents whose Resources contain the key wins;
			/// after that the application's resources are tried. A key found in neither throws
			/// KeyNotFoundException, which aborts the whole template build.
			/// </summary>
			object GetStaticResource (string key)
			{
				foreach (var parent in parentValues) {
					if (parent is VisualElement element && element.Resources.TryGetValue (key, out var value))
						return value;
				}
				var application = Xamarin.Forms.Application.Current;
				if (application != null && application.Resources.TryGetValue (key, out var applicationValue))
					return applicationValue;
				throw new KeyNotFoundException ($"StaticResource not found for key {key}");
			}

			/// <summary>
			/// Parents that are not BindableObject, or that have no name scope, are skipped. The
			/// first non-null match is returned, and null is returned when no scope knows the name.
			/// </summary>
			object FindReference (string name)
			{
				foreach (var parent in parentValues) {
					if (parent is BindableObject bindable) {
						var found = NameScope.GetNameScope (bindable)?.FindByName (name);
						if (found != null)
							return found;
					}
				}
				return null;
			}
		}
	}
}
