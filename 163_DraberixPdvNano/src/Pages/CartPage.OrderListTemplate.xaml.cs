/*
 * Builds, in code, the row template for the cart page's order list. Each row shows its order check
 * code, its total formatted as currency, and a remove icon whose tap runs the page view model's
 * remove command with that row's item. The styles and border color come from application resources
 * by key, so those keys must be defined before any row is created.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // ListOrders is declared in the XAML, so InitializeComponent must run before its
            // ItemTemplate can be assigned.
            InitializeComponent();

            // The list calls this factory each time it needs a row, so every row gets its own
            // labels and tap recognizer, bound to that row's item.
            ListOrders.ItemTemplate = new DataTemplate(() =>
            {
                var codeLabel = new Label
                {
                    Margin = new Thickness(10,0,0,0),
                    Style = (Style)Application.Current.Resources["TextBlockSmallBlackStyle"],
                };
                codeLabel.SetBinding(Label.TextProperty, "OrderCheckCode");

                var totalLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["TextBlockSmallBlackStyle"],
                };
                // The format follows the current culture; under a dollar culture, a TotalValue of
                // 12.5 shows as "$12.50".
                totalLabel.SetBinding(Label.TextProperty, "TotalValue", stringFormat: "{0:C}");

                var removeTap = new TapGestureRecognizer();
                // The command belongs to the page's view model, not to the row item, so it is
                // bound through the list's BindingContext instead of the row's.
                removeTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.RemoveFromOrderCheckSelectedCommand", source: ListOrders));
                // "." binds the whole row item, so the command receives the order that should be
                // removed.
                removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                // In the grid below, the first column is a star column and takes all width left
                // after the fixed 175 and 50 columns; the 50-wide column holds the remove icon.
                return new  Mobile_Controls.ExtendedViewCell()
                {
                    SelectedBackgroundColor = Color.Transparent,
                    
                    View = new Frame()
                    {
                        Padding = 1,
                        BackgroundColor = Color.White,
                        BorderColor = (Color)Application.Current.Resources["Gray2"],
                        CornerRadius = 5,
                        HeightRequest = 55,
                        
                        Content = new Grid
                        {
                            StyleId = "Item",
                            BackgroundColor = Color.Transparent,
                            ColumnDefinitions = {
                                new ColumnDefinition{ Width = new GridLength(175, GridUnitType.Star) },
                                new ColumnDefinition{ Width = new GridLength(175) },
                                new ColumnDefinition{ Width = new GridLength(50) }},
                            Children =
                            {
                                { codeLabel, 0, 0 },
                                { totalLabel, 1, 0 },
                                {
                                    new Grid()
                                    {
                                        // The tap recognizer is attached only to this inner grid,
                                        // so only taps in the icon column run the remove command.
                                        BackgroundColor = Color.White,
                                        GestureRecognizers = 
                                        {
                                            removeTap
                                        },
                                        Children =
                                        {
                                            new Label()
                                            {
                                                // The text is a single glyph that depends on the
                                                // icon font named in FontFamily; without that font
                                                // it will not render as the intended icon.
                                                BackgroundColor = Color.White,
                                                Style = (Style)Application.Current.Resources["ButtonRemoveItemsStyle"],
                                                Text = "\uF2ED",
                                                FontFamily = new OnPlatform<string>
                                                {
                                                    Default = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light",
                                                },
                                                
                                            }
                                        }
                                    },
                                    2, 0
                                }
                            }
                        }
                    }
                };
            });
        }
    }
}
