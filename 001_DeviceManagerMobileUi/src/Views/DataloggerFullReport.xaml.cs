using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerFullReport : TabbedPage
    {
        /// <summary>
        /// Page tabs come from the paired XAML; this constructor only loads them.
        /// Tabbed report whose summary, table and chart tabs resolve their bindings (TagName, Data,
        /// DataReport and others) against whatever BindingContext the caller assigns.
        /// </summary>
        public DataloggerFullReport()
        {
            // Must run first; it builds the child pages from compiled XAML.
            InitializeComponent();
            // Title comes from the translated CalibReport key, so it follows the app's current
            // language.
            Title = DeviceManagerMobileUi.MarkupExtension.TranslateExtension.GetLangRessource("CalibReport");
        }
    }
}
