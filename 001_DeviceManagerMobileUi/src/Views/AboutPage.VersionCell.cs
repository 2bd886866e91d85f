/*
 * Builds one list row for the About page: a horizontal stack with a 20×20 icon and a label bound
 * to FirmVersion. Icon and font are looked up by key, first in parentValues in array order, then
 * in Application.Current. If no source holds a key, a KeyNotFoundException is thrown.
 */
using DeviceManagerMobileUi.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace DeviceManagerMobileUi.Views
{   
    public partial class AboutPage : ContentPage
    {
        private sealed partial class VersionCellTemplate
        {
            // The page (and what else holds resources above the cell), searched by FindResource.
            internal object[] parentValues;

            /// <summary>
            /// Returns a new ViewCell on each call. The label text is filled in once Xamarin.Forms
            /// assigns the cell's binding context.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();
                var cell = new ViewCell();
                layout.Orientation = StackOrientation.Horizontal;
                var image = new Image();
                // The cast is direct, so a resource of another type under this key throws
                // InvalidCastException.
                image.Source = (ImageSource)FindResource("PictoApp");
                image.HeightRequest = 20;
                image.WidthRequest = 20;
                image.Margin = new Thickness(10, 10, 10, 0);
                image.VerticalOptions = LayoutOptions.Start;
                image.HorizontalOptions = LayoutOptions.Start;
                layout.Children.Add(image);
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding("FirmVersion"));
                label.FontSize = 15;
                label.Margin = new Thickness(0, 10, 10, 0);
                label.VerticalOptions = LayoutOptions.Start;
                label.FontFamily = (string)FindResource("RegularFont");
                // StartAndExpand lets the label take the row width left after the fixed-size icon.
                label.HorizontalOptions = LayoutOptions.StartAndExpand;
                label.TextColor = Color.Black;
                layout.Children.Add(label);
                cell.View = layout;
                return cell;
            }

            /// <summary>
            /// The first match wins, so earlier parentValues entries shadow later ones and the
            /// application dictionary.
            /// </summary>
            object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Each entry may be an element or an Application, so both checks run per
                        // entry.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                        if (parent is Application application && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
                            return applicationValue;
                    }
                }
                // This is the fallback when parentValues is null or no entry holds the key.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var currentValue))
                    return currentValue;
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
