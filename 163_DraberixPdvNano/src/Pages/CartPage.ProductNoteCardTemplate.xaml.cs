/*
 * Builds, in code, a data template that shows one product note as a card: a white frame whose
 * border color follows the item's BorderColor, holding a two-row grid with the note's name above
 * its type. Label styles come from FindStyle, which checks the page's resources before the
 * application's.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public DataTemplate LoadDataTemplate()
        {
            // The factory runs for each templated item, so every item gets its own frame and
            // labels, bound through that item's BindingContext.
            var __rootTemplate = new DataTemplate(() =>
            {
                var cell = new Frame { BackgroundColor = Color.White };
                cell.SetBinding(Frame.BorderColorProperty, "BorderColor", BindingMode.OneWay);
                cell.SetValue(VisualElement.HeightRequestProperty, 50.0);
                var root = new Grid();
                // Star heights share the grid's height in a 7:4 ratio, so of 11 parts the name row
                // takes 7 and the type row 4.
                root.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(7, GridUnitType.Star) });
                root.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(4, GridUnitType.Star) });
                {
                    var cellRow0 = new Grid() { Padding = new Thickness(1.0, 1.0, 1.0, 1.0), BackgroundColor = Color.Transparent };
                    cellRow0.SetValue(Grid.RowProperty, 0);
                    var cellPNameLabel = new Label() { Style = FindStyle("TextBlockHiperSmallGrayStyle") };
                    cellPNameLabel.SetBinding(Label.TextProperty, "ProductNoteName");
                    cellPNameLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                    cellRow0.Children.Add(cellPNameLabel);
                    root.Children.Add(cellRow0);
                }
                {
                    var cellRow1 = new Grid();
                    cellRow1.SetValue(Grid.RowProperty, 1);
                    var cellPTypeLabel = new Label() { Style = FindStyle("TextBlockHiperSmallGrayStyle") };
                    cellPTypeLabel.SetBinding(Label.TextProperty, "ProductNoteType", BindingMode.OneWay);
                    cellRow1.Children.Add(cellPTypeLabel);
                    root.Children.Add(cellRow1);
                }
                cell.SetValue(ContentView.ContentProperty, root);
                return cell;
            });
            return __rootTemplate;
        }

        private Style FindStyle(string key)
        {
            // Page resources come first, so a page-level style of the same key wins over the
            // application's one.
            if (Resources.TryGetValue(key, out var value))
                return (Style)value;
            // A key missing from both dictionaries makes this indexer throw instead of returning
            // null, and a resource that is not a Style fails the cast.
            return (Style)Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
