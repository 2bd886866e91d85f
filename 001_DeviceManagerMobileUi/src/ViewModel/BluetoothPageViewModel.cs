/*
 * Drives the Bluetooth scanner page. Construction starts a BLE scan. Tags found by the scan are
 * added to a list from messages that the App posts through MessagingCenter. Once a tag is picked,
 * each of its advertisements is shown as sensor rows and stored as a TableReport for export.
 * Connecting to a tag starts a chain of diagnostic commands (firmware ID, hardware ID, hardware
 * options, formats), and OnDataReceived sends each next command when it parses the previous
 * answer. State is shared through the Connected, sendInit and stayConnected flags and through the
 * DataHandler and AdvFactory singletons. The battery, LED/buzzer and datalogger actions show a
 * warning popup instead of acting while no tag is connected.
 */
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;
using ElaTagClassLibrary.ElaTags.Bluetooth.Data;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    /// <summary>
    /// Every bindable property raises change notification through the inherited SetProperty. The
    /// handlers below run when MessagingCenter delivers the named App message they are registered
    /// for.
    /// </summary>
    public class BluetoothPageViewModel : Base.ViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Backs ScannerState. SwitchToScan sets it to the translated scan-loading or scan-finished
        /// text.
        /// </summary>
        private String scannerState;

        /// <summary>
        /// Backs TagConnectState. It holds the translated connected, connecting or disconnected
        /// text and is changed together with the two button colours.
        /// </summary>
        private string tagConnectState;
        /// <summary>
        /// Export list. OnUpdateAdv appends one TableReport per advertisement of the selected tag,
        /// onExportFile writes the whole list, and clearValues empties it when another tag is
        /// picked.
        /// </summary>
        private ObservableCollection<TableReport> dataAdv = new ObservableCollection<TableReport>();
        public ObservableCollection<TableReport> DataAdv { get => dataAdv; set => SetProperty(ref dataAdv, value); }
        private string filterText;
        /// <summary>
        /// The setter calls OnChangeFilter after storing the value. Each change of the text
        /// therefore clears the tag list and restarts the scan with the upper-cased filter.
        /// </summary>
        public string FilterText { get => filterText; set { SetProperty(ref filterText, value); OnChangeFilter(); } }

        private bool stackMacAdress;
        /// <summary>
        /// OnNewTagAdd sets this for every discovered tag: true on Android, where the hex name is
        /// read from the native device, and false on other platforms.
        /// </summary>
        public bool StackMacAdress { get => stackMacAdress; set { SetProperty(ref stackMacAdress, value); } }

        private string battLevel;
        /// <summary>
        /// Filled from the voltage answer that AdvFactory parses in OnDataReceived.
        /// </summary>
        public string BattLevel { get => battLevel; set { SetProperty(ref battLevel, value); } }

        /// <summary>
        /// AskView and RefreshView swap after the first battery request: AskForBattery hides the
        /// ask control and shows the refresh one, and clearValues swaps them back.
        /// </summary>
        private bool askView = true;
        public bool AskView { get => askView; set { SetProperty(ref askView, value); } }

        private bool refreshView;
        public bool RefreshView { get => refreshView; set { SetProperty(ref refreshView, value); } }

        /// <summary>
        /// While true, the next TagConnected message sends the firmware ID command that starts the
        /// diagnostic chain and closes the loading popup. It is then set to false, so later connect
        /// messages leave the chain alone until ConnectTag sets it again.
        /// </summary>
        private bool sendInit = true;
        /// <summary>
        /// Set by DataloggerWillAppear so that OnStopScan keeps the link open when this page goes
        /// away to open the datalogger page. clearValues resets it for each newly picked tag.
        /// </summary>
        private bool stayConnected;

        private string tagName;

        private string rssi;

        private string rssiImage;

        private string valueAdv;

        private string sensorImage;

        private string data;

        private string buzzIcon;

        private string ledIcon;

        private string buzzState;

        private string ledState;

        private string advFormat;

        private string advValue;

        private string firmVersion;

        private string firmOpt;

        private string prodCmdNo;

        private string prodSn;

        private string formatCurrent;

        private string formatAvailable;

        private string hwVersion;

        private string hwProduct;

        private string hwLed;

        private string hwBuzz;

        private Color powerColor;

        private Color buttonBorderColor;

        private Color buttonBackColor;

        private Color ledBackground;

        private Color buzzBackground;

        /// <summary>
        /// Tracks whether a scan is running. It starts false, so the SwitchToScan call in the
        /// constructor starts scanning, and every later call toggles it.
        /// </summary>
        private bool ScanState;

        /// <summary>
        /// Tags found by the scan. OnNewTagAdd appends to it and OnUpdateRssi updates entries by
        /// device Uuid; it is cleared when a scan starts and when the filter changes.
        /// </summary>
        private ObservableCollection<TagBluetooth> items = new ObservableCollection<TagBluetooth>();

        /// <summary>
        /// Sensor rows for the selected tag. Later packets find the row to update by its
        /// SensorImage glyph, so the glyph also works as the row's key.
        /// </summary>
        private ObservableCollection<AdvertisingData> itemsAdv = new ObservableCollection<AdvertisingData>();

        /// <summary>
        /// Height of the sensor list, counted as 60 per row: 60 for one row, 120 for two, 180 for
        /// three.
        /// </summary>
        private int listHeight;

        private bool details;

        /// <summary>
        /// True only while the tag's current format is "Digi OUT", as set by OnDataReceived.
        /// </summary>
        private bool digiCommand;

        /// <summary>
        /// Set true only by OnTagConnected. ConnectTag, OnTagDisconnected and the StartTimer
        /// timeout set it false. Every command that needs a link checks it first.
        /// </summary>
        private bool Connected;
        private bool ledConnected;
        private bool buzzConnected;
        /// <summary>
        /// The LED and buzzer animation loops keep running while the matching state string equals
        /// Active.
        /// </summary>
        private const string Active = "Active";
        private const string Desactive = "Desactive";

        /// <summary>
        /// EmptyIsVisible and ConfigIsVisible swap when a tag is picked: the empty placeholder
        /// hides and the configuration area shows.
        /// </summary>
        private bool emptyIsVisible;

        public bool EmptyIsVisible { get => emptyIsVisible; set => SetProperty(ref emptyIsVisible, value); }


        private bool configIsVisible;

        public bool ConfigIsVisible { get => configIsVisible; set => SetProperty(ref configIsVisible, value); }

        /// <summary>
        /// Copied in OnItemClicked from the picked tag's hex name, which is non-empty only on
        /// Android.
        /// </summary>
        private string tagNameHexa;

        public string TagNameHexa { get => tagNameHexa; set => SetProperty(ref tagNameHexa, value); }

        /// <summary>
        /// The constructor shows the datalogger button; OnDataReceived hides or shows it from the
        /// tag's current format.
        /// </summary>
        private bool dataloggerVisible;

        public bool DataloggerVisible { get => dataloggerVisible; set => SetProperty(ref dataloggerVisible, value); }
        #endregion

        #region Constructor

        /// <summary>
        /// redirection to opening in ble
        /// </summary>
        public BluetoothPageViewModel()
        {
            // Handlers are registered before scanning starts, so NewTagReceive messages from the
            // first scan already find OnNewTagAdd.
            InitSubscribeMessage();
            InitText();
            //start scanning
            SwitchToScan();
            // Light blue is the "not connected" look of the connect button; OnTagConnected and
            // ConnectTag switch it to red or orange.
            ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue"];
            ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue_opac"];
            ConfigIsVisible = false;
            DataloggerVisible = true;
            EmptyIsVisible = true;

            
        }

        /// <summary>
        /// Expression-bodied property, so a new AsyncCommand is built each time the view reads it.
        /// </summary>
        public ICommand ClickDataloggerPage => new AsyncCommand(DataloggerWillAppear);

        /// <summary>
        /// Callers that do not await, such as OnCmdTapped and OnRetryCommand, drop the returned
        /// task.
        /// </summary>
        private Task OpenPopUpWarning()
        {
            return NavigationService.NavigateToPopupAsync<BleWarningViewModel>(true);
        }

        /// <summary>
        /// ConnectTag stores the popup text in DataHandler.PopupText before opening this popup.
        /// </summary>
        private Task OpenPopUpLoading()
        {
            return NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(true);
        }

        private Task OpenDataloggerAlonePage()
        {
            return NavigationService.NavigateToAsync<DataloggerAloneViewModel>(true);
        }
        /// <summary>
        /// Closes the popup on top. It is used after the first connect answer, on disconnect and
        /// when StartTimer gives up.
        /// </summary>
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }


        #endregion
        #region command

        /// <summary>
        /// Launch scan or stop scan
        /// </summary>
        public ICommand SwitchScan => new AsyncCommand(SwitchToScan);

        /// <summary>
        /// Connect selected tag
        /// </summary>
        public ICommand ConnectToTag => new AsyncCommand(ConnectTag);

        /// <summary>
        /// Ask for battery level
        /// </summary>
        public ICommand AskCommand => new AsyncCommand(AskForBattery);

        /// <summary>
        /// Ask for battery level
        /// </summary>
        public ICommand RefreshCommand => new AsyncCommand(RefreshBattery);
        #endregion

        #region PopUp ble management
        /// <summary>
        /// Open pop up for connecting Ble Tag
        /// </summary>
        private Task OpenPopUpPwd()
        {
            // Opened instead of the datalogger page only when DataHandler.En12830 was set from the
            // firmware answer.
            return NavigationService.NavigateToPopupAsync<BlePwdDataloggerViewModel>(true);
        }
        #endregion

        #region ViewCommands
        /// <summary>
        /// Unlike the other commands, this one is built on first read and then cached in sendCmd.
        /// </summary>
        private Command sendCmd;
        public ICommand SendCmd =>
            sendCmd ??
            (sendCmd = new Command<string>(
                (param) =>
                {
                    // The parameter is the command string bound in the view, such as "LED_ON".
                    OnCmdTapped(param);
                }));

        /// <summary>
        /// Runs onExportFile on the reports collected in DataAdv.
        /// </summary>
        public ICommand ExportFile => new AsyncCommand(onExportFile);

        #endregion
        #region Methods

        /// <summary>
        /// Command send according to the tag choiced
        /// </summary>
        /// <param name="command"></param>
        private void OnCmdTapped(string command)
        {
            // Without a link nothing is sent; the warning popup explains why.
            if (!Connected)
            {
                OpenPopUpWarning();
                return;
            }
            // Any string is sent and toasted. Only the four LED/BUZZ names below also change the
            // icon, state and animation.
            BluetoothService.SendCommand((command));
            DialogService.ShowToast(command + " send !", 2000);
            if (command.Equals("LED_ON"))
            {
                LedIcon = "\uf0eb";
                // The state must be Active before StartAnimationLed runs, because the loop tests
                // it before its first blink.
                LedState = Active;
                StartAnimationLed();
            }
            else if (command.Equals("LED_OFF"))
            {
                LedIcon = "\uf0eb";
                // The running loop checks the state only after it sets the white colour, so it
                // finishes its cycle on white and then stops, up to one second later.
                LedState = Desactive;
            }
            
            else if (command.Equals("BUZZ_ON"))
            {
                // The buzzer uses two glyphs, one for on and one for off, while the LED keeps the
                // same glyph for both.
                BuzzIcon = "\uf028";
                BuzzState = Active;
                StartAnimationBuzz();
            }
            else if (command.Equals("BUZZ_OFF"))
            {
                BuzzIcon = "\uf026";
                BuzzState = Desactive;
            }
        }

        /// <summary>
        /// async void, so it runs detached from its caller. Each pass sets the green colour after
        /// 500 ms and the white one after another 500 ms, one blink per second.
        /// </summary>
        private async void StartAnimationLed()
        {
            while(LedState == Active)
            {
                await Task.Delay(500);
                LedBackground = (Color)Application.Current.Resources["design_green"];
                await Task.Delay(500);
                LedBackground = (Color)Application.Current.Resources["ela_white"];
            }
        }

        /// <summary>
        /// Same blink loop as StartAnimationLed, driven by BuzzState and painting BuzzBackground.
        /// </summary>
        private async void StartAnimationBuzz()
        {
            while (BuzzState == Active)
            {
                await Task.Delay(500);
                BuzzBackground = (Color)Application.Current.Resources["design_green"];
                await Task.Delay(500);
                BuzzBackground = (Color)Application.Current.Resources["ela_white"];
            }
        }

        /// <summary>
        /// Subscribe to all outer event
        /// Stop scanner
        /// New device scanned
        /// update rssi value of the selecetd tag
        /// update ADV value of the selected tag
        /// Selected tag change
        /// </summary>
        private void InitSubscribeMessage()
        {
            // Every subscription is tied to the current App instance, so only messages sent by App
            // reach these handlers. Those of a scanner page closed before are dropped first, so
            // each event is handled once.
            foreach (var message in new[] { "ScannerDissapear", "ItemTapped", "TagConnected", "TagDisconnected", "DataReceived", "RetrySend", "SubscribeData" })
            {
                // The App object is passed as the subscriber. Unsubscribing by it removes whatever
                // handler was registered under these names, including handlers from an earlier
                // instance of this view model.
                Xamarin.Forms.MessagingCenter.Unsubscribe<App, string>(Xamarin.Forms.Application.Current as App, message);
            }
            // MessagingCenter keys subscriptions by argument type as well as name, so the
            // IScanResult messages have to be removed with a separate generic call.
            foreach (var message in new[] { "NewTagReceive", "UpdateRssi", "UpdateAdv" })
            {
                Xamarin.Forms.MessagingCenter.Unsubscribe<App, IScanResult>(Xamarin.Forms.Application.Current as App, message);
            }
            // OnStopScan runs when the scanner page disappears; it stops the scan and disconnects
            // unless stayConnected is set.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "ScannerDissapear", OnStopScan);

            // Scan results come in three messages: a new device, an RSSI change, and new
            // advertising data.
            Xamarin.Forms.MessagingCenter.Subscribe<App, IScanResult>(Xamarin.Forms.Application.Current as App, "NewTagReceive", OnNewTagAdd);

            Xamarin.Forms.MessagingCenter.Subscribe<App, IScanResult>(Xamarin.Forms.Application.Current as App, "UpdateRssi", OnUpdateRssi);

            Xamarin.Forms.MessagingCenter.Subscribe<App, IScanResult>(Xamarin.Forms.Application.Current as App, "UpdateAdv", OnUpdateAdv);

            // The payload is the tapped tag's name; OnItemClicked makes it the current tag.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "ItemTapped", OnItemClicked);

            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "TagConnected", OnTagConnected);

            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "TagDisconnected", OnTagDisconnected);

            // Every text answer from the connected tag reaches OnDataReceived, which parses it or
            // forwards it to the datalogger pages.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "DataReceived", OnDataReceived);

            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "RetrySend", OnRetryCommand);

            // SubscribeData lets another part of the App hand DataReceived and TagDisconnected
            // back to this view model.
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "SubscribeData", OnSubscribeData);

        }

        /// <summary>
        /// Sets the LED/buzzer glyph and state to "unknown" until the tag's hardware answer
        /// arrives, sets the power colour to green, and posts StartScanner.
        /// </summary>
        private void InitText()
        {
            LedIcon = "\uF128";
            BuzzIcon = "\uF128";
            LedState = TranslateExtension.GetLangRessource("BleStateUnknown");
            BuzzState = TranslateExtension.GetLangRessource("BleStateUnknown");
            TagConnectState = TranslateExtension.GetLangRessource("BleTagDisconnected");
            PowerColor = (Color)Xamarin.Forms.Application.Current.Resources["design_green"];
            // SwitchToScan posts StartScanner again once the scanner is actually running.
            Xamarin.Forms.MessagingCenter.Send<App, string>(Xamarin.Forms.Application.Current as App, "StartScanner", string.Empty);
        }

        /// <summary>
        /// Both names are removed and then added back with this instance's handlers. This replaces
        /// any handler registered under those names and leaves no duplicate if these handlers were
        /// still registered.
        /// </summary>
        private void OnSubscribeData(App sender, string emptyString)
        {
            Xamarin.Forms.MessagingCenter.Unsubscribe<App, string>(Xamarin.Forms.Application.Current as App, "DataReceived");
            Xamarin.Forms.MessagingCenter.Unsubscribe<App, string>(Xamarin.Forms.Application.Current as App, "TagDisconnected");
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "TagDisconnected", OnTagDisconnected);
            Xamarin.Forms.MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current as App, "DataReceived", OnDataReceived);
        }

        /// <summary>
        /// Add new tag to the list
        /// </summary>
        /// <param name="newTag"></param>
        private void OnNewTagAdd(App sender, IScanResult newTag)
        {
            // The existing note means that on Android the hex name, not the MAC, is what
            // identifies a tag to the user.
            if(Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android) // return empty string for MacAddress on Android (so use hexa name)
            { 
            StackMacAdress = true;

            // TagNameHex comes from the native device's "Address" property, read through
            // GetPropValue and turned into a string.
            Items.Add(new TagBluetooth()
            {
                TagMac = newTag.Device.Uuid,
                TagName = newTag.AdvertisementData.LocalName,
                TagNameHex = BluetoothService.GetPropValue(newTag.Device.NativeDevice, "Address").ToString(),
                TagRssi = newTag.Rssi.ToString(),
            });
            } else
            {
            StackMacAdress = false;

            // An empty TagNameHex makes OnItemClicked skip this entry when it sets TagNameHexa.
            Items.Add(new TagBluetooth()
            {
                TagMac = newTag.Device.Uuid,
                TagName = newTag.AdvertisementData.LocalName,
                TagNameHex = "",
                TagRssi = newTag.Rssi.ToString(),
            });
            }

        }

        /// <summary>
        /// Update tag rssi value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newTagEvent"></param>
        private void OnUpdateRssi(App sender, IScanResult newTagEvent)
        {
            // Matches by device Uuid and updates every list entry with that Uuid.
            foreach (var tag in Items.Where(x => x.TagMac == newTagEvent.Device.Uuid))
            {
                tag.TagRssi = newTagEvent.Rssi.ToString();
            }
        }

        /// <summary>
        /// Update data gathered from advertising
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newTagEvent"></param>
        private void OnUpdateAdv(App sender, IScanResult newTagEvent)
        {
            //check if a tag is currently selected
            if (BluetoothService.CurrentTag == null)
            {
                // Before a tag is picked, advertisements change nothing on this page and produce
                // no report.
                return;
            }
            //check the ServiceData not null
            if (newTagEvent.AdvertisementData.ServiceData == null)
            {
                // Packets with no ServiceData are dropped before any report is made.
                return;
            }

            // Builds the one export row for this packet. Each service data entry below either
            // creates it or fills in more fields.
            TableReport tableTag = null;

            //compare name with current selected tag's one
            if (BluetoothService.getTagName() == newTagEvent.AdvertisementData.LocalName)
            {
                //set rssi
                Rssi = newTagEvent.Rssi.ToString();

                // The RSSI icon uses two thresholds: -45 dBm gives BLE_HIGH, -65 gives BLE_MEDIUM
                // and -90 gives BLE_LOW. Exactly -50 still counts as high and exactly -80 as
                // medium.
                if (newTagEvent.Rssi >= -50)
                    RssiImage = ImageConstants.BLE_HIGH;
                else if (newTagEvent.Rssi >= -80)
                    RssiImage = ImageConstants.BLE_MEDIUM;
                else
                    RssiImage = ImageConstants.BLE_LOW;

                //iterate advertising packet to gathered all informations available
                foreach (var serviceData in newTagEvent.AdvertisementData.ServiceData)
                {
                    //transform raw data for further work
                    AdvertisingValue advValue = new AdvertisingValue();
                    // Each service data entry is parsed on its own, and the is* checks below pick
                    // the sensor kind.
                    advValue.setRawData(serviceData);
                    //check if thermometer datagram
                    if (advValue.isThermometer())
                    {
                        //Special tag type to prepare data to export
                        // A humidity entry read before it in this packet is kept.
                        var tableReport = new TableReport()
                        {
                            Type = tableTag == null ? TagType.T : TagType.RHT,
                            Date = DateTime.Now.ToString("dd/MM/yyyy"),
                            Hour = DateTime.Now.ToString("HH:mm:ss"),
                            Rssi = this.Rssi,
                            Value1 = advValue.StrDataValue + advValue.StrDataUnit,
                            Value2 = tableTag?.Value2,
                        };
                        // From here on the thermometer row is the packet's report.
                        tableTag = tableReport;
                        //check if item and add it
                        if (ItemsAdv.Count == 0)
                        {
                            // The temperature row is created only while the list is empty, so it
                            // is always the first row.
                            ItemsAdv.Add(new AdvertisingData()
                            {
                                SensorImage = "\uF2C9",
                                ValueAdv = advValue.StrDataValue + advValue.StrDataUnit,
                            });
                            ListHeight = 60;
                        }
                        else
                        {
                            // On a non-empty list only rows carrying the temperature glyph are
                            // updated. If no such row exists, nothing changes.
                            foreach (var adv in ItemsAdv)
                            {
                                if (adv.SensorImage == "\uF2C9")
                                {
                                    adv.ValueAdv = advValue.StrDataValue + advValue.StrDataUnit;
                                }
                            }
                        }
                    }
                    //check if humidity datagram
                    if (advValue.isHumidity())
                    {
                        // The humidity entry may come before the thermometer one.
                        if (tableTag == null)
                        {
                            // Humidity came first in this packet: a row with date, hour and RSSI
                            // is started, and its type is set just below.
                            tableTag = new TableReport()
                            {
                                Date = DateTime.Now.ToString("dd/MM/yyyy"),
                                Hour = DateTime.Now.ToString("HH:mm:ss"),
                                Rssi = this.Rssi,
                            };
                        }
                        // Trace: temperature then humidity turns the T row into RHT with Value1 as
                        // temperature and Value2 as humidity. Humidity then temperature gives an
                        // RHT row built in the temperature branch, which copies Value2.
                        tableTag.Type = TagType.RHT;
                        tableTag.Value2 = advValue.StrDataValue + advValue.StrDataUnit;
                        //check if item and add it
                        if (ItemsAdv.Count == 1)
                        {
                            // The humidity row is added only when exactly one row exists, normally
                            // the temperature row. On an empty list the else branch runs and,
                            // finding no humidity row, changes nothing.
                            ItemsAdv.Add(new AdvertisingData()
                            {
                                SensorImage = "\uF043",
                                ValueAdv = advValue.StrDataValue + advValue.StrDataUnit,
                            });
                            // Two rows at 60 each.
                            ListHeight = 120;
                        }
                        else
                        {
                            foreach (var adv in ItemsAdv)
                            {
                                if (adv.SensorImage == "\uF043")
                                {
                                    adv.ValueAdv = advValue.StrDataValue + advValue.StrDataUnit;
                                }
                            }
                        }
                    }

                    //check if mag & mov datagram
                    if (advValue.isMag() || advValue.isMov())
                    {
                        // In each LtValues tuple, Item1 is used as the label, Item2 as the unit
                        // and Item3 as the value. Magnet and movement packets read the first two
                        // tuples.
                        var tuple1 = advValue.LtValues[0];
                        var tuple2 = advValue.LtValues[1];
                        //Special tag type to prepare data to export
                        tableTag = new TableReport()
                        {
                            Type = TagType.MAG_MOV,
                            Date = DateTime.Now.ToString("dd/MM/yyyy"),
                            Hour = DateTime.Now.ToString("HH:mm:ss"),
                            Rssi = this.Rssi,
                            Value1 = tuple1.Item3.ToString(),
                            Value2 = tuple2.Item3.ToString(),
                        };
                        //check if item and add it
                        if (ItemsAdv.Count == 0)
                        {
                            string stateIcon = "\uF204";
                            // The first row's glyph depends on whether the first value equals
                            // exactly 1.0. Any other value keeps the default glyph.
                            if (tuple1.Item3.Equals(1d))
                            {
                                stateIcon = "\uF205";
                            }
                            ItemsAdv.Add(new AdvertisingData()
                            {
                                SensorImage = stateIcon ,
                                ValueAdv = tuple1.Item1.ToString()+" : "+tuple1.Item3.ToString()
                            });
                            // The second value always gets its own fixed glyph, which the update
                            // branch uses to find it.
                            ItemsAdv.Add(new AdvertisingData()
                            {
                                SensorImage = "\uF2F2",
                                ValueAdv = tuple2.Item1.ToString() + " : " + tuple2.Item3.ToString()
                            });
                            // Two rows at 60 each.
                            ListHeight = 120;
                        }
                        else
                        {
                            // Every row whose icon is neither the second-value glyph nor the
                            // battery glyph takes the first tuple's text and icon.
                            foreach (var adv in ItemsAdv)
                            {
                                if (adv.SensorImage == "\uF2F2")
                                {
                                    adv.ValueAdv = tuple2.Item1.ToString() + " : " + tuple2.Item3.ToString();
                                }
                                else if (adv.SensorImage != "\uF243")
                                {
                                    string stateIcon = "\uF204";
                                    if (tuple1.Item3.Equals(1d))
                                    {
                                        stateIcon = "\uF205";
                                    }
                                    adv.ValueAdv = tuple1.Item1.ToString() + " : " + tuple1.Item3.ToString();
                                    adv.SensorImage = stateIcon;
                                }
                            }
                        }
                    }

                    //check if accelerometer datagram
                    if (advValue.isAngular())
                    {
                        //Special tag type to prepare data to export
                        tableTag = new TableReport()
                        {
                            Type = TagType.ANG,
                            Date = DateTime.Now.ToString("dd/MM/yyyy"),
                            Hour = DateTime.Now.ToString("HH:mm:ss"),
                            Rssi = this.Rssi,
                            Value1 = advValue.LtValues[0].Item3.ToString() + advValue.LtValues[0].Item2,
                            Value2 = advValue.LtValues[1].Item3.ToString() + advValue.LtValues[0].Item2,
                            Value3 = advValue.LtValues[2].Item3.ToString() + advValue.LtValues[0].Item2,
                        };
                        //check if item and add it
                        if (ItemsAdv.Count == 0)
                        {
                            // One row per tuple, all with the same glyph. ListHeight is set to 180
                            // on every pass, the height for three rows.
                            foreach (var tuple in advValue.LtValues)
                            {
                                ItemsAdv.Add(new AdvertisingData()
                                {
                                    SensorImage = "\uF568",
                                    ValueAdv = tuple.Item1 + " :" + tuple.Item3.ToString() + tuple.Item2
                                });
                                ListHeight = 180;
                            }
                        }
                        else
                        {
                            // The first three rows are updated by position, so the row order from
                            // the first angular packet has to stay the same.
                            ItemsAdv[0].ValueAdv = advValue.LtValues[0].Item1 + " : " + advValue.LtValues[0].Item3.ToString() + advValue.LtValues[0].Item2;
                            ItemsAdv[1].ValueAdv = advValue.LtValues[1].Item1 + " : " + advValue.LtValues[1].Item3.ToString() + advValue.LtValues[1].Item2;
                            ItemsAdv[2].ValueAdv = advValue.LtValues[2].Item1 + " : " + advValue.LtValues[2].Item3.ToString() + advValue.LtValues[2].Item2;
                        }
                    }
                    //check if battery info is available in ADV
                    if (advValue.isBattery())
                    {
                        // Battery alone gives an ID-type row. If a sensor row already exists, only
                        // its Batt field is filled in.
                        if(tableTag == null) // if null create new
                        {
                            tableTag = new TableReport()
                            {
                                Type = TagType.ID,
                                Date = DateTime.Now.ToString("dd/MM/yyyy"),
                                Hour = DateTime.Now.ToString("HH:mm:ss"),
                                Rssi = this.Rssi,
                                Batt = advValue.StrDataValue + advValue.StrDataUnit,
                            };
                        } else
                        {
                           tableTag.Batt = advValue.StrDataValue + advValue.StrDataUnit;
                        }
                        //check if item and add it
                        if (!ItemsAdv.Any(o => o.SensorImage.Equals("\uF243")))
                        {
                            // The battery row is added once and adds 60 to the height, for example
                            // 120 to 180 after two sensor rows.
                            ItemsAdv.Add(new AdvertisingData()
                            {
                                SensorImage = "\uF243",
                                ValueAdv = advValue.StrDataValue + advValue.StrDataUnit,
                            });
                            ListHeight += 60;
                        }
                        else
                        {
                            foreach (var adv in ItemsAdv)
                            {
                                if (adv.SensorImage == "\uF243")
                                {
                                    adv.ValueAdv = advValue.StrDataValue + advValue.StrDataUnit;
                                }
                            }
                        }
                        // Leaves the loop, so service data entries after the battery entry in this
                        // packet are not read.
                        break;
                    }
                }
                //At this point even if no battery is sended in ADV and no other special tag type, send it a report for advData receve
                if (tableTag == null)
                {
                    // A packet with no recognised entry still yields an ID row with date, hour and
                    // RSSI, so every packet from the selected tag is reported.
                    tableTag = new TableReport()
                    {
                        Type = TagType.ID,
                        Date = DateTime.Now.ToString("dd/MM/yyyy"),
                        Hour = DateTime.Now.ToString("HH:mm:ss"),
                        Rssi = this.Rssi,
                    };
                }
                // This view model is the sender, so listeners must subscribe with
                // BluetoothPageViewModel as the sender type to receive NewAdvData.
                Xamarin.Forms.MessagingCenter.Send<BluetoothPageViewModel, TableReport>(this, "NewAdvData", tableTag);
                //Add new tag to export list
                DataAdv.Add(tableTag);
            }
        }

        /// <summary>
        /// On Page Disappear 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="emptyString"></param>
        private void OnStopScan(App sender, string emptyString)
        {
            // When the page is left for the datalogger page, stayConnected keeps the link; only
            // the scanner is stopped.
            if(!stayConnected)
                BluetoothService.Disconnect();
            BluetoothService.StopScanner();
            // Other App listeners are told the scan stopped, just as SwitchToScan does.
            Xamarin.Forms.MessagingCenter.Send<App, string>(Xamarin.Forms.Application.Current as App, "StopScanner", string.Empty);
        }

        /// <summary>
        /// When a new tag is selected
        /// </summary>
        private void OnItemClicked(App sender, string tagName)
        {
            //Item selected changed
            clearValues();
            // With the rows cleared, the next packets for the new tag go through the Count == 0
            // branches and rebuild the rows from scratch.
            ItemsAdv.Clear();
            //Service stop
            BluetoothService.Disconnect();
            //save new TAG in service
            BluetoothService.SetCurrentTag(tagName);
            // The export header takes the new tag's name before any report is collected.
            DataHandler.getInstance().DataToExport.TagName = tagName;
            //Update UI with tag name
            TagName = tagName;
            foreach (var tag in Items)
            {
                // If several entries match, the last one with a hex name wins. If none matches,
                // TagNameHexa keeps its previous value.
                if (tag.TagName == tagName && tag.TagNameHex != "")
                {
                    TagNameHexa = tag.TagNameHex;

                }
            }
            // The first pick replaces the empty placeholder with the configuration area; later
            // picks leave it shown.
            ConfigIsVisible = true;
            EmptyIsVisible = false;
            //Update UI with connection attente informations
            TagConnectState = TranslateExtension.GetLangRessource("BleTagDisconnected");
            ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue"];
            ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue_opac"];
        }

        /// <summary>
        /// Raised when the link comes up. It marks the page connected and, only for the first
        /// connect after ConnectTag, starts the diagnostic chain.
        /// </summary>
        private void OnTagConnected(App sender, string emptyString)
        {
            try
            {
                //Update UI with connection informations
                Connected = true;
                TagConnectState = TranslateExtension.GetLangRessource("BleTagConnected");
                ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["red_button"];
                ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["red_button_opac"];
                // Shows the connected-tag details area that clearValues hid.
                ConnecteDetails = true;

                if (sendInit)
                {
                    sendInit = false;
                    //Send first init commands for getting infos
                    BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD);
                    // The loading popup that ConnectTag opened closes only here, in StartTimer, or
                    // on disconnect.
                    RemovePopup();
                }
            }
            catch (Exception)
            {
                // On any exception the link is dropped and a short toast is shown instead of
                // leaving a half-set-up page.
                BluetoothService.Disconnect();
                DialogService.ShowToast("Error parsing data", 2000);
            }
    }

        /// <summary>
        /// The page returns to the disconnected look and scanning starts again, so the list keeps
        /// updating.
        /// </summary>
        private void OnTagDisconnected(App sender, string emptyString)
        {
            Connected = false;
            //Update UI with disconnection informations
            TagConnectState = TranslateExtension.GetLangRessource("BleTagDisconnected");
            ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue"];
            ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue_opac"];
            //Launch scanner again
            RemovePopup();
            BluetoothService.StartScanner();
        }

        private void OnRetryCommand(App sender, string emptyString)
        {
            // The RetrySend message only shows the same warning popup that is used when there is
            // no link.
            OpenPopUpWarning();

        }

        /// <summary>
        /// Parse and gathered values from data receive
        /// </summary>
        /// <param name="data"></param>
        private void OnDataReceived(App sender, string data)
        {
            // Answers are matched by substring in this order, and the first match wins. Each
            // diagnostic answer except the product and format ones sends the next command, which
            // forms the chain.
            try
            {
                //if infos are for Firmware of Tag
                if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_FW_INFO))
                {
                    // AdvFactory parses and keeps the firmware info; the values are then copied to
                    // the page and to the export header.
                    AdvFactory.getInstance().SetFwInfo(data);
                    //Get console firmware log
                    FirmVersion = AdvFactory.getInstance().DiagFirm.version;
                    DataHandler.getInstance().Firmware = FirmVersion;
                    FirmOpt = AdvFactory.getInstance().DiagFirm.opt;
                    DataHandler.getInstance().DataToExport.Firmware = FirmVersion;
                    DataHandler.getInstance().DataToExport.OptFirm = FirmOpt;
                    // En12830 becomes true only when the firmware version is in
                    // AppConfiguration.FIRM_EN12830 and the option text contains "12830";
                    // otherwise it is false. DataloggerWillAppear uses it to choose the password
                    // popup.
                    if (AppConfiguration.FIRM_EN12830.Contains(AdvFactory.getInstance().DiagFirm.version) && FirmOpt.Contains("12830"))
                    {
                        DataHandler.getInstance().En12830 = true;
                    } else
                    {
                        DataHandler.getInstance().En12830 = false;
                    }
                    // Second step of the chain. StartTimer checks that HwVersion was filled from
                    // this answer.
                    BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_TAG_DIAG_HW_ID_CMD);
                }
            //if infos are for Hardware of Tag
            else if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_HW_INFO))
                {
                    AdvFactory.getInstance().SetHwInfo(data);
                    //Get console hardware log
                    HwVersion = AdvFactory.getInstance().DiagHw.version;
                    HwProduct = AdvFactory.getInstance().DiagHw.product;
                    DataHandler.getInstance().DataToExport.Hardware = HwVersion;
                    DataHandler.getInstance().DataToExport.Produit = HwProduct;
                    // Third step: asks for the hardware options.
                    BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD);
                }
            //if infos are for Hardware option of Tag
            else if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_HW_DATA))
                {
                    AdvFactory.getInstance().SetHwOpt(data);
                    //Check if led or beep is available
                    HwLed = AdvFactory.getInstance().DiagHw.led;
                    HwBuzz = AdvFactory.getInstance().DiagHw.buzzer;
                    DataHandler.getInstance().DataToExport.LedOption = HwLed;
                    DataHandler.getInstance().DataToExport.BuzzOption = HwBuzz;
                    // A LED or buzzer counts as present when its option text does not contain
                    // "NO". This code never sets the flags back to false; clearValues does that
                    // for the next tag.
                    if (!HwLed.Contains("NO"))
                    {
                        LedConnected = true;
                    }
                    if (!HwBuzz.Contains("NO"))
                    {
                        BuzzConnected = true;
                    }
                    // Last chained request: the format list.
                    BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD);
                }
            //if infos are for Product of Tag
            else if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_PROD_CMD))
                {
                    // The product answer fills the order number and serial and sends no further
                    // command.
                    AdvFactory.getInstance().SetProData(data);
                    ProdCmdNo = AdvFactory.getInstance().DiagProd.cmd_number;
                    ProdSn = AdvFactory.getInstance().DiagProd.sn;
                }
                //if infos are for Current format of Tag
                else if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_FORMAT_CURR))
                {
                    // The current format string controls both the datalogger button and the Digi
                    // command area.
                    AdvFactory.getInstance().SetCurrentFormat(data);
                    FormatCurrent = AdvFactory.getInstance().DiagFormat.currentFormat;
                    DataHandler.getInstance().Format = FormatCurrent;
                    //Check if Dt40X have Id format and hide datalogger button
                    if (FormatCurrent.Equals("Id"))
                    {
                        // The datalogger button is hidden for the "Id" format. For other formats
                        // it is only shown again when the IXVETIA_VERSION setting is off.
                        DataloggerVisible = false;
                    } else if(!AppConfiguration.IXVETIA_VERSION)
                        {
                        DataloggerVisible = true;
                    }
                        //Show or not Digi command
                        if (FormatCurrent.Equals("Digi OUT"))
                    {
                        // The Digi commands are shown only for an exact "Digi OUT" match.
                        DigiCommand = true;
                    }
                    else
                    {
                        DigiCommand = false;
                    }
                }
                //if infos are for available format of Tag
                else if (data.Contains(ElaBleAvailableCommand.KEY_DIAG_FORMAT_LINE_JUMP))
                {
                    // AdvFactory parses the list of available formats from the answer.
                    AdvFactory.getInstance().SetCurrentFormatList(data);
                    //get all format available (4 Max)
                    foreach (var format in AdvFactory.getInstance().DiagFormat.availableFormats)
                    {
                        // Formats are added to the existing text with no separator, for example
                        // "A" then "B" gives "AB". clearValues empties it for each new tag.
                        FormatAvailable += format;
                    }
                }
                //if infos are for battery of Tag
                else if (data.Contains("volt"))
                {
                    // Any answer containing "volt" is treated as a battery voltage.
                    AdvFactory.getInstance().SetBattVoltage(data);
                    BattLevel = AdvFactory.getInstance().BattVoltage;
                    
                }
                //Otherwise
                else
                {
                    // Anything not recognised goes on as DataloggerCmdReceive, so the datalogger
                    // pages receive the tag's answers through this handler.
                    Xamarin.Forms.MessagingCenter.Send<App, string>(Xamarin.Forms.Application.Current as App, "DataloggerCmdReceive", data);
                    return;
                }
            }
            catch (Exception)
            {
                //interpretation Error
            }
        }

       
        #region DataLogger pages
        /// <summary>
        /// Opens the datalogger flow only with a link up, and sets stayConnected first so that
        /// OnStopScan keeps the link while the next page opens.
        /// </summary>
        private async Task DataloggerWillAppear()
        {
            if (!Connected)
            {
                await OpenPopUpWarning();
                return;
            }

            // Must be set before navigating, because leaving this page fires ScannerDissapear and
            // OnStopScan.
            stayConnected = true; // keep the connexion alive via BTService
            // En12830 tags go through the password popup; all others open the standalone
            // datalogger page.
            if (DataHandler.getInstance().En12830)
            {
                await OpenPopUpPwd();
            }
            else
            {
                await OpenDataloggerAlonePage();
            }
        }
        #endregion

        /// <summary>
        /// Start or stop scanning
        /// </summary>
        /// <returns></returns>
        private async Task SwitchToScan()
        {
            // IsBusy is set for the whole switch. The early return on a disabled adapter also
            // clears it.
            IsBusy = true;
            //if state scanning
            if (ScanState)
            {
                // Red power colour means the scan is stopped.
                PowerColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_red"];
                //stop scanning
                BluetoothService.StopScanner();
                await Task.Delay(50);

                //Update UI with End scanning
                ScannerState = TranslateExtension.GetLangRessource("BleScanFinish");
                Xamarin.Forms.MessagingCenter.Send<App, string>(Xamarin.Forms.Application.Current as App, "StopScanner", string.Empty);
                ScanState = false;
            }
            else
            {
                // The scanner is started and reset before the adapter check. If Bluetooth is off,
                // ScanState stays false and the tag list is not cleared.
                BluetoothService.StartScanner();
                BluetoothService.resetScan();
                if (!BluetoothService.CheckBluetoothState())
                {
                    IsBusy = false;
                    return;
                }
                // The list is cleared only once the adapter is known to be on; the new scan then
                // fills it again.
                Items.Clear();
                PowerColor = (Color)Xamarin.Forms.Application.Current.Resources["design_green"];
                await Task.Delay(50);
                
                //Update UI with Start scanning
                ScannerState = TranslateExtension.GetLangRessource("BleScanLoading");
                Xamarin.Forms.MessagingCenter.Send<App, string>(Xamarin.Forms.Application.Current as App, "StartScanner", string.Empty);
                ScanState = true;
            }

            IsBusy = false;
        }

        /// <summary>
        /// The first dialog picks a format from AppConfiguration.EXPORT_FORMAT, and ExportFactory
        /// writes DataAdv in that format and returns the file name.
        /// </summary>
        private async Task onExportFile()
        {
            string format = await DialogService.SelectActionAsync(TranslateExtension.GetLangRessource("DialogSelectionExport"), TranslateExtension.GetLangRessource("DialogSelectionTitleExport"), AppConfiguration.EXPORT_FORMAT);

           var fileName = Ela.Export.ExportFactory.getInstance().exportData(format, DataAdv);

            // A second dialog chooses the destination. Only the second entry of
            // EXPORT_DEVICE_ANDROID leads to an email; any other choice ends here with just the
            // written file.
            if ((await DialogService.SelectActionAsync(TranslateExtension.GetLangRessource("DialogSelectionExport"), TranslateExtension.GetLangRessource("DialogSelectionTitleExport"), AppConfiguration.EXPORT_DEVICE_ANDROID)).Equals(AppConfiguration.EXPORT_DEVICE_ANDROID[1]))
            {
                var message = new EmailMessage
                {
                    Subject = "Export - " + DateTime.Now.ToString("dd/MM/yyyy") + " - " + DateTime.Now.ToString("HH:mm:ss"),
                    Body = fileName
                };
                // The stored file name is turned into a full path for the attachment, and the name
                // itself becomes the mail body.
                string filePath = FileTools.GetFilePath(fileName);
                message.Attachments.Add(new EmailAttachment(filePath));
                // Xamarin.Essentials opens the platform mail composer with the file attached.
                await Email.ComposeAsync(message).ConfigureAwait(false);

            }
        }

        /// <summary>
        /// Connect to tag sekected
        /// </summary>
        /// <returns></returns>
        private async Task ConnectTag()
        {
            // Toggles the link: it connects when Connected is false and disconnects otherwise. The
            // real connected state arrives later through OnTagConnected.
            IsBusy = true;
            //if currently scanning
            if (!Connected)
            {
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("BleTagConnecting");
                await OpenPopUpLoading();
                // The 10 s watchdog starts before Connect on its own thread, so a connect that
                // hangs is still abandoned.
                new Thread(StartTimer).Start();
                //Connecting
                BluetoothService.Connect();
                await Task.Delay(100);
                //update UI
                ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["orange_button"];
                ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["orange_button_opac"];
                // The orange "connecting" look stays until OnTagConnected or the watchdog changes
                // it. sendInit is armed so the coming connect starts the diagnostic chain.
                TagConnectState = TranslateExtension.GetLangRessource("BleTagConnecting");

                //send ask connection
                sendInit = true;
                
            }
            else
            {
                //Disconnect selected tag
                BluetoothService.Disconnect();
                //update UI
                TagConnectState = TranslateExtension.GetLangRessource("BleTagDisconnected");
                ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue"];
                ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue_opac"];
                // Connected is cleared here directly, without waiting for TagDisconnected, and
                // scanning resumes.
                Connected = false;
                BluetoothService.StartScanner();
                await Task.Delay(50);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Runs on a background thread. After 10 s it drops the attempt, on the main thread, unless
        /// the link is up and the hardware ID answer, the second step of the chain, has filled
        /// HwVersion. clearValues empties HwVersion for each newly selected tag.
        /// </summary>
        private void StartTimer()
        {
            
            // Sleep blocks only this background thread. The check afterwards runs on the main
            // thread because it changes bound properties and navigation.
            System.Threading.Thread.Sleep(10000);
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // Trace: after 10 s, with Connected true but no hardware ID answer yet, HwVersion
                // is still empty from clearValues, so the attempt is dropped.
                if (!Connected || HwVersion == string.Empty || HwVersion == null)
                {
                    BluetoothService.Disconnect();
                    TagConnectState = TranslateExtension.GetLangRessource("BleTagDisconnected");
                    ButtonBorderColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue"];
                    ButtonBackColor = (Color)Xamarin.Forms.Application.Current.Resources["ela_light_blue_opac"];
                    Connected = false;
                    BluetoothService.StartScanner();
                    RemovePopup();
                }
            });
        }

        /// <summary>
        /// Sends the voltage command. The answer comes back through OnDataReceived's "volt" branch
        /// into BattLevel.
        /// </summary>
        private async Task AskForBattery()
        {
            if (!Connected)
            {
                await OpenPopUpWarning();
                return;
            }
            BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_VOLTAGE_STR);
            // After the first request the view shows the refresh control instead of the ask
            // control; clearValues restores it.
            RefreshView = true;
            AskView = false;
        }

        /// <summary>
        /// Same request as AskForBattery without touching the view toggles.
        /// </summary>
        private async Task RefreshBattery()
        {
            if (!Connected)
            {
                await OpenPopUpWarning();
                return;
            }
            BluetoothService.SendCommand(ElaBleAvailableCommand.COMMAND_VOLTAGE_STR);
        }
        #region refreshviewInformationsPage
        public string ScannerState { get => scannerState; set => SetProperty(ref scannerState, value); }

        /// <summary>
        /// ConnecteDetails is backed by the field details, which clearValues and OnTagConnected
        /// set.
        /// </summary>
        public bool ConnecteDetails { get => details; set => SetProperty(ref details, value); }

        /// <summary>
        /// Replacing the whole collection raises a change, but handlers such as OnNewTagAdd work on
        /// whichever instance the property holds at that moment.
        /// </summary>
        public ObservableCollection<TagBluetooth> Items { get => items; set => SetProperty(ref items, value); }

        public ObservableCollection<AdvertisingData> ItemsAdv { get => itemsAdv; set => SetProperty(ref itemsAdv, value); }

        public string TagConnectState { get => tagConnectState; set => SetProperty(ref tagConnectState, value); }

        public string TagName { get => tagName; set => SetProperty(ref tagName, value); }

        public string Rssi { get => rssi; set => SetProperty(ref rssi, value); }

        public string ValueAdv { get => valueAdv; set => SetProperty(ref valueAdv, value); }

        public string RssiImage { get => rssiImage; set => SetProperty(ref rssiImage, value); }

        public string Data { get => data; set => SetProperty(ref data, value); }

        public string AdvFormat { get => advFormat; set => SetProperty(ref advFormat, value); }

        public string AdvValue { get => advValue; set => SetProperty(ref advValue, value); }

        public string SensorImage { get => sensorImage; set => SetProperty(ref sensorImage, value); }
        public string FirmVersion { get => firmVersion; set => SetProperty(ref firmVersion, value); }
        public string FirmOpt { get => firmOpt; set => SetProperty(ref firmOpt, value); }
        public string ProdCmdNo { get => prodCmdNo; set => SetProperty(ref prodCmdNo, value); }
        public string ProdSn { get => prodSn; set => SetProperty(ref prodSn, value); }
        public bool DigiCommand { get => digiCommand; set => SetProperty(ref digiCommand, value); }
        public string FormatCurrent { get => formatCurrent; set => SetProperty(ref formatCurrent, value); }
        /// <summary>
        /// Filled only by the concatenation in OnDataReceived; starts out null until clearValues
        /// sets it empty.
        /// </summary>
        public string FormatAvailable { get => formatAvailable; set => SetProperty(ref formatAvailable, value); }
        public string HwVersion { get => hwVersion; set => SetProperty(ref hwVersion, value); }
        public string HwProduct { get => hwProduct; set => SetProperty(ref hwProduct, value); }
        public string HwLed { get => hwLed; set => SetProperty(ref hwLed, value); }
        public string HwBuzz { get => hwBuzz; set => SetProperty(ref hwBuzz, value); }
        public Color PowerColor { get => powerColor; set => SetProperty(ref powerColor, value); }

        /// <summary>
        /// Set in OnUpdateAdv from the number of sensor rows, 60 per row.
        /// </summary>
        public int ListHeight { get => listHeight; set => SetProperty(ref listHeight, value); }

        public Color ButtonBorderColor { get => buttonBorderColor; set => SetProperty(ref buttonBorderColor, value); }

        public Color ButtonBackColor { get => buttonBackColor; set => SetProperty(ref buttonBackColor, value); }

        /// <summary>
        /// These flags enable the LED and buzzer controls, and the hardware options answer sets
        /// them.
        /// </summary>
        public bool LedConnected { get => ledConnected; set => SetProperty(ref ledConnected, value); }
        public bool BuzzConnected { get => buzzConnected; set => SetProperty(ref buzzConnected, value); }

        public string LedIcon { get => ledIcon; set => SetProperty(ref ledIcon, value); }

        public string BuzzIcon { get => buzzIcon; set => SetProperty(ref buzzIcon, value); }
        /// <summary>
        /// Holds Active, Desactive or the translated unknown text; the animation loops compare it
        /// with Active.
        /// </summary>
        public string LedState { get => ledState; set => SetProperty(ref ledState, value); }
        public string BuzzState { get => buzzState; set => SetProperty(ref buzzState, value); }

        public Color LedBackground { get => ledBackground; set => SetProperty(ref ledBackground, value); }

        public Color BuzzBackground { get => buzzBackground; set => SetProperty(ref buzzBackground, value); }

        #endregion


        #endregion

        /// <summary>
        /// Update adv for filter
        /// </summary>
        private void OnChangeFilter()
        {
            // The tags already listed are dropped; after resetScan, the scan adds again only
            // devices that pass the new filter.
            Items.Clear();
            // The filter is sent upper-cased, so the text typed in the box is matched without
            // regard to letter case.
            BluetoothService.setFilter(FilterText.ToUpper());
            BluetoothService.resetScan();
        }

        /// <summary>
        /// Clear view items
        /// </summary>
        private void clearValues()
        {
            // List to export
            DataAdv.Clear();
            //Clear all Informations in the tag connect details view
            Xamarin.Forms.MessagingCenter.Send<BluetoothPageViewModel, bool>(this, "ResetAdvData", false);
            // The glyph and state text go back to the same "unknown" values InitText sets.
            LedIcon = "\uF128";
            BuzzIcon = "\uF128";
            LedState = TranslateExtension.GetLangRessource("BleStateUnknown");
            BuzzState = TranslateExtension.GetLangRessource("BleStateUnknown");
            LedConnected = false;
            BuzzConnected = false;
            ConnecteDetails = false;
            FirmVersion = string.Empty;
            FirmOpt = string.Empty;
            // HwVersion must be empty here, because StartTimer treats an empty value as "no
            // hardware answer" when it decides to drop a connection.
            HwVersion = string.Empty;
            HwProduct= string.Empty;
            HwLed= string.Empty;
            HwBuzz= string.Empty;
            ProdCmdNo= string.Empty;
            ProdSn= string.Empty;
            FormatCurrent= string.Empty;
            FormatAvailable= string.Empty;
            RefreshView = false;
            AskView = true;
            // The next tag's firmware answer sets En12830 again; until then the datalogger action
            // does not ask for a password.
            DataHandler.getInstance().En12830 = false;
            stayConnected = false;

        }
    }
}
