using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    /// <summary>
    /// Start-logging popup (DataloggerStartViewModel): date, hour and time zone, then SendStartDatalogger.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerStart : PopupPage
    {
        public DataloggerStart()
        {
            InitializeComponent();
        }
    }
}
