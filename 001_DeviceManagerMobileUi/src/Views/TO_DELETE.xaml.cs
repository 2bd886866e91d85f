/*
 * Code-behind for a XAML content page with no logic of its own beyond loading its compiled markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TO_DELETE : ContentPage
    {
        public TO_DELETE()
        {
            InitializeComponent();
        }
    }
}
