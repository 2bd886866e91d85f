using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Documentations
{
    /// <summary>
    /// Shows one documentation topic: the text given by DocumentationMainViewModel.OpenNewDocPage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentationDetailPage : ContentPage
    {
        public DocumentationDetailPage(string title)
        {
            InitializeComponent();
            Title = title;
            TopicLabel.Text = title;
        }
    }
}
