using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Success popup (BleSucessCmdViewModel): shows TextPopup, the PopupText set before it was opened.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BleSucessCmd : PopupPage
    {
        public BleSucessCmd()
        {
            InitializeComponent();
        }
    }
}
