/*
 * Builds, in code, the view for one payment form item: a framed three-column grid with the form's
 * name on the left and an entry for its reported value on the right, both bound to the item's
 * binding context. Styles, colors and converters are looked up by key, first in the parent
 * elements' resources and then in the application's.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Pdv.Nano.Pages
{
	public partial class CartPage : MvxContentPage<CartViewModel>
	{
		private sealed partial class PaymentFormTemplate
		{
			internal object LoadDataTemplate()
			{
				var frame = new Frame();
				// Each frame gets a fresh name scope, so every item built by this template
				// resolves names on its own.
				NameScope.SetNameScope(frame, new NameScope());
				frame.Margin = new Thickness(2);
				frame.Padding = new Thickness(0, 1);
				frame.BackgroundColor = (Color)FindResource("BlueDefault");
				frame.BorderColor = Color.White;
				frame.IsTabStop = false;

				var grid = new Grid();
				grid.Margin = new Thickness(5);
				// Widths split 2 : 0.2 : 1, so on 320 units the columns get about 200, 20 and 100;
				// nothing is placed in the middle column, which acts as a gap.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var nameLabel = new Label();
				nameLabel.Padding = new Thickness(5, 0, 0, 0);
				nameLabel.Style = (Style)FindResource("TextBlockSmallWhiteStyle");
				nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(CashierBalancePaymentFormModel.PaymentFormName), converter: (IValueConverter)FindResource("ToTitleCaseConverter")));
				nameLabel.VerticalTextAlignment = TextAlignment.Center;
				// No column is set, so the label sits in column 0.
				grid.Children.Add(nameLabel);

				var valueEntry = new Entry();
				Grid.SetColumn(valueEntry, 2);
				valueEntry.BackgroundColor = Color.White;
				valueEntry.FontFamily = "Poppins-Light.ttf#Poppins";
				valueEntry.FontSize = 17d;
				valueEntry.HeightRequest = 46d;
				valueEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
				valueEntry.HorizontalTextAlignment = TextAlignment.Center;
				valueEntry.Keyboard = Keyboard.Numeric;
				valueEntry.ReturnType = ReturnType.Next;
				// Entry.Text binds two-way by default, so edits pass back through
				// CurrencyConverter into ReportedValue.
				valueEntry.SetBinding(Entry.TextProperty, new Binding(nameof(CashierBalancePaymentFormModel.ReportedValue), converter: (IValueConverter)FindResource("CurrencyConverter")));
				valueEntry.TextColor = (Color)FindResource("Gray350");
				valueEntry.VerticalTextAlignment = TextAlignment.Center;

				var tapGesture = new TapGestureRecognizer();
				// A new recognizer is created for each item, and all of them share one handler.
				tapGesture.Tapped += root.TapGestureRecognizer_Tapped_5;
				valueEntry.GestureRecognizers.Add(tapGesture);
				grid.Children.Add(valueEntry);

				frame.Content = grid;
				return frame;
			}

			private object FindResource(string key)
			{
				if (parentValues != null)
				{
					// The first parent, in enumeration order, that holds the key wins over later
					// parents and over application resources.
					foreach (var parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
							return value;
					}
				}

				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
					return applicationValue;

				// A missing key throws instead of returning null.
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
