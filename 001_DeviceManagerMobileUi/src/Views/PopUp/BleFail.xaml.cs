using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Failure popup (BleFailViewModel): shows FailText, the PopupText set before it was opened.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BleFail : PopupPage
    {
        public BleFail()
        {
            InitializeComponent();
        }
    }
}
