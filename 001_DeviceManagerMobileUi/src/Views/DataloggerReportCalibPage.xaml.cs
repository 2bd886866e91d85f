using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    /// <summary>
    /// Calibration report of an EN12830 datalogger (DataloggerReportCalibViewModel): report date,
    /// number of measures and the target / measured pairs.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerReportCalibPage : ContentPage
    {
        public DataloggerReportCalibPage()
        {
            InitializeComponent();
        }
    }
}
