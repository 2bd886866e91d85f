using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Autofac;
using Acr.UserDialogs;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DeviceManagerMobileUi.Data;
using DeviceManagerMobileUi.Services;
using DeviceManagerMobileUi.ViewModels;

using Element_DeviceSettings = ElaSoftwareCommon.DeviceSettings;
using GenericDeviceManager = DeviceManagerMobileUi.ViewModels.GenericDeviceManager.DeviceManager;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage
    {
        private sealed class ParentValuesState
        {
            internal object[] parentValues;
            internal NfcConfigPage root;
        }

        public NfcConfigPage()
        {
            InitializeComponent();
            ViewModel = App.Services.Resolve<DeviceSettingsViewModel>();
            // Starts loading the rules on a worker thread so the data store calls run while the
            // setting tables are built below. The constructor waits for it at the end.
            var parentTask = Task.Run(this.GetParentValuesAsync);

            ObservableCollection<DeviceSetting> generalSetting = new ObservableCollection<DeviceSetting>();
            ObservableCollection<DeviceSetting> temperatureSetting = new ObservableCollection<DeviceSetting>();
            // The order here does not set the display order. Settings are added in the order of
            // ViewModel.Settings.
            var array = new Element_DeviceSettings.GeneralSetting?[] {
                Element_DeviceSettings.GeneralSetting.LogStartMode,
                Element_DeviceSettings.GeneralSetting.LogStartDateYear,
                Element_DeviceSettings.GeneralSetting.LogStartDateMonth,
                Element_DeviceSettings.GeneralSetting.LogStartDateDay,
                Element_DeviceSettings.GeneralSetting.LogStartDateHour,
                Element_DeviceSettings.GeneralSetting.LogStartDateMinute,
                Element_DeviceSettings.GeneralSetting.LogStartDateSecond,
                Element_DeviceSettings.GeneralSetting.LogIntervalUnit,
                Element_DeviceSettings.GeneralSetting.LogIntervalValue,
                Element_DeviceSettings.GeneralSetting.MaxMovementTime,
                Element_DeviceSettings.GeneralSetting.AverageMovementSpeed,
                Element_DeviceSettings.GeneralSetting.MinimalMovementSpeed,
                Element_DeviceSettings.GeneralSetting.LocalizationInterval,
                Element_DeviceSettings.GeneralSetting.GpsLatitudeSatTime,
                Element_DeviceSettings.GeneralSetting.GpsHeightSatTime,
                Element_DeviceSettings.GeneralSetting.LogSoundButtonEnable,
                Element_DeviceSettings.GeneralSetting.LogHighColor,
                Element_DeviceSettings.GeneralSetting.LogMediumColor,
                Element_DeviceSettings.GeneralSetting.LogLowColor,
                Element_DeviceSettings.GeneralSetting.WaitGpsMode,
                Element_DeviceSettings.GeneralSetting.EpdSegAmbientFactor,
                Element_DeviceSettings.GeneralSetting.B1H2AccelerationSettings,
                Element_DeviceSettings.GeneralSetting.TemperatureFarenheitIsOn,
                Element_DeviceSettings.GeneralSetting.TemperatureInt32FormatIsOn,
                Element_DeviceSettings.GeneralSetting.GpsDopLimit,
                Element_DeviceSettings.GeneralSetting.ReportStartTimeShowType,
                Element_DeviceSettings.GeneralSetting.MqttPublishEnabled,
                Element_DeviceSettings.GeneralSetting.MqttMulticast,
                Element_DeviceSettings.GeneralSetting.MqttMessageWithResult,
                Element_DeviceSettings.GeneralSetting.DropEvnetEnabled,
                Element_DeviceSettings.GeneralSetting.DropPollPeriod,
                Element_DeviceSettings.GeneralSetting.HumidityIsOn,
                Element_DeviceSettings.GeneralSetting.IsoMessageLogging,
                Element_DeviceSettings.GeneralSetting.AzureMessageLogging,
                Element_DeviceSettings.GeneralSetting.DebugMessageLogging,
                Element_DeviceSettings.GeneralSetting.ManualHtmlTimeZoneOverheadUp,
                Element_DeviceSettings.GeneralSetting.ManualHtmlTimeZoneOverheadDown,
                Element_DeviceSettings.GeneralSetting.ManualPdfTimeZoneOverheadUp,
                Element_DeviceSettings.GeneralSetting.ManualPdfTimeZoneOverheadDown,
                Element_DeviceSettings.GeneralSetting.MqttCloudMessageType
            };
            Element_DeviceSettings.GeneralSetting[] temperatureArray = { Element_DeviceSettings.GeneralSetting.TemperatureMinimumTolerance, Element_DeviceSettings.GeneralSetting.TemperatureMaximumTolerance,
                Element_DeviceSettings.GeneralSetting.TemperatureRangeType};
            
            foreach(var setting in ViewModel.Settings)
            {
                // A setting can go into both tables if it is in both lists. Settings in neither
                // list are left out of the page.
                if(array.Contains(setting.Setting.GeneralSetting))
                    generalSetting.Add(setting);
                if (temperatureArray.Contains(setting.Setting.GeneralSetting))
                    temperatureSetting.Add(setting);
            }
            GeneralSettingTableView.Model = new TableViewModel() { TableSource = generalSetting };
            TemperatureAlarmsSettingTableView.Model = new TableViewModel() { TableSource = temperatureSetting };
            // Blocks the UI thread until the rule load finishes, so the page is fully set up
            // before it is shown. Exceptions from the load are rethrown here wrapped in an
            // AggregateException.
            parentTask.Wait();
        }

        private async Task GetParentValuesAsync()
        {
            Settings = new Element_DeviceSettings(Element_DeviceSettings.DeviceType.MNFC1);
            NfcRule mnfcRule = await DependencyService.Get<IDataStore>().GetDeviceRuleAsync("mnfc1");
            // With no dependent rules, nothing is applied and no change handler is subscribed, not
            // even for the tag's own rule.
            if (mnfcRule.DependentRules == null)
                return;
            var value = mnfcRule.DependentRules.Split(',');
            var array = new Element_DeviceSettings.GeneralSetting[value.Length];
            // Each comma-separated short name must match a rule in Element_DeviceSettings.Rules,
            // or First throws. For example, "a,b" becomes two setting names in the same order.
            for (int i = 0; i < value.Length; i++)
                array[i] = Element_DeviceSettings.Rules.First(rule => rule.ShortName == value[i]).SettingName;
            var dependentRules = await DependencyService.Get<IDataStore>().GetNfcRules(array);

            NfcRuleChangedCallback ruleCallback = (rule) =>
            {
                var setting = Element_DeviceSettings.FindGeneralSetting(rule.SettingName);
                var message = new Element_DeviceSettings();
                Track track = null;
                // Unset fields in the rule leave the current setting value as it is, so a rule can
                // change only some of enable, visibility and info.
                if (rule._Enable.HasValue)
                {
                    setting.SettingEnable = rule._Enable.Value;
                    message.IsEnable = rule._Enable.Value;
                }
                if (rule._Visible.HasValue)
                {
                    setting.UIVisible = rule._Visible.Value;
                    message.UiVisible = rule._Visible.Value;
                }
                if (rule._Info != null || rule._Info != null)
                {
                    setting.Info = rule._Info;
                    message.Info = rule._Info;
                    // A Track is built only when info is present, so the group sees info changes
                    // only. The modify-rule message is sent every time.
                    track = new Track() { Rule = message };
                }

                Settings.ModifyRule(setting);

                // UI-bound objects must be touched on the main thread, and this callback runs on
                // the worker thread during the initial load and may also run there on later rule
                // changes.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // First throws if no setting in the view model matches the rule's setting
                    // name, so every dependent rule needs a setting in ViewModel.Settings.
                    var group = ViewModel.Settings.First(x => x.Setting.GeneralSetting == rule.SettingName);
                    if (track != null)
                        group.Track(track);
                    ViewModel.Track(new Track() { ModifyRule = message });
                    // The temperature range type also drives other values, so a change to it
                    // re-runs its handler off the UI thread.
                    if (rule.SettingName == Element_DeviceSettings.GeneralSetting.TemperatureRangeType)
                        await Task.Run(Rule_TempRangeType_OnPropertyChanged);
                });
            };

            // The tag's own rule goes last, so its enable, visibility and info values overwrite
            // any a dependent rule set for the same setting.
            foreach (var rule in dependentRules.Append(mnfcRule))
            {
                ruleCallback(rule);
            }
            // Subscribed only after the initial pass, so later rule changes go through the same
            // callback. The early return above skips this when there are no dependent rules.
            on_NfcRuleChanged += ruleCallback;
        }
    }
}
