/*
 * Builds a three-tab page entirely in code: a raw data grid, a graph and a set of export options,
 * added in that tab order. Every data-bearing control binds by property name to the page's
 * inherited binding context, so the text, items and button commands come from there. Small static
 * helpers create the repeated pieces, and each reads fonts, colours and images from the
 * application's resource dictionary.
 */
using Xamarin.Forms;
using Xamarin.Forms.DataGrid;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Views.Custom;

namespace DeviceManagerMobileUi.Views
{
    public partial class DataloggerAlonePage : TabbedPage
    {
        /// <summary>
        /// The raw data grid (its columns are set by buildDatagrid) and the file name entry of the
        /// export tab; both are built below.
        /// </summary>
        private DataGrid DataGridTemplate;
        private Entry EntryFileName;

        /// <summary>
        /// The tabs appear in the order they are added to Children, so moving a block changes their
        /// order. The grid's columns are not defined here.
        /// </summary>
        private void InitializeComponent()
        {
            Title = Translate("CalibReport");

            // Raw data tab
            var rawDataPage = new ContentPage { Title = Translate("TitleRawDataDatalogger") };
            if (Device.RuntimePlatform == Device.iOS)
            {
                rawDataPage.Icon = "table.png";
            }

            var rawDataContent = new StackLayout();
            rawDataContent.Children.Add(CreateSectionHeader(Translate("TitleDataReceive")));

            var dataLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            var captionLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            captionLayout.Children.Add(new Image
            {
                Source = ImageSource.FromFile("ela_round.png"),
                HeightRequest = 20,
                WidthRequest = 20,
                Margin = new Thickness(10, 10, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
            });
            captionLayout.Children.Add(new Label
            {
                Text = Translate("CalibReport"),
                FontSize = 15,
                Margin = new Thickness(0, 10, 10, 0),
                VerticalOptions = LayoutOptions.Center,
                FontFamily = GetResource<string>("RegularFont"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black,
            });
            dataLayout.Children.Add(captionLayout);

            DataGridTemplate = new DataGrid
            {
                Margin = new Thickness(10, 10, 10, 0),
            };
            DataGridTemplate.StyleId = "DataGridTemplate";
            DataGridTemplate.SetBinding(DataGrid.ItemsSourceProperty, "Data");
            DataGridTemplate.SetValue(DataGrid.RowHeightProperty, 35);
            DataGridTemplate.SetValue(DataGrid.HeaderHeightProperty, 50);
            DataGridTemplate.SetValue(DataGrid.BorderColorProperty, Color.FromHex("#CCCCCC"));
            DataGridTemplate.SetValue(DataGrid.HeaderBackgroundProperty, Color.FromHex("#E0E6F8"));
            DataGridTemplate.SetBinding(DataGrid.IsRefreshingProperty, "IsRefresh");
            DataGridTemplate.FontFamily = GetResource<string>("RegularFont");
            DataGridTemplate.HeaderTextColor = Color.Black;
            DataGridTemplate.HeaderFontSize = new OnIdiom<double> { Tablet = 15, Phone = 13 };
            DataGridTemplate.SetValue(DataGrid.RowsBackgroundColorPaletteProperty, new PaletteCollection
            {
                Color.FromHex("#F2F2F2"),
                Color.White,
            });
            dataLayout.Children.Add(DataGridTemplate);

            rawDataContent.Children.Add(dataLayout);
            rawDataPage.Content = rawDataContent;
            Children.Add(rawDataPage);

            // Graphic tab
            var graphicPage = new ContentPage { Title = Translate("TitleGraphicDatalogger") };
            if (Device.RuntimePlatform == Device.iOS)
            {
                graphicPage.Icon = "datalogger.png";
            }

            var graphicScroll = new ScrollView { Orientation = ScrollOrientation.Both };
            var graphicContent = new StackLayout();
            graphicContent.Children.Add(CreateSectionHeader(Translate("TitleDataReceive")));
            var graph = new CustomGraph();
            graph.SetBinding(CustomGraph.DataProperty, "DataReport");
            graphicContent.Children.Add(graph);
            graphicScroll.Content = graphicContent;
            graphicPage.Content = graphicScroll;
            Children.Add(graphicPage);

            // Export tab
            var exportPage = new ContentPage { Title = "Export" };
            if (Device.RuntimePlatform == Device.iOS)
            {
                exportPage.Icon = "export.png";
            }

            var exportScroll = new ScrollView();
            var exportContent = new StackLayout();
            exportContent.Children.Add(CreateSectionHeader(Translate("ExportMyTag")));

            var tagLayout = new StackLayout
            {
                Margin = new Thickness(0, 20, 10, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            tagLayout.Children.Add(new Image
            {
                Source = GetResource<ImageSource>("PictoApp"),
                HeightRequest = 80,
                WidthRequest = 80,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            });
            var tagInfoLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(20, 10, 0, 0),
            };
            tagInfoLayout.Children.Add(CreateBoundLabel("LabelTagName", 15));
            tagInfoLayout.Children.Add(CreateBoundLabel("LabelTagFormat", 12));
            tagInfoLayout.Children.Add(CreateBoundLabel("LabelFirm", 12));
            tagLayout.Children.Add(tagInfoLayout);
            exportContent.Children.Add(tagLayout);

            exportContent.Children.Add(CreateSectionHeader(Translate("ValidOptions")));

            var formatLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            formatLayout.Children.Add(CreateOptionIcon());
            formatLayout.Children.Add(CreateOptionLabel(Translate("ExportFormat")));
            var formatPicker = new Picker { WidthRequest = 100 };
            formatPicker.SetBinding(Picker.ItemsSourceProperty, "ListFormatSource");
            formatPicker.SetBinding(Picker.SelectedItemProperty, "SelectedItemFormat");
            formatPicker.SelectedIndex = 0;
            formatPicker.FontSize = 14;
            formatPicker.Margin = new Thickness(0, -8, 10, 0);
            formatLayout.Children.Add(formatPicker);
            exportContent.Children.Add(formatLayout);

            var fileNameLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            fileNameLayout.Children.Add(CreateOptionIcon());
            fileNameLayout.Children.Add(CreateOptionLabel(Translate("ExportFileName")));
            EntryFileName = new Entry
            {
                FontSize = 14,
                FontFamily = GetResource<string>("RegularFont"),
                TextColor = Color.Black,
                Margin = new Thickness(0, -16, 10, 0),
            };
            EntryFileName.StyleId = "EntryFileName";
            EntryFileName.SetBinding(Entry.TextProperty, "EntryFileName");
            fileNameLayout.Children.Add(EntryFileName);
            exportContent.Children.Add(fileNameLayout);

            var exportTargetLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            exportTargetLayout.Children.Add(CreateOptionIcon());
            exportTargetLayout.Children.Add(CreateOptionLabel("Export"));
            var exportPicker = new Picker();
            exportPicker.SetBinding(Picker.ItemsSourceProperty, "ListExportSource");
            exportPicker.WidthRequest = 100;
            exportPicker.TextColor = Color.Black;
            exportPicker.SetBinding(Picker.SelectedItemProperty, "SelectedItemExport");
            exportPicker.SelectedIndex = 0;
            exportPicker.FontSize = 14;
            exportPicker.Margin = new Thickness(0, -8, 10, 0);
            exportTargetLayout.Children.Add(exportPicker);
            exportContent.Children.Add(exportTargetLayout);

            var buttonLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            buttonLayout.Children.Add(CreateActionButton("Export", new Thickness(0, 20, 0, 0), "ExportData"));
            buttonLayout.Children.Add(CreateActionButton(Translate("ExportListFile"), new Thickness(0, 10, 0, 0), "OpenFileList"));
            exportContent.Children.Add(buttonLayout);

            exportScroll.Content = exportContent;
            exportPage.Content = exportScroll;
            Children.Add(exportPage);
        }

        private static StackLayout CreateSectionHeader(string text)
        {
            // Stacks the title label above a 2-unit accent line. The line's right margin of 140
            // keeps it shorter than the full row.
            var header = new StackLayout();
            header.Children.Add(new Label
            {
                Margin = new Thickness(10, 20, 10, 0),
                Text = text,
                TextColor = Color.Black,
                FontFamily = GetResource<string>("RegularFont"),
                FontSize = 20,
            });
            header.Children.Add(new BoxView
            {
                BackgroundColor = GetResource<Color>("ela_light_blue"),
                Margin = new Thickness(10, 0, 140, 0),
                HeightRequest = 2,
            });
            return header;
        }

        private static Label CreateBoundLabel(string path, double fontSize)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontFamily = GetResource<string>("RegularFont"),
                FontSize = fontSize,
            };
            // The path is resolved against the binding context the label inherits from the page.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static Image CreateOptionIcon()
        {
            // The left margin of 30 indents each option row under its section header.
            return new Image
            {
                Source = GetResource<ImageSource>("PictoApp"),
                HeightRequest = 20,
                WidthRequest = 20,
                Margin = new Thickness(30, 10, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
            };
        }

        private static Label CreateOptionLabel(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 14,
                Margin = new Thickness(0, 10, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                FontFamily = GetResource<string>("RegularFont"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black,
            };
        }

        private static Button CreateActionButton(string text, Thickness margin, string commandPath)
        {
            var button = new Button
            {
                Margin = margin,
                Text = text,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Black,
                WidthRequest = 250,
                CornerRadius = 30,
                BorderColor = GetResource<Color>("ela_light_blue"),
                BackgroundColor = GetResource<Color>("ela_light_blue_opac"),
                BorderWidth = 2,
            };
            // The command comes only from the bound path. The plain "Export" text passed in is not
            // translated.
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        private static string Translate(string key)
        {
            // The extension is called with no service provider and its result is cast to string.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            if (!Application.Current.Resources.TryGetValue(key, out var value))
            {
                // A missing key gives default(T) instead of throwing, for example null for a font
                // name.
                return default(T);
            }
            if (value is OnPlatform<T> platformValue)
            {
                // Uses OnPlatform's implicit conversion to get the value for the current platform.
                return platformValue;
            }
            // Throws InvalidCastException if the stored value is neither T nor OnPlatform<T>.
            return (T)value;
        }
    }
}
