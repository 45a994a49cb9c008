#pragma warning disable 1591

namespace Draberix.Pdv.Nano.Pages {
    using MvvmCross.Forms.Presenters.Attributes;
    using MvvmCross.Forms.Views;
    using System.ComponentModel;
    using Telerik.XamarinForms.Input;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Xaml.Diagnostics;
    
    
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Pages\\CartPage.xaml")]
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage=false)]
    public partial class CartPage : MvvmCross.Forms.Views.MvxContentPage<Draberix.Solus.Pdv.Application.ViewModels.CartViewModel> {
        private object LoadOrderCheckLinkedItemTemplate() {
            var layout = new StackLayout();
            var nameScope = new NameScope();
            NameScope.SetNameScope(layout, nameScope);
            layout.Padding = new Thickness(4);
            CompressedLayout.SetIsHeadless(layout, true);

            var frame = new Frame();
            frame.Padding = new Thickness(1);
            frame.BackgroundColor = (Color)FindOrderCheckLinkedResource("Gray400");
            frame.SetBinding(Frame.BorderColorProperty, new Binding("BorderColor", BindingMode.OneWay));
            frame.CornerRadius = 5f;

            var grid = new Grid();
            nameScope.RegisterName("GridButton_OrderCheckLinked_Item", grid);
            grid.StyleId = "GridButton_OrderCheckLinked_Item";
            grid.BackgroundColor = Color.Transparent;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var codeLabel = new Label();
            Grid.SetRow(codeLabel, 0);
            codeLabel.Padding = new Thickness(2, 0, 0, 2);
            codeLabel.Style = (Style)FindOrderCheckLinkedResource("TextBlockSmallWhiteStyle");
            codeLabel.SetBinding(Label.TextProperty, new Binding("OrderCheckCode", stringFormat: "{0:D4}"));
            codeLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            grid.Children.Add(codeLabel);

            var descriptionLabel = new Label();
            Grid.SetRow(descriptionLabel, 1);
            descriptionLabel.Padding = new Thickness(2, 0, 0, 2);
            descriptionLabel.FontSize = 13d;
            descriptionLabel.Style = (Style)FindOrderCheckLinkedResource("TextBlockSmallWhiteStyle");
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            descriptionLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            grid.Children.Add(descriptionLabel);

            var totalLabel = new Label();
            Grid.SetRow(totalLabel, 2);
            totalLabel.Padding = new Thickness(2, 0, 0, 2);
            totalLabel.Style = (Style)FindOrderCheckLinkedResource("TextBlockSmallWhiteStyle");
            totalLabel.SetBinding(Label.TextProperty, new Binding("TotalValue", stringFormat: "{0:N}"));
            totalLabel.VerticalTextAlignment = TextAlignment.Start;
            totalLabel.FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light";
            grid.Children.Add(totalLabel);

            var button = new Button();
            Grid.SetRow(button, 0);
            Grid.SetRowSpan(button, 3);
            button.BackgroundColor = Color.Transparent;
            button.SetBinding(Button.CommandParameterProperty, new Binding("."));
            button.HorizontalOptions = LayoutOptions.FillAndExpand;
            button.Released += Button_OrderCheckLinked_OnReleased;
            button.VerticalOptions = LayoutOptions.FillAndExpand;
            grid.Children.Add(button);

            frame.Content = grid;
            layout.Children.Add(frame);
            return layout;
        }

        private object FindOrderCheckLinkedResource(string key) {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value)) {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
#pragma warning restore 1591
