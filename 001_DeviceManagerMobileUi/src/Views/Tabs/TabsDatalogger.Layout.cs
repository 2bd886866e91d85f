/*
 * Builds the datalogger tab's whole visual tree in code: a tools section with a circular write
 * button and its caption, then a configuration section whose list picks a row template per item
 * through a TemplateSelector. Seven data templates are created once, given to the selector, and
 * also registered in the page's resources under string keys. The button colour, caption text, tap
 * command and list items all come from bindings without an explicit source, so they resolve
 * against the page's BindingContext once one supplying ConfigurationBackground, TextWrite,
 * WriteTagDatalogger and ItemsD is set. Fonts and the accent colour are read from application-wide
 * resources through AppResource.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using XFShapeView;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Views.Tabs
{
    /// <summary>
    /// Datalogger tab page
    /// </summary>
    public partial class TabsDatalogger : ContentPage
    {
        /// <summary>
        /// Assigned only inside BuildPage, so it is null until the constructor has run it.
        /// </summary>
        private ListView NfcListD;

        /// <summary>
        /// Builds the page layout
        /// </summary>
        private void BuildPage()
        {
            // Each DataTemplate keeps a reference to its load method and calls it to create a new
            // view whenever the list needs a cell of that kind.
            var customDatePicker = new DataTemplate(LoadDatePickerTemplate);
            var customTempCalib = new DataTemplate(LoadTempCalibTemplate);
            var customExpoPoly = new DataTemplate(LoadExpoPolyTemplate);
            var empty = new DataTemplate(LoadEmptyTemplate);
            var customSwitch = new DataTemplate(LoadSwitchTemplate);
            var customPicker = new DataTemplate(LoadPickerTemplate);
            var customHourPicker = new DataTemplate(LoadHourPickerTemplate);

            // Header, text, entry and sensor items all share the same empty template, so only
            // switch, picker, date, hour, temperature-calibration and polynomial/exponential items
            // get their own cell layout.
            var templateSelector = new TemplateSelector
            {
                CustomHeader = empty,
                CustomText = empty,
                CustomEntry = empty,
                CustomSwitch = customSwitch,
                CustomPicker = customPicker,
                CustomSensor = empty,
                CustomDate = customDatePicker,
                CustomTempCalib = customTempCalib,
                CustomPolyExpo = customExpoPoly,
                CustomHour = customHourPicker
            };

            // The same template instances go into the dictionary, so a lookup by key such as
            // "templateSelector" returns the very object the list uses.
            var resources = new ResourceDictionary
            {
                { "customDatePicker", customDatePicker },
                { "customTempCalib", customTempCalib },
                { "customExpoPoly", customExpoPoly },
                { "empty", empty },
                { "customSwitch", customSwitch },
                { "customPicker", customPicker },
                { "customHourPicker", customHourPicker },
                { "templateSelector", templateSelector }
            };

            Title = "Datalogger";
            // The tab icon is set only on iOS; other platforms get no icon from this method.
            if (Device.RuntimePlatform == Device.iOS)
                Icon = "datalogger.png";
            // Assigning Resources replaces the whole page dictionary instead of merging into an
            // existing one.
            Resources = resources;

            var regularFont = (string)AppResource("RegularFont");
            var lightBlue = (Color)AppResource("ela_light_blue");

            // Tools header
            var toolsHeader = new StackLayout();
            // The header text comes from calling the markup extension directly in code with a null
            // service provider, and the result is cast to string.
            toolsHeader.Children.Add(new Label
            {
                Margin = new Thickness(10, 20, 10, 0),
                Text = (string)new TranslateExtension { Text = "TxtTools" }.ProvideValue(null),
                TextColor = Color.Black,
                FontFamily = regularFont,
                FontSize = 20
            });
            // The right margin of 140 keeps the underline shorter than the header row.
            toolsHeader.Children.Add(new BoxView
            {
                BackgroundColor = lightBlue,
                Margin = new Thickness(10, 0, 140, 0),
                HeightRequest = 2
            });

            // Write button
            var writeButton = new ShapeView
            {
                HorizontalOptions = LayoutOptions.Start,
                ShapeType = ShapeType.Circle,
                Margin = new Thickness(-10, 0, 0, 0),
                HeightRequest = 100,
                WidthRequest = 100,
                BorderWidth = 2f,
                BorderColor = lightBlue,
                Content = new Label
                {
                    Text = "\uF044",
                    FontFamily = (string)AppResource("FontAwesomeRegular"),
                    FontSize = 20,
                    TextColor = lightBlue,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                }
            };
            // Only the fill colour is bound; the border and glyph stay in the fixed accent colour.
            writeButton.SetBinding(ShapeView.ColorProperty, "ConfigurationBackground");

            // The bound WriteTagDatalogger command runs through this recognizer, while the second
            // one raises Tap_Write, so a single tap on the button triggers both.
            var writeCommandTap = new TapGestureRecognizer();
            writeCommandTap.SetBinding(TapGestureRecognizer.CommandProperty, "WriteTagDatalogger");
            writeButton.GestureRecognizers.Add(writeCommandTap);

            var writeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            writeTap.Tapped += Tap_Write;
            writeButton.GestureRecognizers.Add(writeTap);

            var writeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = regularFont,
                FontSize = 10,
                TextColor = Color.Black,
                Margin = new Thickness(-10, -5, 0, 0)
            };
            // The caption under the button shows whatever TextWrite holds, and stays empty until
            // the binding resolves.
            writeLabel.SetBinding(Label.TextProperty, "TextWrite");

            var writeStack = new StackLayout();
            writeStack.Children.Add(writeButton);
            writeStack.Children.Add(writeLabel);

            var toolsRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            toolsRow.Children.Add(writeStack);

            // Configuration header
            var configurationHeader = new StackLayout();
            Grid.SetRow(configurationHeader, 0);
            configurationHeader.Children.Add(new Label
            {
                Margin = new Thickness(10, 10, 10, 0),
                Text = (string)new TranslateExtension { Text = "TxtConfiguration" }.ProvideValue(null),
                TextColor = Color.Black,
                FontFamily = regularFont,
                FontSize = 20
            });
            configurationHeader.Children.Add(new BoxView
            {
                BackgroundColor = lightBlue,
                Margin = new Thickness(10, 0, 140, 0),
                HeightRequest = 2
            });

            // Configuration list
            NfcListD = new ListView
            {
                StyleId = "NfcListD",
                ItemTemplate = templateSelector,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsPullToRefreshEnabled = false
            };
            // Because the binding is two-way, a new collection assigned to the list's ItemsSource
            // is also pushed back to ItemsD on the binding context.
            NfcListD.SetBinding(ListView.ItemsSourceProperty, "ItemsD", BindingMode.TwoWay);

            var listStack = new StackLayout();
            listStack.Children.Add(NfcListD);

            // Children stack top to bottom in the order added, so the configuration list always
            // comes after the write button.
            var root = new StackLayout();
            root.Children.Add(toolsHeader);
            root.Children.Add(toolsRow);
            root.Children.Add(configurationHeader);
            root.Children.Add(listStack);

            // Setting Content swaps out any previous tree, so running BuildPage again rebuilds
            // every view and points NfcListD at a new ListView.
            Content = root;
        }

        private static object AppResource(string key)
        {
            // The indexer throws KeyNotFoundException for a missing key, and the callers' casts
            // throw if the stored value has another type.
            return Application.Current.Resources[key];
        }
    }
}
