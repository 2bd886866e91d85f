/*
 * Builds the row template for the NFC settings list as a DataTemplate. Each cell gets its data
 * from the list item's "PropertieName", "IsVisible" and "SwitchValue" properties. A help tap is
 * routed to the list's own binding context, not to the row item.
 */
using System;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.Views.Custom;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        /// <summary>
        /// Builds the NFC settings list. Each row shows the setting name, a round help button and a
        /// switch.
        /// </summary>
        private DataTemplate CreateSwitchTemplate()
        {
            // The factory runs once for each cell it creates, so every row gets its own controls
            // and gesture recognizers.
            return new DataTemplate(() =>
            {
                // The star weights are relative, so the name column gets 0.4/0.7, about 57% of the
                // row width, and the help column gets the rest.
                ColumnDefinition col1 = new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) };
                ColumnDefinition col2 = new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) };

                Label label = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    FontFamily = (string)Application.Current.Resources["BoldFont"],
                    FontSize = 15,
                    TextColor = Color.Black
                };
                // The label's text also becomes the help command's parameter, so it identifies
                // which setting was tapped.
                label.SetBinding(Label.TextProperty, "PropertieName");

                Grid grid = new Grid();
                grid.ColumnDefinitions.Add(col1);
                grid.ColumnDefinitions.Add(col2);
                grid.Children.Add(label, 0, 0);

                StackLayout stackCell = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                };
                // Binding visibility on the outer stack hides the whole row, including the switch.
                stackCell.SetBinding(IsVisibleProperty, "IsVisible");

                ShapeView shapeView = new ShapeView
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    ShapeType = ShapeType.Circle,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 30,
                    WidthRequest = 30,
                    BorderWidth = 2,
                    BorderColor = (Color) Application.Current.Resources["ela_light_blue"],
                    Content = new Label
                    {
                        Text = "\uf128",
                        FontFamily = (string)Application.Current.Resources["FontAwesomeSolid"],
                        FontSize = 15,
                        TextColor = (Color) Application.Current.Resources["ela_light_blue"],
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    },

                };

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // Each cell's BindingContext is its item, so the command is taken from NfcList's
                // BindingContext (the page-level context) with an explicit Source.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, 
                    new Binding { Path = "BindingContext.HelpTapped", 
                        Source = NfcList });

                // The parameter follows the label's bound Text, so the command receives the row's
                // displayed setting name.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                    new Binding { Path = "Text", Source = label });

                shapeView.GestureRecognizers.Add(tapGestureRecognizer);

                TapGestureRecognizer writeTapGestureRecognizer = new TapGestureRecognizer();
                // Both recognizers sit on the same shape, so a single tap raises the help command
                // and also calls Tap_Write.
                writeTapGestureRecognizer.Tapped += Tap_Write;

                writeTapGestureRecognizer.SetValue(TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
                shapeView.GestureRecognizers.Add(writeTapGestureRecognizer);

                StackLayout stackLayout = new StackLayout();
                stackLayout.Margin = new Thickness(0, 0, 0, 0);

                stackLayout.Children.Add(shapeView);

                // The help button goes in column 1, beside the name in column 0.
                grid.Children.Add(stackLayout, 1, 0);


                Switch valueSwitch = new Switch
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.Start
                };
                // The switch's toggled state is bound to the item's "SwitchValue".
                valueSwitch.SetBinding(Switch.IsToggledProperty, "SwitchValue");
                valueSwitch.SetValue(Grid.ColumnProperty, 1);

                // The grid and the switch are stacked vertically, so the switch sits below the
                // name row.
                stackCell.Children.Add(grid);
                stackCell.Children.Add(valueSwitch);

                return new ViewCell
                {
                    View = stackCell
                };
            });
        }
    }
}
