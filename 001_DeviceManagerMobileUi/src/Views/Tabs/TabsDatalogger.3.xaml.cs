using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Tabs {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class TabsDatalogger : ContentPage {
    /// <summary>
    /// Builds the page's controls from its XAML markup, compiled at build time.
    /// </summary>
    public TabsDatalogger() {
            this.InitializeComponent ();
    }
  }
}
