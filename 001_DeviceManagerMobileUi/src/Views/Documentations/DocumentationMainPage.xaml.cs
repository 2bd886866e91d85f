/*
 * Code-behind for the documentation list page: tap handlers briefly flash a frame or shape grey,
 * and the expander handler passes the tapped topic's detail title to the page's view model to open
 * a page.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;
using DeviceManagerMobileUi.ViewModel.Documentations.Custom;
using DeviceManagerMobileUi.Views.Custom;

namespace DeviceManagerMobileUi.Views.Documentations
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DocumentationMainPage : ContentPage
	{
		public DocumentationMainPage()
		{
			InitializeComponent();
		}

        async void Tap_Frame(object sender, System.EventArgs e)
        {
            (sender as Frame).BackgroundColor = (Color)Application.Current.Resources["ela_light_grey"];
            // The 50 ms pause keeps the grey visible before the white resource is applied again.
            await Task.Delay(50);
            (sender as Frame).BackgroundColor = (Color)Application.Current.Resources["ela_white"];
        }

        /// <summary>
        /// Same flash as Tap_Frame, but shape views take Color rather than BackgroundColor.
        /// </summary>
        async void Tap_Shape(object sender, System.EventArgs e)
        {
            (sender as ShapeView).Color = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            (sender as ShapeView).Color = (Color)Application.Current.Resources["ela_white"];
        }

        void CustomExpander_Clicked(object sender, System.EventArgs e)
        {
            // CustomExpander raises Clicked with the tapped view of a topic row, whose binding
            // context is the topic (ExpanderItem); the page's BindingContext must be a
            // DocumentationMainViewModel.
            ExpanderItem i = (sender as BindableObject).BindingContext as ExpanderItem;
            (BindingContext as ViewModel.Documentations.DocumentationMainViewModel).OpenNewDocPage(i.DetailTitle);
        }
	}
}
