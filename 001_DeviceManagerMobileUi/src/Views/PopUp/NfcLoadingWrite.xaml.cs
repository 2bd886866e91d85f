/*
 * A popup page whose layout comes entirely from its XAML, which is compiled at build time.
 */
using DeviceManagerMobileUi.Views.PopUp;
using Microcharts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcLoadingWrite : PopupPage
    {
        public NfcLoadingWrite()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
