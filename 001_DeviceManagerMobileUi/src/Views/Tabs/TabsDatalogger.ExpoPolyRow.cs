/*
 * Builds in code a list cell with three rows: the item's PropertieName with a help icon, its
 * PropertieExpoPoly value, and a translated modify caption with an edit icon. The text comes from
 * bindings on the cell's own item. The icons' tap commands are bound through NfcListD's
 * BindingContext, so that list and its context must be set for taps to reach a command.
 */
using DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger
    {
        /// <summary>
        /// Each call builds a new cell tree that no other cell shares.
        /// </summary>
        private object CreateExpoPolyCell()
        {
            var label = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontFamily = (string)Application.Current.Resources["BoldFont"],
                FontSize = 15
            };
            // The binding is relative to the cell's item, so the text follows whichever item the
            // list assigns to this cell.
            label.SetBinding(Label.TextProperty, "PropertieName");
            Grid.SetColumn(label, 0);

            var helpButton = CreateIconButton("\uf128");

            var helpTap = new TapGestureRecognizer();
            // The command is read from the list's BindingContext rather than from the cell's item,
            // which supplies only the displayed values.
            helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcListD));
            // Binding to the label's Text sends the property name currently shown as the command
            // parameter.
            helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
            helpButton.GestureRecognizers.Add(helpTap);

            var writeTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            writeTap.Tapped += Tap_Write;
            // This is a second recognizer on the same icon, so one tap both runs HelpTapped and
            // calls Tap_Write.
            helpButton.GestureRecognizers.Add(writeTap);

            var helpStack = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetColumn(helpStack, 1);
            helpStack.Children.Add(helpButton);

            // Star widths of 0.4 and 0.3 split the row 4:3. On a 350-unit row, the label column
            // gets 200 and the icon column 150.
            var nameGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                }
            };
            nameGrid.Children.Add(label);
            nameGrid.Children.Add(helpStack);

            var expoLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                TextColor = Color.Black,
                FontFamily = (string)Application.Current.Resources["RegularFont"],
                FontSize = 15
            };
            Grid.SetColumn(expoLabel, 1);
            expoLabel.SetBinding(Label.TextProperty, "PropertieExpoPoly");

            // The caption is resolved once through TranslateExtension with no service provider, so
            // its text is fixed when the cell is built.
            var modifyLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                VerticalTextAlignment = TextAlignment.Center,
                Text = (string)new TranslateExtension { Text = "TxtModifyExpoPoly" }.ProvideValue(null),
                TextColor = Color.Black,
                FontFamily = (string)Application.Current.Resources["RegularFont"],
                FontSize = 15
            };
            Grid.SetColumn(modifyLabel, 0);

            var modifyButton = CreateIconButton("\uf044");

            var modifyTap = new TapGestureRecognizer();
            // This uses the same list-context binding as the help command, but sends no parameter.
            modifyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ModifyExpo", source: NfcListD));
            modifyButton.GestureRecognizers.Add(modifyTap);

            var modifyStack = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetColumn(modifyStack, 1);
            modifyStack.Children.Add(modifyButton);

            var modifyGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                }
            };
            modifyGrid.Children.Add(modifyLabel);
            modifyGrid.Children.Add(modifyStack);

            // Stacks the rows vertically in the order they are added: name with help, value, then
            // modify with the edit icon.
            var root = new StackLayout
            {
                Margin = new Thickness(10, 0, 10, 0),
                Padding = new Thickness(0)
            };
            root.Children.Add(nameGrid);
            root.Children.Add(expoLabel);
            root.Children.Add(modifyGrid);

            return new ViewCell
            {
                View = root
            };
        }
    }
}
