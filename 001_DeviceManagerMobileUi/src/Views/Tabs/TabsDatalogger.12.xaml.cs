namespace DeviceManagerMobileUi.Views.Tabs
{
  [global::Xamarin.Forms.Xaml.XamlFilePathAttribute ("Views\\Tabs\\TabsDatalogger.xaml")]
  [global::Xamarin.Forms.Xaml.XamlCompilationAttribute (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
  public partial class TabsDatalogger : global::Xamarin.Forms.ContentPage
  {
  }
}
