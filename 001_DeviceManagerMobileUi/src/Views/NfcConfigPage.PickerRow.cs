/*
 * Builds in code the row template for a list of configurable properties, where each row shows a
 * bound property name, a circular help button and a picker bound to the row item. The template is
 * a factory that runs once per row. The help button's command resolves on the NfcList element's
 * BindingContext and receives the label's text, and a second tap handler on the same button calls
 * Tap_Write. A name scope registers the label as "label" inside each cell.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        DataTemplate CreatePickerTemplate()
        {
            // The list calls this factory for each row it creates, so every row gets its own
            // controls, bindings and name scope. The only things the rows share are the NfcList
            // binding source and the page's Tap_Write handler.
            return new DataTemplate(() =>
            {
                //<ViewCell>    
                var viewCell = new ViewCell();
            
                //<StackLayout IsVisible="{Binding IsVisible}"  Margin="10,0,10,0" Padding="0">
                var rowLayout = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    Padding = new Thickness(0),
                };

                // Binding IsVisible on the outer layout lets the row item hide the whole row,
                // including the picker below the grid.
                rowLayout.SetBinding(StackLayout.IsVisibleProperty, "IsVisible");
                
                //<Grid>
                var grid = new Grid();
           
                // The star widths split the grid 4:3. With 350 units of width, the label column
                // gets 200 and the help column gets 150.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

                //<Label x:Name="label"  Grid.Column="0" Margin="10,0,0,0" TextColor="Black" FontFamily="{StaticResource BoldFont}" FontSize="15" VerticalTextAlignment="Center" Text="{Binding PropertieName}"/>
                var label = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontFamily = (string)Application.Current.Resources["BoldFont"],
                    FontSize = 15,
                };
                Grid.SetColumn(label, 0);
                // PropertieName is read from the row item, which is the cell's BindingContext, and
                // the help command below reuses this text as its parameter.
                label.SetBinding(Label.TextProperty, new Binding("PropertieName"));
                grid.Children.Add(label);

                //<StackLayout Grid.Column="1" Margin="0,0,0,0">
                var helpArea = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetColumn(helpArea, 1);

                //   <xfshapeview:ShapeView Margin="0,5,0,0" ShapeType="Circle"
                //  VerticalOptions="Center" HorizontalOptions="End" HeightRequest="30" WidthRequest="30" BorderWidth="2"
                //  BorderColor="{ StaticResource ela_light_blue }" >
                var shapeView = new XFShapeView.ShapeView
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    ShapeType = XFShapeView.ShapeType.Circle,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 30,
                    WidthRequest = 30,
                    BorderWidth = 2,
                    BorderColor = (Color)Application.Current.Resources["ela_light_blue"],
                };

                // The button content is a single glyph drawn with the FontAwesomeSolid resource
                // font. The resource lookups here and above throw if the keys are missing from the
                // application resources.
                shapeView.Content = new Label
                {
                    Text = "\uf128",
                    FontFamily = (string)Application.Current.Resources["FontAwesomeSolid"],
                    FontSize = 15,
                    TextColor = (Color)Application.Current.Resources["ela_light_blue"],
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                };

                var helpTap = new TapGestureRecognizer();
                // The command is bound through the element named NfcList, so it resolves on that
                // list's BindingContext (the page's view model) rather than on the row item.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HelpTapped", source: NfcList));
                // The command parameter follows the label's Text, so the command receives the same
                // PropertieName string shown in this row.
                helpTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Text", source: label));
                shapeView.GestureRecognizers.Add(helpTap);

                // This is a second recognizer on the same shape view, and it sends a single tap to
                // the page's Tap_Write event handler rather than to a bound command.
                var writeTap = new TapGestureRecognizer();
                writeTap.Tapped += Tap_Write;
                writeTap.SetValue(TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
                shapeView.GestureRecognizers.Add(writeTap);

                helpArea.Children.Add(shapeView);
                grid.Children.Add(helpArea);

                //<Picker x:Name="picker"  Grid.Column="1" Margin="10,0,0,0"  ItemsSource="{ Binding ItemSource }" SelectedItem="{Binding ItemSelected}" />

                var picker = new Picker {Margin = new Thickness(10, 0, 0, 0),};
                Grid.SetColumn(picker, 1);
                picker.SetBinding(Picker.ItemsSourceProperty, new Binding("ItemSource"));
                picker.SetBinding(Picker.SelectedItemProperty, new Binding("ItemSelected"));

                // In the vertical stack the picker is placed after the grid, so it appears under
                // the name and help button.
                rowLayout.Children.Add(grid);
                rowLayout.Children.Add(picker);
                viewCell.View = rowLayout;

                // The scope is attached to this cell, so a name lookup for "label" from inside the
                // row finds this row's label and not another row's. StyleId is filled in only when
                // nothing has set it yet.
                var nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);
                ((INameScope)nameScope).RegisterName("label", label);
                if (label.StyleId == null)
                    label.StyleId = "label";

                return viewCell;
            });
        }
    }
}
