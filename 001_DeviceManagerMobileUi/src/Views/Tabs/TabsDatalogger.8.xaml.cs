using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceFunctionLibrary;
using ElaDeviceFunctionLibrary;
using DeviceManagerMobileUi.ViewModels.Tabs;
using CommonFunctionLibrary;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
        public TabsDatalogger()
        {
            // Builds the controls declared in the page's XAML, which must exist before any code
            // uses them.
            InitializeComponent();
        }

        /// <summary>
        /// The template factory runs once per row, so each row gets its own ViewCell and
        /// StackLayout; a shared instance cannot sit in two rows.
        /// </summary>
        private static DataTemplate CreateItemTemplate()
        {
            return new DataTemplate(() => new ViewCell
            {
                View = new StackLayout()
            });
        }
    }
}
