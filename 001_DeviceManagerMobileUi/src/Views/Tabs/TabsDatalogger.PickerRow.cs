/*
 * Builds the row template for a list on the datalogger tab, where each bound item gets a name
 * label, a round tappable icon and a picker stacked below them. Each row's label text, picker
 * items and picker selection bind to the item itself, while the icon's help command comes from the
 * list's binding context. FindStaticResource supplies fonts and colours, looking in the page's
 * resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger : ContentPage
    {
        private DataTemplate CreatePickerTemplate()
        {
            // The factory runs once per cell, so every row gets its own controls and gesture
            // recognizers rather than sharing instances.
            return new DataTemplate(() =>
            {
                var outerLayout = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(0)
                };

                var grid = new Grid();

                // Star widths are relative, so 0.4 and 0.3 split the grid 4:3; on a 350-unit grid
                // the label column gets 200 and the icon column 150.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                var propertyName = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center
                };
                propertyName.StyleId = "label";
                Grid.SetColumn(propertyName, 0);
                propertyName.SetBinding(Label.TextProperty, new Binding("PropertieName"));
                propertyName.TextColor = Color.Black;
                // The cast throws if the resource under this key is not a string.
                propertyName.FontFamily = (string)FindStaticResource("BoldFont");
                propertyName.FontSize = 15;
                grid.Children.Add(propertyName);


                var stackLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetColumn(stackLayout, 1);

                var shapeView = new ShapeView
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    ShapeType = ShapeType.Circle,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 30,
                    WidthRequest = 30,
                    BorderWidth = 2
                };
                shapeView.BorderColor = (Color)FindStaticResource("ela_light_blue");


                var labelIcon = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                labelIcon.SetValue(Label.TextProperty, "\uf128");

                labelIcon.FontFamily = (string)FindStaticResource("FontAwesomeSolid");
                labelIcon.FontSize = 15;

                labelIcon.TextColor = (Color)FindStaticResource("ela_light_blue");


                shapeView.Content = labelIcon;


                var tapGestureRecognizerInfo = new TapGestureRecognizer();
                // The cell's BindingContext is the row item, so the command is read through
                // NfcListD's BindingContext to reach the page-level HelpTapped.
                tapGestureRecognizerInfo.SetBinding(TapGestureRecognizer.CommandProperty, new Binding
                {
                    Path = "BindingContext.HelpTapped",
                    Source = NfcListD
                });
                // Passing the label's Text hands the command the row's PropertieName value without
                // binding to the item a second time.
                tapGestureRecognizerInfo.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding
                {
                    Path = "Text",
                    Source = propertyName
                });
                shapeView.GestureRecognizers.Add(tapGestureRecognizerInfo);

                // This second recognizer sits on the same circle, so a tap also raises Tap_Write
                // alongside the help command.
                var tapGestureRecognizer = new TapGestureRecognizer
                {
                    NumberOfTapsRequired = 1
                };
                tapGestureRecognizer.Tapped += Tap_Write;
                shapeView.GestureRecognizers.Add(tapGestureRecognizer);
                stackLayout.Children.Add(shapeView);
                grid.Children.Add(stackLayout);
                outerLayout.Children.Add(grid);


                var picker = new Picker
                {
                    Margin = new Thickness(10, 0, 0, 0)
                };
                Grid.SetColumn(picker, 1);
                picker.SetBinding(Picker.ItemsSourceProperty, new Binding("ItemSource"));
                picker.SetBinding(Picker.SelectedItemProperty, new Binding("ItemSelected"));
                // The picker sits in the outer stack below the grid rather than inside it, so it
                // spans the full row width.
                outerLayout.Children.Add(picker);

                return new ViewCell
                {
                    View = outerLayout
                };
            });
        }

        /// <summary>
        /// Page resources take precedence; a key found in neither dictionary reaches the
        /// application dictionary's indexer with no check.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // Resources can be null when the page defines none, so that case goes straight to the
            // application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
