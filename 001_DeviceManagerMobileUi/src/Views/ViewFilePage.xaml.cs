/*
 * Content page whose title comes from the file name held by DataHandler's shared instance at the
 * moment the page is constructed.
 */
using DeviceManagerMobileUi.Controls;
using Plugin.BluetoothLE;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewFilePage : ContentPage
    {
        public ViewFilePage()
        {
            InitializeComponent();
            // Read once here, so a later FileName change leaves the title unchanged.
            Title = DataHandler.getInstance().FileName;
        }
    }
}
