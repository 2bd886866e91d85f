/*
 * Each access builds a new template, and each cell it creates gets its own name scope and an empty
 * StackLayout, giving a blank row.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    public partial class NfcConfigPage : TabbedPage
    {
        internal static DataTemplate EmptyCellTemplate => new DataTemplate(() =>
        {
            var cell = new ViewCell();
            NameScope.SetNameScope(cell, new NameScope());
            cell.View = new StackLayout();
            return cell;
        });
    }
}
