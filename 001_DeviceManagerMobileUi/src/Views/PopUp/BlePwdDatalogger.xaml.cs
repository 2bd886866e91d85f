using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Password popup of an EN12830 datalogger (BlePwdDataloggerViewModel): AskPwd sends the password.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlePwdDatalogger : PopupPage
    {
        public BlePwdDatalogger()
        {
            InitializeComponent();
        }
    }
}
