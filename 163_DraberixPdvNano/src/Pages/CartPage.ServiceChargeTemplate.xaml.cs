/*
 * Builds, in code, one row of the cart's service-charge list: a three-column grid whose labels
 * show a ServiceChargeModel's percentage, its calculated amount and the resulting total.
 * LoadDataTemplate creates the grid, adds selection visual states and binds each label with a
 * compiled TypedBinding. FindResource resolves the colour and style keys it needs, first from the
 * elements in parentValues and then from the application's resources. Each row takes its values
 * from whichever ServiceChargeModel is its binding context, so the template keeps no per-item
 * state.
 */
using System;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private sealed partial class ServiceChargeTemplate
        {
            internal object LoadDataTemplate()
            {
                // Star widths split the space 2:2:3, so a 350-unit-wide row, less 10 units of
                // padding, gives columns of about 97, 97 and 146.
                var local = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                    },

                    Padding = new Thickness(5)
                };

                // The group and state names follow the framework's "CommonStates", "Normal" and
                // "Selected" convention, so a selected row takes the Blue200 background.
                VisualStateManager.GetVisualStateGroups(local).Add
                (
                    new VisualStateGroup
                    {
                        Name = "CommonStates",
                        States =
                        {
                            new VisualState
                            {
                                // Normal has no setters, so leaving Selected clears the Blue200
                                // background and the grid shows its default background again.
                                Name = "Normal"
                            },
                            new VisualState
                            {
                                Name = "Selected",
                                Setters =
                                {
                                    new Setter
                                    {
                                        Property = VisualElement.BackgroundColorProperty,
                                        Value = FindResource("Blue200")
                                    }
                                }
                            }
                        }
                    }
                );

                // The "as Style" cast yields null when the resource is not a Style, and the label
                // then keeps its default look.
                var valueLabel = new Label
                {
                    Style = FindResource("TextBlockBlackStyle") as Style
                };
                Grid.SetColumn(valueLabel, 0);
                // The getter returns the value with true for a model, or (0, false) when there is
                // no context so the binding reports no value. The handler entry listens on the
                // model for a change to "Value" and refreshes the text.
                valueLabel.SetBinding
                (
                    Label.TextProperty,
                    new TypedBinding<ServiceChargeModel, double>
                    (
                        arg => (arg == null ? new ValueTuple<double, bool>(0, false) : (arg.Value, true)),
                        (arg, value) =>
                        {
                            // The null check keeps a write-back from failing while the row has no
                            // model.
                            if (arg != null)
                            {
                                arg.Value = value;
                            }
                        }
                        , new[] { new Tuple<Func<ServiceChargeModel, object>, string>(arg => arg, "Value") }

                    )
                    {
                        // A Value of 10 shows as "10%".
                        StringFormat = "{0}%"
                    }
                );
                local.Children.Add(valueLabel);

                var calculatedValueLabel = new Label
                {
                    Style = FindResource("TextBlockBlackStyle") as Style
                };
                Grid.SetColumn(calculatedValueLabel, 1);
                calculatedValueLabel.SetBinding
                (
                    Label.TextProperty,
                    new TypedBinding<ServiceChargeModel, double>
                    (
                        arg => (arg == null ? new ValueTuple<double, bool>(0, false) : (arg.CalculatedValue, true)),
                        (arg, value) =>
                        {
                            if (arg != null)
                            {
                                arg.CalculatedValue = value;
                            }
                        }
                        , new[] { new Tuple<Func<ServiceChargeModel, object>, string>(arg => arg, "CalculatedValue") }

                    )
                    {
                        // "C" formats with the current culture's currency, so 12.5 shows as
                        // "$12.50" under en-US.
                        StringFormat = "{0:C}"
                    }
                );
                local.Children.Add(calculatedValueLabel);

                var calculatedTotalValueLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetColumn(calculatedTotalValueLabel, 2);
                // Set after the initializer, this style can override HorizontalTextAlignment if it
                // has a setter for that property.
                calculatedTotalValueLabel.Style = FindResource("TextBlockBlackStyle") as Style;
                calculatedTotalValueLabel.SetBinding
                (
                    Label.TextProperty,
                    new TypedBinding<ServiceChargeModel, double>
                    (
                        arg => (arg == null ? new ValueTuple<double, bool>(0, false) : (arg.CalculatedTotalValue, true)),
                        (arg, value) =>
                        {
                            if (arg != null)
                            {
                                arg.CalculatedTotalValue = value;
                            }
                        }
                        , new[] { new Tuple<Func<ServiceChargeModel, object>, string>(arg => arg, "CalculatedTotalValue") }

                    )
                    {
                        StringFormat = "{0:C}"
                    }
                );
                local.Children.Add(calculatedTotalValueLabel);
                return local;
            }

            /// <summary>
            /// The search runs over parentValues in order and returns the first match. The
            /// application-wide dictionary is read only when no parent supplies the key.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no Resources, are
                        // skipped rather than ending the search.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                // This is reached when parentValues is null or when no parent element defines the
                // key.
                return Xamarin.Forms.Application.Current.Resources[key];
            }
        }
    }
}
