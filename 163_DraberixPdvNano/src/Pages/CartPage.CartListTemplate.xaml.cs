/*
 * Builds, in code, the row template for the cart list. Each row is a selectable cell holding a
 * three-column grid: a details area with the product name, the quantity times unit price, and the
 * line total, then a remove icon. Taps on the details or the icon run commands found on the
 * binding context of the element named "NanoListCart". Both commands get the row's own item as
 * their parameter. Styles and converters are looked up by key in the resources of parentValues
 * first and the application second.
 */
using Draberix.Pdv.Nano.Mobile_Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Draberix.Pdv.Nano.Pages
{
  public partial class CartPage
  {
    private sealed partial class cg
    {
      internal object LoadDataTemplate()
      {
        var cell = new ExtendedViewCell();
        var item = new Grid();
        // Gives the cell its own name scope and registers the grid there as "Item", so that name
        // resolves inside this row.
        INameScope nameScope = new NameScope();
        NameScope.SetNameScope(cell, nameScope);
        nameScope.RegisterName("Item", item);
        if (item.StyleId == null)
        {
          item.StyleId = "Item";
        }
        // Each row resolves the list once. The commands below read its BindingContext rather than
        // the row item's.
        var cartList = FindReference("NanoListCart");

        // Casting to the Color struct throws if the key is found nowhere, because the lookup then
        // returns null.
        cell.SelectedBackgroundColor = (Color)FindStaticResource("Gray1");

        item.BackgroundColor = Color.White;
        // This is the only star column, so it takes whatever width is left after the two fixed
        // ones. On a 400-unit row that is 400 − 30 − 50 = 320. The 30-unit column gets no child
        // and stays empty as a gap.
        item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(320, GridUnitType.Star) });
        item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute) });
        item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) });

        var details = new Grid
        {
          Margin = new Thickness(5),
          Opacity = 1
        };
        // Column 0 stretches for the name and price text. The Auto column is only as wide as the
        // total label.
        details.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        details.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        details.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
        details.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22, GridUnitType.Absolute) });

        var selectTap = new TapGestureRecognizer();
        selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemToCart", source: cartList));
        // The "." path passes the row's item itself, so the command knows which cart entry was
        // tapped.
        selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        details.GestureRecognizers.Add(selectTap);

        var nameLabel = new Label
        {
          HorizontalOptions = LayoutOptions.StartAndExpand,
          HorizontalTextAlignment = TextAlignment.Start,
          Style = (Style)FindStaticResource("TextBlockSmallBlackStyle")
        };
        Grid.SetRow(nameLabel, 0);
        var nameSpan = new Span();
        // The converted name is shown with a prefix. A converted value "Rice" displays as " -
        // Rice".
        nameSpan.SetBinding(Span.TextProperty, new Binding("ProductName",
          converter: (IValueConverter)FindStaticResource("ToTitleCaseConverter"),
          stringFormat: " - {0}"));
        var nameText = new FormattedString();
        nameText.Spans.Add(nameSpan);
        nameLabel.FormattedText = nameText;
        details.Children.Add(nameLabel);

        var priceLabel = new Label
        {
          HorizontalOptions = LayoutOptions.Start,
          HorizontalTextAlignment = TextAlignment.Start,
          Style = (Style)FindStaticResource("TextBlockSmallBlackStyle"),
          VerticalOptions = LayoutOptions.Start,
          VerticalTextAlignment = TextAlignment.Start
        };
        Grid.SetRow(priceLabel, 1);
        Grid.SetColumn(priceLabel, 0);
        var quantitySpan = new Span();
        // The quantity and unit price are joined in one label. A quantity of 3 with a price of 4.5
        // reads like "3.00 X     $4.50", with number and currency symbols set by the current
        // culture.
        quantitySpan.SetBinding(Span.TextProperty, new Binding("Quantity", stringFormat: "{0:N2}"));
        var timesSpan = new Span { Text = " X     " };
        var sellValueSpan = new Span();
        sellValueSpan.SetBinding(Span.TextProperty, new Binding("SellValue", stringFormat: "{0:C}"));
        var priceText = new FormattedString();
        priceText.Spans.Add(quantitySpan);
        priceText.Spans.Add(timesSpan);
        priceText.Spans.Add(sellValueSpan);
        priceLabel.FormattedText = priceText;
        details.Children.Add(priceLabel);

        var totalLabel = new Label
        {
          Margin = new Thickness(5),
          Style = (Style)FindStaticResource("TextBlockSmallBlackStyle")
        };
        Grid.SetRow(totalLabel, 0);
        // The total spans both 20- and 22-unit rows in the Auto column, so it sits beside the name
        // and price.
        Grid.SetRowSpan(totalLabel, 2);
        Grid.SetColumn(totalLabel, 1);
        totalLabel.SetBinding(Label.TextProperty, new Binding("TotalValue", stringFormat: "{0:C}"));
        details.Children.Add(totalLabel);

        item.Children.Add(details);

        var removeArea = new Grid
        {
          IsEnabled = true,
          VerticalOptions = LayoutOptions.Center
        };
        // This goes in the last 50-unit column, leaving the middle column empty.
        Grid.SetColumn(removeArea, 2);
        var removeTap = new TapGestureRecognizer();
        removeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveFromCartCommand", source: cartList));
        // The remove command gets the row item, as the select command does.
        removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        removeArea.GestureRecognizers.Add(removeTap);

        var removeIcon = new Label
        {
          Style = (Style)FindStaticResource("ButtonRemoveItemsStyle"),
          Text = "\uF2ED",
          FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light"
        };
        removeArea.Children.Add(removeIcon);

        item.Children.Add(removeArea);

        cell.View = item;
        return cell;
      }

      private object FindStaticResource(string key)
      {
        // Resources are searched in the order of parentValues, and the first match wins. The
        // application resources are used only if nothing matches there.
        foreach (var parent in parentValues)
        {
          if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
          {
            return value;
          }
        }
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
        {
          return appValue;
        }
        return null;
      }

      private object FindReference(string name)
      {
        // Returns the first non-null match from any parent's name scope. Parents without a scope
        // are skipped, and if nothing matches the result is null.
        foreach (var parent in parentValues)
        {
          if (parent is BindableObject bindable)
          {
            var scope = NameScope.GetNameScope(bindable);
            var found = scope?.FindByName(name);
            if (found != null)
            {
              return found;
            }
          }
        }
        return null;
      }
    }
  }
}
