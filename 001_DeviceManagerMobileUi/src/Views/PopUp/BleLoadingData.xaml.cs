using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BleLoadingData : PopupPage
    {


        public BleLoadingData()
        {
            // Builds the overlay declared in XAML.
            InitializeComponent();

        }

        /// <summary>
        /// Returning false keeps the overlay open on a background tap, until code closes it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }




    }
}
