/*
 * Builds, in code, the row template for a list on the NFC configuration page: each row shows a
 * property name, a circular help button, the item's sensor text and a tappable line for adding a
 * sensor. Text and visibility bind to each row's own item (PropertieName, PropertieSensors,
 * IsVisible). The commands bind through NfcList's BindingContext, so the list's view model handles
 * help and sensor changes. Colours and fonts come from GetResource, which checks the page's
 * resources before the application's.
 */
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.ViewModel;
using DeviceManagerMobileUi.Utils;
using Autofac;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        /// <summary>
        /// The factory lambda runs once for each cell the list creates, so every row gets its own
        /// controls and recognizers, and NfcList must already be set when it runs.
        /// </summary>
        private DataTemplate CreateSensorTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    StyleId = "label",
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontFamily = (string)GetResource("BoldFont"),
                    FontSize = 15
                };
                Grid.SetColumn(label, 0);
                label.SetBinding(Label.TextProperty, "PropertieName");

                var helpIcon = new Label
                {
                    Text = "\uF128",
                    FontFamily = (string)GetResource("FontAwesomeSolid"),
                    FontSize = 15,
                    TextColor = (Color)GetResource("ela_light_blue"),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                var helpShape = new ShapeView
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    ShapeType = ShapeType.Circle,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 30,
                    WidthRequest = 30,
                    BorderWidth = 2f,
                    BorderColor = (Color)GetResource("ela_light_blue"),
                    Content = helpIcon
                };

                var helpTap = new TapGestureRecognizer();
                // A row's BindingContext is its item, so the command is taken from NfcList's
                // context instead; the parameter is the label's displayed text, so HelpTapped
                // receives the property name as shown.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcList));
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
                helpShape.GestureRecognizers.Add(helpTap);

                // This second recognizer sits on the same circle, so a single tap both runs
                // HelpTapped and raises Tap_Write.
                var writeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                writeTap.Tapped += Tap_Write;
                helpShape.GestureRecognizers.Add(writeTap);

                var helpLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetColumn(helpLayout, 1);
                helpLayout.Children.Add(helpShape);

                var grid = new Grid();
                // Star widths 0.4 and 0.3 share the row in a 4:3 ratio, e.g. 350 units of width
                // give 200 to the name and 150 to the help button.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });
                grid.Children.Add(label);
                grid.Children.Add(helpLayout);

                var sensorsLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    TextColor = Color.Black,
                    FontFamily = (string)GetResource("RegularFont"),
                    FontSize = 15
                };
                Grid.SetColumn(sensorsLabel, 1);
                sensorsLabel.SetBinding(Label.TextProperty, "PropertieSensors");

                var layout = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0)
                };
                // When an item's IsVisible is false, the row's whole content is hidden, though the
                // cell itself remains.
                layout.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
                layout.Children.Add(grid);
                layout.Children.Add(sensorsLabel);

                // Tapping this line opens the sensor choice (ModifySensor of the page's view model).
                var modifyLabel = new Label { Margin = new Thickness(10, 0, 0, 0), FontSize = 12, TextColor = (Color)GetResource("ela_light_blue"), Text = TranslateExtension.GetLangRessource("TxtAddSensor") };
                var modifyTap = new TapGestureRecognizer();
                // No CommandParameter is bound here, so ModifySensor gets no parameter from this
                // tap.
                modifyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ModifySensor", source: NfcList));
                modifyLabel.GestureRecognizers.Add(modifyTap);
                layout.Children.Add(modifyLabel);

                // The layout is wrapped in a ViewCell because a list's item template has to
                // produce a cell.
                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// Page resources win over application ones; if the key exists in neither, the application
        /// dictionary's indexer throws rather than returning null.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
