using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
        public TabsDatalogger()
        {
            InitializeComponent();
            // The hour row keeps the template of the XAML; the page itself is built in code
            // (TabsDatalogger.Layout.cs), which replaces the page's resources.
            hourTemplate = (DataTemplate)Resources["LoadDataTemplate"];
            BuildPage();
            // The XAML template looks the list up by this name.
            NameScope.GetNameScope(this).RegisterName("NfcListD", NfcListD);
        }

        private readonly DataTemplate hourTemplate;

        // The row builders, under the names BuildPage uses.
        private object LoadDatePickerTemplate() => CreateDatePickerCell();
        private object LoadTempCalibTemplate() => CreateTempCalibTemplate().CreateContent();
        private object LoadExpoPolyTemplate() => CreateExpoPolyCell();
        private object LoadEmptyTemplate() => CreateEmptyTemplate().CreateContent();
        private object LoadSwitchTemplate() => new SwitchRowTemplate { root = this }.LoadDataTemplate();
        private object LoadPickerTemplate() => CreatePickerTemplate().CreateContent();
        private object LoadHourPickerTemplate() => hourTemplate.CreateContent();

        /// <summary>
        /// Requires the sender to be a ShapeView and both color keys in application resources, or
        /// the casts and lookups throw.
        /// </summary>
        async void Tap_Write(object sender, EventArgs e)
        {
            ((ShapeView)sender).Color = ((Color)Application.Current.Resources["ela_light_grey"]);
            // The 50 ms await yields to the UI thread so the grey color renders before white is
            // restored; without it the flash never shows.
            await Task.Delay(50);
            ((ShapeView)sender).Color = ((Color)Application.Current.Resources["ela_white"]);
        }
    }
}
