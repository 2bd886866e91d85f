using DeviceManagerMobileUi.Data.Faults;
using DeviceManagerMobileUi.Data.LibClass;
using DeviceManagerMobileUi.Data.LibClass.Pdf;
using DeviceManagerMobileUi.Data.LibClass.Singletons;
using DeviceManagerMobileUi.Data.TI;
using DeviceManagerMobileUi.ViewModels;
using DeviceManagerMobileUi.Views.Event;
using JalnotorSoftwareCommon.Data.Signals;
using JalnotorSoftwareCommon.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataloggerFullReport : TabbedPage
    {
        /// <summary>
        /// Tabbed report whose summary, table and chart tabs resolve their bindings (TagName, Data,
        /// DataReport and others) against whatever BindingContext the caller assigns.
        /// </summary>
        public DataloggerFullReport()
        {
            // Title comes from the translated CalibReport key, so it follows the app's current
            // language.
            Title = DeviceManagerMobileUi.MarkupExtension.TranslateExtension.TranslateWord("CalibReport");
        }
    }
}
