using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Shown when the tag refused the values written (NfcIncompatibleTagViewModel, ClosePopup).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcIncompatibleTag : PopupPage
    {
        public NfcIncompatibleTag()
        {
            InitializeComponent();
        }
    }
}
