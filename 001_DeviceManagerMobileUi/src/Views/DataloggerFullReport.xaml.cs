using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerFullReport : TabbedPage
    {
        /// <summary>
        /// Page tabs come from the paired XAML; this constructor only loads them.
        /// </summary>
        public DataloggerFullReport()
        {
            // Must run first; it builds the child pages from compiled XAML.
            InitializeComponent();
        }
    }
}
