using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Documentations
{
    /// <summary>
    /// The page of the documentation chapter DocTitle_02: its topics, one label each.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Documentation02 : ContentPage
    {
        public Documentation02()
        {
            InitializeComponent();
        }
    }
}
