/*
 * Builds the item template for the NanoComboSteps list in code, so each combo step shows as a
 * horizontal row with its name and a fixed trailing glyph. Tapping a row runs the list's
 * GoToComboStepCommand with that row's item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Views;
using MvvmCross.Forms.Presenters.Attributes;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        void LoadDataTemplate()
        {
            // The factory runs once for each row the list creates, so every row gets its own tap
            // recognizer and labels.
            NanoComboSteps.ItemTemplate = new DataTemplate(() =>
            {
                TapGestureRecognizer tap = new TapGestureRecognizer();
                // The source is the list itself because a row's BindingContext is its item, while
                // the command lives on the list's BindingContext.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GoToComboStepCommand", source: NanoComboSteps));
                // Path "." sends the whole item as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                StackLayout sl = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    GestureRecognizers = {
                        tap
                    }
                };
                // Resources are looked up by key and cast, so a missing key or wrong type throws
                // when a row is built.
                Label lab = new Label()
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)App.Current.Resources["TextBlockHiperSmallGrayStyle"],
                    TextColor = (Color)App.Current.Resources["BlueDefault"]
                };
                // OneWay lets the label follow changes to Name without writing anything back.
                lab.SetBinding(Label.TextProperty, new Binding { Path = "Name", Mode = BindingMode.OneWay });
                sl.Children.Add(lab);

                // Static glyph drawn with the icon font below, with no binding, so it is the same
                // on every row.
                Label im = new Label()
                {
                    Text = "\uF105",
                    TextColor = (Color)App.Current.Resources["Gray800"],
                    FontFamily = new OnPlatform<string>
                    {
                        Default = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light"
                    }
                };
                sl.Children.Add(im);
                return sl;
            });
        }

    }

}
