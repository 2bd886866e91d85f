/*
 * Builds the template for list header rows: each row is a ViewCell holding a light-blue stack that
 * wraps a grid whose bold white label shows the bound item's Header text.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : Xamarin.Forms.TabbedPage
    {
        private DataTemplate CreateHeaderTemplate()
        {
            // The factory runs once per cell created, so every header gets its own view tree, and
            // both resource keys are looked up then and must exist in the application resources.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var layout = new StackLayout() { Margin = 10, Padding = 0, BackgroundColor = (Color)Application.Current.Resources["ela_light_blue"] };
                // Three equal star columns split the width into thirds, and the single Auto row
                // sizes to the label's height.
                var grid = new Grid() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = 15, RowSpacing = 10, Margin = 0, BackgroundColor = Color.Transparent, ColumnDefinitions = { new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = { new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) } } };
                Label header = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 15,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = (string) Application.Current.Resources["BoldFont"],
                    TextColor = Color.White

                };
                Grid.SetColumn(header, 0);
                // Spanning two of three columns gives the header two thirds of the width, leaving
                // the third column empty.
                Grid.SetColumnSpan(header, 2);
                Grid.SetRow(header, 0);
                Grid.SetRowSpan(header, 2);
                // The path resolves against the cell's BindingContext, the header item of each
                // group.
                header.SetBinding(Label.TextProperty, "Header");
                grid.Children.Add(header);
                layout.Children.Add(grid);
                cell.View = layout;

                return cell;
            });
        }
    }
}
