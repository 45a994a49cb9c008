/*
 * Builds, in code, the cell for one product note in the cart page: a white, 50-unit-high frame
 * whose border color follows the note, holding a two-row grid with the note name above its type.
 * Both labels take one named style. FindStyle resolves that style the way a StaticResource lookup
 * would, first through the resources of the parentValues elements, then through the application
 * resources, and throws if neither has it.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<Draberix.Solus.Pdv.Application.ViewModels.CartViewModel>
    {
        private sealed partial class ProductNoteTemplate
        {
            /// <summary>
            /// Both labels use this key, so a missing style makes every LoadDataTemplate call
            /// throw.
            /// </summary>
            private const string NoteTextStyleKey = "TextBlockHiperSmallGrayStyle";

            internal object LoadDataTemplate()
            {
                var frame = new Frame();
                frame.BackgroundColor = Color.White;
                // Only the border tracks the note. OneWay means the view never writes a value
                // back.
                frame.SetBinding(Frame.BorderColorProperty, new Binding(nameof(ProductNote.BorderColor), BindingMode.OneWay));
                frame.HeightRequest = 50d;

                var layout = new Grid();
                // Star rows split the grid height 7:4, so the name row gets about 64% and the type
                // row about 36% of what the frame leaves after its padding.
                layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
                layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });

                var nameGrid = new Grid();
                Grid.SetRow(nameGrid, 0);
                nameGrid.Padding = new Thickness(1);
                nameGrid.BackgroundColor = Color.Transparent;

                var nameLabel = new Label();
                nameLabel.Style = FindStyle(NoteTextStyleKey);
                nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(ProductNote.ProductNoteName)));
                nameLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                nameGrid.Children.Add(nameLabel);
                layout.Children.Add(nameGrid);

                var typeGrid = new Grid();
                Grid.SetRow(typeGrid, 1);

                var typeLabel = new Label();
                typeLabel.Style = FindStyle(NoteTextStyleKey);
                typeLabel.SetBinding(Label.TextProperty, new Binding(nameof(ProductNote.ProductNoteType), BindingMode.OneWay));
                typeGrid.Children.Add(typeLabel);
                layout.Children.Add(typeGrid);

                frame.Content = layout;
                return frame;
            }

            private Style FindStyle(string key)
            {
                // The first element whose resources hold the key wins. Entries that are not
                // VisualElements are skipped, and a null array falls through to the application
                // dictionary.
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            // If the resource under the key is not a Style, this cast throws
                            // InvalidCastException.
                            return (Style)value;
                        }
                    }
                }

                var application = Application.Current;
                if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
                {
                    return (Style)applicationValue;
                }

                throw new InvalidOperationException("StaticResource not found for key " + key);
            }
        }

        private sealed partial class RootTemplate
        {
            internal object[] parentValues;
            internal CartPage root;
        }
    }
}
