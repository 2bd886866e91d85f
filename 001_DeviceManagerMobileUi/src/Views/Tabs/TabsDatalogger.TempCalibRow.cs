/*
 * Builds the list-row template for temperature calibration entries on the datalogger tab in code
 * rather than XAML. CreateTempCalibTemplate returns a DataTemplate that produces a ViewCell with
 * three parts: the property name with an icon button, the bound calibration value, and a
 * translated modify-temperature line with its own icon button. Both buttons come from
 * CreateIconButton, and all fonts and colours are looked up through GetResource. Commands are
 * bound through NfcListD's BindingContext instead of the row's, so taps reach the list's view
 * model while each row keeps its own item.
 */
using System;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger : ContentPage
    {
        #region Private method
        private DataTemplate CreateTempCalibTemplate()
        {
            // The factory lambda runs for each cell the list creates, so every row gets its own
            // labels, buttons and gesture recognizers.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(0)
                };

                // Property name with help / write button
                var propertyGrid = new Grid();
                // Star widths are proportional: 0.4 and 0.3 give the name column 4/7 of the width
                // and the button column 3/7.
                propertyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                propertyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                var label = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontFamily = (string)GetResource("BoldFont"),
                    FontSize = 15
                };
                Grid.SetColumn(label, 0);
                label.SetBinding(Label.TextProperty, "PropertieName");
                propertyGrid.Children.Add(label);

                var helpButton = CreateIconButton("\uF128");
                var helpTap = new TapGestureRecognizer();
                // Using NfcListD as the source resolves HelpTapped on the list's view model rather
                // than the row item. The parameter is the label's displayed text, so the command
                // receives the property name.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcListD));
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
                helpButton.GestureRecognizers.Add(helpTap);
                // This second recognizer sits on the same button, so a single tap both runs the
                // HelpTapped command and raises Tap_Write.
                var writeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                writeTap.Tapped += Tap_Write;
                helpButton.GestureRecognizers.Add(writeTap);

                var helpHolder = new StackLayout { Margin = new Thickness(0) };
                Grid.SetColumn(helpHolder, 1);
                helpHolder.Children.Add(helpButton);
                propertyGrid.Children.Add(helpHolder);
                layout.Children.Add(propertyGrid);

                // Calibration value
                var calibLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    TextColor = Color.Black,
                    FontFamily = (string)GetResource("RegularFont"),
                    FontSize = 15
                };
                Grid.SetColumn(calibLabel, 1);
                calibLabel.SetBinding(Label.TextProperty, "PropertieCalibSensor");
                layout.Children.Add(calibLabel);

                // Modify temperature
                var tempGrid = new Grid();
                tempGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                tempGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                // The translated text is fetched once, when the cell is built, by calling the
                // markup extension directly with no service provider.
                var tempLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = new TranslateExtension { Text = "TxtModifyTemp" }.ProvideValue(null) as string,
                    TextColor = Color.Black,
                    FontFamily = (string)GetResource("RegularFont"),
                    FontSize = 15
                };
                Grid.SetColumn(tempLabel, 0);
                tempGrid.Children.Add(tempLabel);

                var modifyButton = CreateIconButton("\uF044");
                var modifyTap = new TapGestureRecognizer();
                // ModifyTemp is reached through NfcListD the same way, and no command parameter is
                // bound for it.
                modifyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ModifyTemp", source: NfcListD));
                modifyButton.GestureRecognizers.Add(modifyTap);

                var modifyHolder = new StackLayout { Margin = new Thickness(0) };
                Grid.SetColumn(modifyHolder, 1);
                modifyHolder.Children.Add(modifyButton);
                tempGrid.Children.Add(modifyHolder);
                layout.Children.Add(tempGrid);

                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// Wraps a glyph drawn in the FontAwesomeSolid font inside a 30 by 30 circle. Both the
        /// glyph and the 2-unit border use the ela_light_blue colour resource.
        /// </summary>
        private ShapeView CreateIconButton(string glyph)
        {
            var icon = new Label
            {
                Text = glyph,
                FontFamily = (string)GetResource("FontAwesomeSolid"),
                FontSize = 15,
                TextColor = (Color)GetResource("ela_light_blue"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            return new ShapeView
            {
                Margin = new Thickness(0, 5, 0, 0),
                ShapeType = ShapeType.Circle,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                WidthRequest = 30,
                BorderWidth = 2f,
                BorderColor = (Color)GetResource("ela_light_blue"),
                Content = icon
            };
        }

        /// <summary>
        /// Checks the page's own Resources first and falls back to Application.Current.Resources.
        /// The dictionary indexer throws KeyNotFoundException if the key is in neither. Callers
        /// cast the result directly, so a resource of the wrong type fails with
        /// InvalidCastException.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }
        #endregion
    }
}
