using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Warning popup (BleWarningViewModel): a BLE action needs a connected tag, or a command was refused.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BleWarning : PopupPage
    {
        public BleWarning()
        {
            InitializeComponent();
        }
    }
}
