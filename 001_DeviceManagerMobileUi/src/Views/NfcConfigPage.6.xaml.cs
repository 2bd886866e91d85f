using DeviceManagerMobileUi.ElaConfigServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage
    {
        /// <summary>
        /// parentValues[0] must be a bool? or null, and when it has a value parentValues[1] must
        /// also be present, or the casts and indexing throw.
        /// </summary>
        public NfcConfigPage(object[] parentValues)
        {
            InitializeComponent();
            bool? isNotWrite = (bool?)parentValues[0];
            // A null flag means no general-item tab is added at all.
            if (isNotWrite.HasValue)
            {
                GeneralItemTemplatePage generalItemTemplatePage = new GeneralItemTemplatePage(parentValues[1])
                {
                    _isNotWrite = (bool)isNotWrite
                };
                this.Children.Add(generalItemTemplatePage);
            }
        }
    }
}
