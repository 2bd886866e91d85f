using DeviceManagerMobileUi.Utils;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace DeviceManagerMobileUi.Views.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeCustom : ResourceDictionary
    {
        /// <summary>
        /// Must stay key-compatible with ThemeJalnotor; a StaticResource key missing from the
        /// loaded theme fails at lookup.
        /// </summary>
        public ThemeCustom()
        {
            InitializeComponent();
        }
    }
}
