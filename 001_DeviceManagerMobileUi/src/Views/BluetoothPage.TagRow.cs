/*
 * Builds the row template for the Bluetooth page's tag list. Each row is a padded four-column grid
 * holding a bound tag name, a bound signal-strength value and a right arrow, with a single-tap
 * recognizer that forwards to ItemTapped. The name label is also registered under "label" in a
 * name scope attached to the row's cell.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms.DataGrid;

namespace DeviceManagerMobileUi.Views
{
	public partial class BluetoothPage : TabbedPage
	{
        private DataTemplate CreateTagTemplate()
        {
            // The factory runs once per created row, so each cell gets its own grid, recognizer
            // and name scope rather than sharing views.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(10, 0, 10, 0)
                };
                // Star widths split the row 3:1:1:1 after padding; a 320-unit row leaves 300,
                // giving the name 150 and each other column 50.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += ItemTapped;
                grid.GestureRecognizers.Add(tap);

                var label = new Label
                {
                    StyleId = "label",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.Black
                };
                label.SetBinding(Label.TextProperty, "TagName");
                Grid.SetColumn(label, 0);
                grid.Children.Add(label);

                var rssiLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 30, 0),
                    TextColor = Color.Black
                };
                // Column 2 is left empty, so the signal value and the arrow in column 3 are kept
                // apart.
                rssiLabel.SetBinding(Label.TextProperty, "TagRssi");
                Grid.SetColumn(rssiLabel, 1);
                grid.Children.Add(rssiLabel);

                var arrow = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    Source = ImageSource.FromFile("arrow_right.png"),
                    HeightRequest = 50,
                    VerticalOptions = LayoutOptions.Center,
                    Scale = 0.5
                };
                Grid.SetColumn(arrow, 3);
                grid.Children.Add(arrow);

                var cell = new ViewCell { View = grid };
                // A fresh scope per cell keeps the name "label" unique to that row.
                var scope = new NameScope();
                NameScope.SetNameScope(cell, scope);
                ((INameScope)scope).RegisterName("label", label);
                return cell;
            });
        }
    }
}
