/*
 * Popup page that broadcasts "WriteCancel" through MessagingCenter, with the App as sender,
 * whenever the user dismisses it by the back button or a background tap.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcApproachTag : PopupPage
    {
        public NfcApproachTag()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Subscribers receive this only if they registered for sender type App.
            MessagingCenter.Send((App)Application.Current, "WriteCancel", string.Empty);
            // Returning false leaves the default back-button handling in place.
            return false;
        }

        protected override bool OnBackgroundClicked()
        {
            MessagingCenter.Send((App)Application.Current, "WriteCancel", string.Empty);
            // Returning true lets the background tap close the popup.
            return true;
        }
    }
}
