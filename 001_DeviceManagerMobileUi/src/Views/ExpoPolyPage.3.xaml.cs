using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
	public partial class ExpoPolyPage : global::Xamarin.Forms.ContentPage
	{
		private void __InitComponentRuntime()
		{
			// Loading must come first; FindByName only resolves names after the XAML tree exists,
			// otherwise returns null.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::DeviceManagerMobileUi.Views.ExpoPolyPage));
			// Names must match x:Name in the XAML exactly.
			label = this.FindByName<global::Xamarin.Forms.Label> ("label");
			NfcList = this.FindByName<global::Xamarin.Forms.ListView> ("NfcList");
		}
	}
}
