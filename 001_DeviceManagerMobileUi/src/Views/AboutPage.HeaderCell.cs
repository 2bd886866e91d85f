/*
 * Builds the list cell that shows a section header: a bold white label bound to the item's Header
 * value, placed in a padded three-column grid inside a stack layout. The font and background
 * colour are optional resources. GetStaticResource looks them up in the page's resources first,
 * then in the application's, and returns null when neither has the key, so the cell keeps its
 * default font or background.
 */
using System.Reactive.Linq;
using Acr.UserDialogs;
using DeviceManagerMobileUi.Controls;
using Xamarin.Forms;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// Builds the list cell that shows a section header.
        /// </summary>
        private ViewCell CreateHeaderCell()
        {
            var headerLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            // The type pattern fails on null or a non-string value, leaving the platform's default
            // font.
            if (GetStaticResource("BoldFont") is string boldFont)
            {
                headerLabel.FontFamily = boldFont;
            }
            // The path resolves against the cell's BindingContext, which is the list item.
            headerLabel.SetBinding(Label.TextProperty, "Header");
            Grid.SetColumn(headerLabel, 0);
            // The label spans columns 0–1 of the grid's three equal star columns, so it gets about
            // two thirds of the width left after the 15-unit padding.
            Grid.SetColumnSpan(headerLabel, 2);
            Grid.SetRow(headerLabel, 0);
            Grid.SetRowSpan(headerLabel, 2);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15),
                RowSpacing = 10,
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent
            };
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.Children.Add(headerLabel);

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(0)
            };
            // A missing or non-Colour entry leaves the layout's default background.
            if (GetStaticResource("ela_light_blue") is Color lightBlue)
            {
                headerLayout.BackgroundColor = lightBlue;
            }
            headerLayout.Children.Add(headerGrid);

            return new ViewCell { View = headerLayout };
        }

        private object GetStaticResource(string key)
        {
            // Page-level entries shadow application-level ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
