/*
 * Popup page for the Rg.Plugins.Popup library; its constructor loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;

using DeviceManagerMobileUi.Utils;

namespace DeviceManagerMobileUi.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportLoading : PopupPage
    {
        public ExportLoading()
        {
            // Builds the XAML-declared controls; without this call the page would be empty.
            InitializeComponent();
        }
    }
}
