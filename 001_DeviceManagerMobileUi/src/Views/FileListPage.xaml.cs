/*
 * Code-behind for a Xamarin.Forms page that only loads its XAML-declared layout.
 */
using DeviceManagerMobileUi.Utils;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileListPage : ContentPage
    {
        public FileListPage()
        {
            // Creates the XAML-declared controls; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
