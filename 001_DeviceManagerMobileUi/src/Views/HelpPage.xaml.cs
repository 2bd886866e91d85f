/*
 * Code-behind for a content page whose layout comes wholly from its build-time compiled XAML.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        public HelpPage()
        {
            // Builds the XAML-declared controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
