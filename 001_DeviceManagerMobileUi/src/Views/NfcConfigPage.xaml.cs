using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.ViewModel;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Views.Tabs;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage
    {
        public NfcConfigPage()
        {
            InitializeComponent();
            // The row templates are built in code (the NfcConfigPage.*Row.cs files); the datalogger kinds
            // never come in this list, so they get an empty cell.
            NfcList.ItemTemplate = new TemplateSelector
            {
                CustomHeader = CreateHeaderTemplate(),
                CustomText = new DataTemplate(new TextRowTemplate { root = this }.LoadDataTemplate),
                CustomEntry = CreateEntryTemplate(),
                CustomSwitch = CreateSwitchTemplate(),
                CustomPicker = CreatePickerTemplate(),
                CustomSensor = CreateSensorTemplate(),
                CustomDate = EmptyCellTemplate,
                CustomHour = EmptyCellTemplate,
                CustomTempCalib = EmptyCellTemplate,
                CustomPolyExpo = EmptyCellTemplate
            };
            // The string payload of either message is never read.
            MessagingCenter.Subscribe<App, string>(Application.Current, "AddDataloggerSecuTabs", addDataloggerPages);
            MessagingCenter.Subscribe<App, string>(Application.Current, "ClearTabsDataloggerSecu", clearTabs);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This page comes back on screen when the raw JSON page above it is closed: that
            // page's view model stops following reads.
            MessagingCenter.Unsubscribe<App, string>(Application.Current, "UpdateRawData");
        }

        async void Tap_Write(object sender, EventArgs e)
        {
            ShapeView s = (ShapeView)sender;
            // The button shows grey for 50 ms and then turns white. Both resource keys must hold a
            // Color or the cast throws.
            s.Color = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            s.Color = (Color)Application.Current.Resources["ela_white"];
        }

        async void addDataloggerPages(App sender, string emptyString)
        {
            // This edition never shows the extra tabs.
            if (AppConfiguration.IXVETIA_VERSION) return;

            // Tabs already active
            if (Children.Count > 2) return;

            TabsBleSecurity Security = new TabsBleSecurity();
            Security.BindingContext = Locator.Instance.Resolve(typeof(TabsSecurityViewModel)) as ViewModelBase;

            TabsDatalogger Datalogger = new TabsDatalogger();
            Datalogger.BindingContext = Locator.Instance.Resolve(typeof(TabsDataloggerViewModel)) as ViewModelBase;

            // Children is only changed on the main thread, because the message can arrive from any
            // thread; the count is checked again there, as an earlier message may have added the
            // tabs since.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                if (Children.Count > 2) return;

                // The Datalogger tab goes in before Security, and each tab is added before its
                // view model is initialised with true.
                Children.Add(Datalogger);
                await (Datalogger.BindingContext as ViewModelBase).InitializeAsync(true);

                Children.Add(Security);
                await (Security.BindingContext as ViewModelBase).InitializeAsync(true);
            });

        }

        async void clearTabs(App sender, string emptyString)
        {
            if (AppConfiguration.IXVETIA_VERSION) return;

            // No Tabs Dataloggern Security to clear
            if (Children.Count <= 2) return;

            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                // Only the last two children are removed, because the added tabs always sit at the
                // end. The first two tabs are kept.
                Children.RemoveAt(Children.Count - 1);
                Children.RemoveAt(Children.Count - 1);
            });

            Task.Delay(100).Wait();

        }

        async void Tap_Frame(object sender, EventArgs e)
        {
            Frame f = (Frame)sender;
            f.BackgroundColor = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            f.BackgroundColor = (Color)Application.Current.Resources["ela_white"];
        }
    }
}
