/*
 * Builds one list cell for editing a date value: a bold label showing the item's property name, a
 * round help button beside it, and a date picker underneath. The label, picker format and picker
 * date bind to the cell's item, while the help command comes from the list's own binding context.
 * Fonts and colours come from GetStaticResource, which checks page resources before application
 * resources.
 */
using Xamarin.Forms;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger : ContentPage
    {
        /// <summary>
        /// The bare property paths used below resolve against whatever item the list assigns as
        /// this cell's binding context.
        /// </summary>
        private ViewCell CreateDatePickerCell()
        {
            var cell = new ViewCell();

            var container = new StackLayout
            {
                Margin = new Thickness(10, 0, 10, 0),
                Padding = new Thickness(0)
            };

            var grid = new Grid();
            // Star widths are relative, so 0.4 and 0.3 split the row about 57% to 43% (0.4/0.7 and
            // 0.3/0.7).
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

            var label = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontFamily = (string)GetStaticResource("BoldFont"),
                FontSize = 15
            };
            Grid.SetColumn(label, 0);
            label.SetBinding(Label.TextProperty, "PropertieName");
            grid.Children.Add(label);

            var buttonLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetColumn(buttonLayout, 1);

            var helpButton = new ShapeView
            {
                Margin = new Thickness(0, 5, 0, 0),
                ShapeType = ShapeType.Circle,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                WidthRequest = 30,
                BorderWidth = 2f,
                BorderColor = (Color)GetStaticResource("ela_light_blue")
            };

            var helpIcon = new Label
            {
                Text = "\uF128",
                FontFamily = (string)GetStaticResource("FontAwesomeSolid"),
                FontSize = 15,
                TextColor = (Color)GetStaticResource("ela_light_blue"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            helpButton.Content = helpIcon;

            var helpTap = new TapGestureRecognizer();
            // The command is read from NfcListD's binding context rather than the cell's item, and
            // its parameter is the label's current text, so the handler receives the displayed
            // property name.
            helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcListD));
            helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
            helpButton.GestureRecognizers.Add(helpTap);

            var writeTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // This second recognizer sits on the same help button, so Tap_Write is attached to the
            // view that also carries the help command.
            writeTap.Tapped += Tap_Write;
            helpButton.GestureRecognizers.Add(writeTap);

            buttonLayout.Children.Add(helpButton);
            grid.Children.Add(buttonLayout);
            container.Children.Add(grid);

            var datePicker = new DatePicker
            {
                Margin = new Thickness(10, 0, 0, 0)
            };
            datePicker.SetBinding(DatePicker.FormatProperty, "DateFormat");
            datePicker.SetBinding(DatePicker.DateProperty, "ActualDate");
            container.Children.Add(datePicker);

            cell.View = container;
            return cell;
        }

        /// <summary>
        /// Returns the first match from the page dictionary, otherwise indexes the application
        /// dictionary directly, which is not guarded by TryGetValue.
        /// </summary>
        private object GetStaticResource(string key)
        {
            // The null check lets a page without its own dictionary fall through to the
            // application lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
