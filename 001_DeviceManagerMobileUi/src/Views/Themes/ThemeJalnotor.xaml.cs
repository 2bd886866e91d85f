/*
 * Code-behind for a XAML resource dictionary holding one theme; the constructor only loads its
 * compiled resource entries.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace DeviceManagerMobileUi.Views.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeJalnotor : ResourceDictionary
    {
        public ThemeJalnotor()
        {
            InitializeComponent();
        }
    }
}
