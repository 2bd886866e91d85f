/*
 * Builds the visual tree for one list row in code: a ViewCell holding a vertical stack, with a
 * two-column grid first (a bound name label and a circular help button) and then a bound toggle
 * switch. Row data comes from the cell's binding context through PropertieName and SwitchValue.
 * Styling values are looked up on the owning page first and then on the application. The root
 * field must be set before LoadDataTemplate is called, because resource lookup and both tap
 * hookups read it.
 */
using Xamarin.Forms;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger : ContentPage
    {
        private sealed partial class SwitchRowTemplate
        {
            /// <summary>
            /// Owning page, read by FindResource and by both tap recognizers, so it has to be
            /// assigned before any row is built.
            /// </summary>
            internal TabsDatalogger root;

            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var label = new Label();
                // Each call makes a new scope on its own cell, so the name "label" is found per
                // row.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("label", label);
                // StyleId gets the registered name only when nothing has set it.
                if (label.StyleId == null)
                {
                    label.StyleId = "label";
                }

                var rowLayout = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(0)
                };

                var grid = new Grid();
                // Star widths share space by ratio, so 0.4 and 0.3 split a width of 350 into 200
                // and 150.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(10, 0, 0, 0);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.SetBinding(Label.TextProperty, new Binding("PropertieName"));
                label.TextColor = Color.Black;
                // The direct cast throws if the resource under this key is not a string.
                label.FontFamily = (string)FindResource("BoldFont");
                label.FontSize = 15;
                grid.Children.Add(label);

                var helpLayout = new StackLayout
                {
                    Margin = new Thickness(0)
                };
                Grid.SetColumn(helpLayout, 1);

                var helpButton = new ShapeView
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    ShapeType = ShapeType.Circle,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 30,
                    WidthRequest = 30,
                    BorderWidth = 2f
                };
                helpButton.BorderColor = (Color)FindResource("ela_light_blue");

                var helpIcon = new Label
                {
                    Text = "\uF128"
                };
                helpIcon.FontFamily = (string)FindResource("FontAwesomeSolid");
                helpIcon.FontSize = 15;
                helpIcon.TextColor = (Color)FindResource("ela_light_blue");
                helpIcon.HorizontalOptions = LayoutOptions.Center;
                helpIcon.VerticalOptions = LayoutOptions.Center;
                helpButton.Content = helpIcon;

                var helpTap = new TapGestureRecognizer();
                // The command comes from the binding context of root's NfcListD, not from the row
                // item, so every row calls the same page-level command. Its parameter is the
                // label's text, which is the row's PropertieName.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.HelpTapped", source: root.NfcListD));
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                    new Binding("Text", source: label));
                helpButton.GestureRecognizers.Add(helpTap);

                // A second recognizer on the same shape also routes a single tap to the page's
                // Tap_Write handler.
                var writeTap = new TapGestureRecognizer();
                writeTap.Tapped += root.Tap_Write;
                writeTap.NumberOfTapsRequired = 1;
                helpButton.GestureRecognizers.Add(writeTap);

                helpLayout.Children.Add(helpButton);
                grid.Children.Add(helpLayout);
                rowLayout.Children.Add(grid);

                var valueSwitch = new Switch
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(valueSwitch, 1);
                // IsToggled binds two-way by default, so flipping the switch writes back to
                // SwitchValue.
                valueSwitch.SetBinding(Switch.IsToggledProperty, new Binding("SwitchValue"));
                rowLayout.Children.Add(valueSwitch);

                // Each call returns a new cell, so rows never share view instances.
                cell.View = rowLayout;
                return cell;
            }

            private object FindResource(string key)
            {
                // Page resources win over application resources with the same key. If the page
                // dictionary is null or lacks the key, the application dictionary's indexer is
                // used.
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
