/*
 * Provides a Xamarin.Forms cell template whose view is only an empty StackLayout.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Views.Tabs
{
    public partial class TabsDatalogger : ContentPage
    {
        private static DataTemplate CreateEmptyTemplate()
        {
            // The factory runs per created cell, so cells never share one StackLayout.
            return new DataTemplate(() => new ViewCell
            {
                View = new StackLayout()
            });
        }
    }
}
