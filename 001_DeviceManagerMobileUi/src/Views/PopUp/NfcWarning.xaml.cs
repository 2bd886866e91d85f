using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Shown when an action needs a tag read first (NfcWarningViewModel, ClosePopup).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcWarning : PopupPage
    {
        public NfcWarning()
        {
            InitializeComponent();
        }
    }
}
