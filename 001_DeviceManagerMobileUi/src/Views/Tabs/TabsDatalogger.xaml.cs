using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;
using System.Threading.Tasks;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
        public TabsDatalogger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Requires the sender to be a ShapeView and both color keys in application resources, or
        /// the casts and lookups throw.
        /// </summary>
        async void Tap_Write(object sender, EventArgs e)
        {
            ((ShapeView)sender).Color = ((Color)Application.Current.Resources["ela_light_grey"]);
            // The 50 ms await yields to the UI thread so the grey color renders before white is
            // restored; without it the flash never shows.
            await Task.Delay(50);
            ((ShapeView)sender).Color = ((Color)Application.Current.Resources["ela_white"]);
        }
    }
}
