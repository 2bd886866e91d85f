/*
 * Code-behind for a page whose tap handler briefly flashes the tapped shape light grey, then sets
 * it to white, as touch feedback.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsBleSecurity : ContentPage
    {
        public TabsBleSecurity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender must be a ShapeView, or the cast throws.
        /// </summary>
        private async void Tap_Write(object sender, EventArgs e)
        {
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_light_grey"];
            // The 50 ms wait lets the grey render before white is restored; without it both sets
            // run back to back and no flash shows.
            await Task.Delay(50);
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_white"];
        }
    }
}
