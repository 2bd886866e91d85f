using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Shown while a tag is being read (NfcLoadingViewModel).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcLoading : PopupPage
    {
        public NfcLoading()
        {
            InitializeComponent();
        }
    }
}
