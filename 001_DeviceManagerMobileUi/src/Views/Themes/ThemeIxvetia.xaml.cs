/*
 * A resource dictionary compiled from its paired XAML; the constructor loads its declared
 * resources through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeIxvetia : ResourceDictionary
    {
        public ThemeIxvetia()
        {
            InitializeComponent();
        }
    }
}
