using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Documentations
{
    /// <summary>
    /// The page of the documentation chapter DocTitle_01: its topics, one label each.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Documentation01 : ContentPage
    {
        public Documentation01()
        {
            InitializeComponent();
        }
    }
}
