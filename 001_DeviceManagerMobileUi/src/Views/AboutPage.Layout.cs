/*
 * Builds the About page's visual tree in code: a page-level resource dictionary holding the list
 * templates, a logo and two title labels, then a scrolling body with translated section headers,
 * bullet lines, tappable contact links and a list bound to "Items". Small helpers build the
 * repeated pieces, translate keys and look up resources first on the page and then on the
 * application.
 */
using System;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    // Builds the whole page in code; nothing is loaded from XAML (the constructor is in AboutPage.cs).
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// The templates are registered first because the selector below reads them back through
        /// FindResource, which would throw if they were added later.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("customHeader", new DataTemplate(CreateHeaderCell));
            resources.Add("customText", new DataTemplate(new VersionCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate));
            resources.Add("templateSelectorFirm", new TemplateSelectorFirm
            {
                CustomHeader = (DataTemplate)FindResource("customHeader"),
                CustomText = (DataTemplate)FindResource("customText")
            });

            Title = Translate("TitleAbout");

            var root = new StackLayout();

            root.Children.Add(new Image
            {
                Source = (ImageSource)FindResource("LogoApp"),
                HeightRequest = 150d,
                WidthRequest = 150d,
                Margin = new Thickness(40d, 10d, 40d, 40d)
            });

            root.Children.Add(new Label
            {
                Text = (string)FindResource("FirstName"),
                FontSize = 30d,
                Margin = new Thickness(0d, -40d, 0d, 0d),
                FontFamily = (string)FindResource("RegularFont"),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Black
            });

            root.Children.Add(new Label
            {
                Text = (string)FindResource("NameApp"),
                Margin = new Thickness(0d, -10d, 0d, 0d),
                FontSize = 20d,
                FontFamily = (string)FindResource("LightFont"),
                TextColor = (Color)FindResource("ela_light_blue"),
                HorizontalOptions = LayoutOptions.Center
            });

            var body = new StackLayout();

            body.Children.Add(CreateSectionHeader("TxtFonctionnalities"));

            body.Children.Add(new Label
            {
                Text = Translate("TxtFunctionWrap"),
                TextColor = Color.Black,
                FontFamily = (string)FindResource("RegularFont"),
                Margin = new Thickness(10d, 10d, 10d, 0d),
                FontSize = 14d
            });

            body.Children.Add(CreateBulletLine("TextPuce1"));
            body.Children.Add(CreateBulletLine("TextPuce2"));
            body.Children.Add(CreateBulletLine("TextPuce3"));

            body.Children.Add(CreateSectionHeader("TxtContactUs"));

            body.Children.Add(new Label
            {
                IsVisible = (bool)FindResource("Features"),
                Text = "Mail :",
                TextColor = Color.Black,
                FontFamily = (string)FindResource("RegularFont"),
                Margin = new Thickness(10d, 10d, 10d, 0d),
                FontSize = 14d
            });

            var mailLabel = CreateLinkLabel("MailSupport", "OpenBasicMail");
            mailLabel.IsVisible = (bool)FindResource("Features");
            body.Children.Add(mailLabel);

            body.Children.Add(new Label
            {
                Text = "Website :",
                TextColor = Color.Black,
                FontFamily = (string)FindResource("RegularFont"),
                Margin = new Thickness(10d, 10d, 10d, 0d),
                FontSize = 14d
            });

            body.Children.Add(CreateLinkLabel("WebsiteUrl", "OpenBasicWebsite"));

            body.Children.Add(CreateSectionHeader("TxtCompatibleFirm"));

            var firmList = new ListView
            {
                Margin = new Thickness(10d, 20d, 10d, 0d),
                ItemTemplate = (DataTemplate)FindResource("templateSelectorFirm"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsPullToRefreshEnabled = false
            };
            firmList.SetBinding(ListView.ItemsSourceProperty, new Binding("Items"));
            body.Children.Add(firmList);

            root.Children.Add(new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = body
            });

            Content = root;
        }

        /// <summary>
        /// The header is a translated label over a 2-unit-high coloured rule; the 140 right margin
        /// keeps the rule shorter than the text row.
        /// </summary>
        private StackLayout CreateSectionHeader(string textKey)
        {
            var header = new StackLayout();

            header.Children.Add(new Label
            {
                Margin = new Thickness(10d, 20d, 10d, 0d),
                Text = Translate(textKey),
                TextColor = Color.Black,
                FontFamily = (string)FindResource("RegularFont"),
                FontSize = 20d
            });

            header.Children.Add(new BoxView
            {
                BackgroundColor = (Color)FindResource("ela_light_blue"),
                Margin = new Thickness(10d, 0d, 140d, 0d),
                HeightRequest = 2d
            });

            return header;
        }

        /// <summary>
        /// Both children align to Start, so a label that wraps onto several lines keeps the icon
        /// beside its first line, while StartAndExpand gives the label the remaining width.
        /// </summary>
        private StackLayout CreateBulletLine(string textKey)
        {
            var line = new StackLayout { Orientation = StackOrientation.Horizontal };

            line.Children.Add(new Image
            {
                Source = (ImageSource)FindResource("PictoApp"),
                HeightRequest = 20d,
                WidthRequest = 20d,
                Margin = new Thickness(30d, 10d, 10d, 0d),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            });

            line.Children.Add(new Label
            {
                Text = Translate(textKey),
                FontSize = 14d,
                Margin = new Thickness(0d, 10d, 10d, 0d),
                VerticalOptions = LayoutOptions.Start,
                FontFamily = (string)FindResource("RegularFont"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black
            });

            return line;
        }

        private Label CreateLinkLabel(string textResourceKey, string commandPath)
        {
            var label = new Label
            {
                Text = (string)FindResource(textResourceKey),
                TextColor = (Color)FindResource("ela_light_blue"),
                FontFamily = (string)FindResource("BoldFont"),
                Margin = new Thickness(10d, 10d, 10d, 0d),
                TextDecorations = TextDecorations.Underline,
                FontSize = 14d
            };

            var tap = new TapGestureRecognizer();
            // The command is bound by path, so it resolves against the page's BindingContext; if
            // that context lacks the property, tapping does nothing.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
            label.GestureRecognizers.Add(tap);

            return label;
        }

        private static string Translate(string key)
        {
            // Calls the markup extension directly with a null service provider, outside any XAML
            // parsing.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private object FindResource(string key)
        {
            // Page resources win over application resources with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // An unknown key throws rather than returning null, so a missing resource stops the
            // page from being built.
            throw new ArgumentException($"Resource '{key}' not found", nameof(key));
        }
    }
}
