using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    /// <summary>
    /// Summary of an EN12830 datalogger (DataloggerPageViewModel): calibration coefficients and
    /// state, report result, start date, start/stop, the two reports and the export options.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerPage : ContentPage
    {
        public DataloggerPage()
        {
            InitializeComponent();
        }
    }
}
