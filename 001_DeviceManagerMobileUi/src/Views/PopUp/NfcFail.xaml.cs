using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Shown when a read or write failed (NfcFailViewModel, ClosePopup).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcFail : PopupPage
    {
        public NfcFail()
        {
            InitializeComponent();
        }
    }
}
