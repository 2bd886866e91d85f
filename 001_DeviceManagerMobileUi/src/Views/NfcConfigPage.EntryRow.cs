/*
 * Builds the row template for the NFC property list. Each row is a ViewCell whose visibility
 * follows the item's IsVisible. The top line shows the item's PropertieName beside a round help
 * button, and an Entry below edits PropertieValue. The help button's command comes from the list's
 * view model, not from the row item. FindStaticResource supplies fonts and colors from the page's
 * resources first and the application's second.
 */
using DeviceManagerMobileUi.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        //生成页面
        private DataTemplate CreateEntryTemplate()
        {
            //加载列表模板
            return new DataTemplate(() =>
            {
                //行
                ViewCell cell = new ViewCell();
                // Each cell gets its own name scope, so the name "label" is registered once per
                // row instead of clashing across rows.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                Label label = new Label();
                ((INameScope)nameScope).RegisterName("label", label);
                // StyleId is filled in only when nothing has set it yet.
                if (label.StyleId == null)
                {
                    label.StyleId = "label";
                }
                StackLayout rowLayout = new StackLayout { Margin = new Thickness(10, 0, 10, 0), Padding = new Thickness(0) };
                rowLayout.SetBinding(StackLayout.IsVisibleProperty, new Binding("IsVisible"));
                Grid grid = new Grid();
                // Star widths are relative. 0.4 and 0.3 split the row 4:3, so a 700-unit-wide grid
                // gives 400 to the label and 300 to the help area.
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(0.4, GridUnitType.Star)
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(0.3, GridUnitType.Star)
                });

                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(10, 0, 0, 0);
                label.VerticalTextAlignment = TextAlignment.Center;
                label.SetBinding(Label.TextProperty, new Binding("PropertieName"));
                label.TextColor = Color.Black;
                label.FontFamily = (string)FindStaticResource("BoldFont");
                label.FontSize = 15;
                grid.Children.Add(label);

                StackLayout helpArea = new StackLayout();
                Grid.SetColumn(helpArea, 1);
                helpArea.Margin = new Thickness(0, 0, 0, 0);

                ShapeView button = new ShapeView();
                button.Margin = new Thickness(0, 5, 0, 0);
                button.ShapeType = ShapeType.Circle;
                button.VerticalOptions = LayoutOptions.Center;
                button.HorizontalOptions = LayoutOptions.End;
                button.HeightRequest = 30;
                button.WidthRequest = 30;
                button.BorderWidth = 2;
                button.BorderColor = (Color)FindStaticResource("ela_light_blue");

                Label buttonText = new Label { Text = "\uF128" };
                buttonText.FontFamily = (string)FindStaticResource("FontAwesomeSolid");
                buttonText.FontSize = 15;
                buttonText.TextColor = (Color)FindStaticResource("ela_light_blue");
                buttonText.HorizontalOptions = LayoutOptions.Center;
                buttonText.VerticalOptions = LayoutOptions.Center;

                button.Content = buttonText;
                TapGestureRecognizer helpTap = new TapGestureRecognizer();
                // The source is NfcList, so the path runs through the list's BindingContext and
                // not the row item. That lets every row share one HelpTapped command.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcList));
                // The command parameter is the label's displayed text, which is the row's
                // PropertieName. The command can therefore tell which property the help was asked
                // for.
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
                button.GestureRecognizers.Add(helpTap);

                // A second recognizer on the same button also hooks this tap to the page's
                // Tap_Write handler.
                TapGestureRecognizer writeTap = new TapGestureRecognizer();
                writeTap.Tapped += Tap_Write;
                writeTap.NumberOfTapsRequired = 1;
                button.GestureRecognizers.Add(writeTap);

                helpArea.Children.Add(button);
                grid.Children.Add(helpArea);
                rowLayout.Children.Add(grid);

                Entry entry = new Entry();
                Grid.SetColumn(entry, 1);
                entry.Margin = new Thickness(10, 0, 0, 0);
                // Entry.Text binds two-way by default, so edits flow back into the item's
                // PropertieValue. The keyboard type is chosen per item.
                entry.SetBinding(Entry.TextProperty, new Binding("PropertieValue"));
                entry.TextColor = Color.Black;
                entry.SetBinding(InputView.KeyboardProperty, new Binding("KeyboardType"));
                entry.FontFamily = (string)FindStaticResource("RegularFont");
                entry.FontSize = 15;
                rowLayout.Children.Add(entry);

                cell.View = rowLayout;
                return cell;
            });
        }

        /// <summary>
        /// Page resources take priority over application resources. A key missing from both makes
        /// the application ResourceDictionary indexer throw.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
