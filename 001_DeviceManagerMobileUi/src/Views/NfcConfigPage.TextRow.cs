/*
 * Builds, in code, the visual cell for one text row of the NFC configuration list. Each row shows
 * a bold name and a circular help button side by side in a grid, with the value read shown beneath
 * them. LoadDataTemplate creates a fresh cell tree on each call. It binds the labels and row
 * visibility to the row item's properties, while the help command binds to the list's own binding
 * context. Fonts and colours come through FindResource, which checks the owning page's resources
 * before the application's.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        private sealed partial class TextRowTemplate
        {
            /// <summary>
            /// Owning page. It must be set before LoadDataTemplate runs, because resources, the
            /// list and the write handler are all reached through it.
            /// </summary>
            internal NfcConfigPage root;

            /// <summary>
            /// Returns a new ViewCell on each call, so every row gets its own controls. The row
            /// item arrives later as the cell's binding context.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                // A separate name scope for each cell keeps the "label" name unique within its row
                // instead of clashing across rows.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                var nameLabel = new Label();
                ((INameScope)nameScope).RegisterName("label", nameLabel);
                // StyleId takes the registered name only when nothing has set it already.
                if (nameLabel.StyleId == null)
                {
                    nameLabel.StyleId = "label";
                }

                var container = new StackLayout();
                container.Margin = new Thickness(10, 0, 10, 0);
                container.Padding = new Thickness(0);
                // Bound to the item's IsVisible so a row can be hidden without removing it from
                // the list.
                container.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible"));

                var grid = new Grid();
                // Star widths are relative, so 0.4 and 0.3 split the row 4:3. On a 350-unit row,
                // the name column gets 200 and the help column 150.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                Grid.SetColumn(nameLabel, 0);
                nameLabel.Margin = new Thickness(10, 0, 0, 0);
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                nameLabel.SetBinding(Label.TextProperty, new Binding("PropertieName"));
                nameLabel.TextColor = Color.Black;
                // Throws KeyNotFoundException if the key is in neither dictionary, and
                // InvalidCastException if the value found is not a string.
                nameLabel.FontFamily = (string)FindResource("BoldFont");
                nameLabel.FontSize = 15;
                grid.Children.Add(nameLabel);

                var helpArea = new StackLayout();
                Grid.SetColumn(helpArea, 1);
                helpArea.Margin = new Thickness(0, 0, 0, 0);

                var helpButton = new ShapeView();
                helpButton.Margin = new Thickness(0, 5, 0, 0);
                helpButton.ShapeType = ShapeType.Circle;
                helpButton.VerticalOptions = LayoutOptions.Center;
                helpButton.HorizontalOptions = LayoutOptions.End;
                helpButton.HeightRequest = 30;
                helpButton.WidthRequest = 30;
                helpButton.BorderWidth = 2f;
                helpButton.BorderColor = (Color)FindResource("ela_light_blue");

                var helpIcon = new Label();
                helpIcon.Text = "\uF128";
                helpIcon.FontFamily = (string)FindResource("FontAwesomeSolid");
                helpIcon.FontSize = 15;
                helpIcon.TextColor = (Color)FindResource("ela_light_blue");
                helpIcon.HorizontalOptions = LayoutOptions.Center;
                helpIcon.VerticalOptions = LayoutOptions.Center;
                helpButton.Content = helpIcon;

                var helpTap = new TapGestureRecognizer();
                // The binding path starts at the list, so the command is taken from the list's
                // binding context rather than from the row item.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.HelpTapped", source: root.NfcList));
                // The parameter is the name label's displayed text, so the command receives this
                // row's property name.
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                    new Binding("Text", source: nameLabel));
                helpButton.GestureRecognizers.Add(helpTap);

                // A second recognizer on the same shape also sends taps to the page's Tap_Write
                // handler.
                var writeTap = new TapGestureRecognizer();
                writeTap.Tapped += new EventHandler(root.Tap_Write);
                writeTap.NumberOfTapsRequired = 1;
                helpButton.GestureRecognizers.Add(writeTap);

                helpArea.Children.Add(helpButton);
                grid.Children.Add(helpArea);
                container.Children.Add(grid);

                var valueLabel = new Label();
                Grid.SetColumn(valueLabel, 1);
                valueLabel.Margin = new Thickness(10, 0, 0, 0);
                valueLabel.SetBinding(Label.TextProperty, new Binding("PropertieValueRead"));
                valueLabel.TextColor = Color.Black;
                valueLabel.FontFamily = (string)FindResource("RegularFont");
                valueLabel.FontSize = 15;
                container.Children.Add(valueLabel);

                cell.View = container;
                return cell;
            }

            /// <summary>
            /// Checks page resources first, so a page-level key overrides an application-level key
            /// of the same name. If neither dictionary holds the key, the exception message names
            /// it.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
