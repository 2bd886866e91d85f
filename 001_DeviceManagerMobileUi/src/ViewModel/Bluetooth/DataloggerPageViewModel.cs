/*
 * Drives the page for a Bluetooth tag's data logger. On construction it shows a loading popup,
 * fills the export settings from the shared DataHandler singleton and starts a chain of
 * password-prefixed commands that reads calibration coefficients, calibration state, report result
 * and start date, each reply sending the next command. Replies come in through the MessagingCenter
 * "DataReceived" message and are routed by substring either to acknowledgement handling for set,
 * start and stop commands or to read handling. An export raises a pending flag, fetches logger
 * rows and calibration data only when they are missing, then builds the file through
 * ExportFactory, writes it and can mail it. Every value read is also copied into DataHandler's
 * DataToExport, which is the object handed to the exporter.
 */
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Ela.Export;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth
{
    public class DataloggerPageViewModel : Base.ViewModelBase
    {
        private string _polyCoeff;
        private string _stateCalib;
        private string _setCalibState;
        private string _resCalibState;
        private string _dateStartDatalogger;
        /// <summary>
        /// Set by ExportClick and cleared at the end of ExportAllInfo. ExportAllInfo does nothing
        /// while it is false, so a "DataloggEnd" message that arrives without an export click
        /// writes no file.
        /// </summary>
        private bool exportPending = false;

        private string _entryFileName;
        

        private object _selectedItemFormat;
        private object _selectedItemExport;
        private bool _chkDatalogger;
        private bool _chkSummary;
        private bool _chkCalib;
        private bool _switchEn12830Format;
        private bool _chkDataloggerEna;
        private bool _chkSummaryEna;
        private bool _chkCalibEna;
        private string _labelTagName;
        private string _labelTagFormat;
        private string _labelFirm;
        private bool _stackEn12830Part;
        private bool _switchEn12Value;

        private List<string> _listFormatSource;
        private List<string> _listExportSource;

        private Task OpenPopUpWarning()
        {
            return NavigationService.NavigateToPopupAsync<BleWarningViewModel>();
        }
        private Task OpenFailPage()
        {
            return NavigationService.NavigateToPopupAsync<BleFailViewModel>();
        }

        private Task OpenSucessPage()
        {
            return NavigationService.NavigateToPopupAsync<BleSucessCmdViewModel>();
        }

        private Task OpenPopUpLoading()
        {
            return NavigationService.NavigateToPopupAsync<BleLoadingViewModel>();
        }
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync();
        }
        private Task OpenReportCalib()
        {
            return NavigationService.NavigateToAsync<DataloggerReportCalibViewModel>(true);
        }
        private Task OpenStartDatalogger()
        {
            return NavigationService.NavigateToPopupAsync<DataloggerStartViewModel>();
        }
        private Task OpenFullReport()
        {
            return NavigationService.NavigateToAsync<DataloggerReportViewModel>(true);
        }
        /// <summary>
        /// These are expression-bodied, so each read of a command property builds a new
        /// AsyncCommand.
        /// </summary>
        public ICommand OnSetCalibState => new Utils.AsyncCommand(SendCalibState);
        public ICommand ShowCalibReport => new Utils.AsyncCommand(openReport);

        /// <summary>
        /// Starting opens a popup instead of sending a command here. The start reply is recognised
        /// later in computeSendCommand through DATALOGGER_START_STR.
        /// </summary>
        public ICommand StartDatalogger => new Utils.AsyncCommand(OpenStartDatalogger);

        public ICommand StopDatalogger => new Utils.AsyncCommand(stopDatalogger);

        public ICommand ShowFullReport => new Utils.AsyncCommand(openFullReport);

        public ICommand ExportData => new Utils.AsyncCommand(ExportClick);

        public ICommand OpenFileList => new Utils.AsyncCommand(OpenFileListPage);

        private Task OpenPopUpLoadingExport()
        {
            return NavigationService.NavigateToPopupAsync<ExportLoadingViewModel>();
        }

        private Task OpenFileListPage()
        {
            return NavigationService.NavigateToAsync<FileListViewModel>(true);
        }

        public string PolyCoeff
        {
            get => _polyCoeff;
            set => SetProperty(ref _polyCoeff, value);
        }
        public string StateCalib
        {
            get => _stateCalib;
            set => SetProperty(ref _stateCalib, value);
        }
        public string SetCalibState
        {
            get => _setCalibState;
            set => SetProperty(ref _setCalibState, value);
        }
        public string ResCalibState
        {
            get => _resCalibState;
            set => SetProperty(ref _resCalibState, value);
        }
        public string DateStartDatalogger
        {
            get => _dateStartDatalogger;
            set => SetProperty(ref _dateStartDatalogger, value);
        }

        public string EntryFileName
        {
            get => _entryFileName;
            set => SetProperty(ref _entryFileName, value);
        }

        public object SelectedItemFormat
        {
            get => _selectedItemFormat;
            set => SetProperty(ref _selectedItemFormat, value);
        }
        public object SelectedItemExport
        {
            get => _selectedItemExport;
            set => SetProperty(ref _selectedItemExport, value);
        }
        public bool ChkDatalogger
        {
            get => _chkDatalogger;
            set => SetProperty(ref _chkDatalogger, value);
        }
        public bool ChkCalib
        {
            get => _chkCalib;
            set => SetProperty(ref _chkCalib, value);
        }
        public bool SwitchEn12830Format
        {
            get => _switchEn12830Format;
            set => SetProperty(ref _switchEn12830Format, value);
        }
        public bool ChkSummary
        {
            get => _chkSummary;
            set => SetProperty(ref _chkSummary, value);
        }
        public bool StackEn12830Part
        {
            get => _stackEn12830Part;
            set => SetProperty(ref _stackEn12830Part, value);
        }
        public string LabelTagName
        {
            get => _labelTagName;
            set => SetProperty(ref _labelTagName, value);
        }
        public string LabelTagFormat
        {
            get => _labelTagFormat;
            set => SetProperty(ref _labelTagFormat, value);
        }
        public string LabelFirm
        {
            get => _labelFirm;
            set => SetProperty(ref _labelFirm, value);
        }
        public List<string> ListFormatSource
        {
            get => _listFormatSource;
            set => SetProperty(ref _listFormatSource, value);
        }
        public List<string> ListExportSource
        {
            get => _listExportSource;
            set => SetProperty(ref _listExportSource, value);
        }
        public bool ChkDataloggerEna
        {
            get => _chkDataloggerEna;
            set => SetProperty(ref _chkDataloggerEna, value);
        }
        public bool ChkCalibEna
        {
            get => _chkCalibEna;
            set => SetProperty(ref _chkCalibEna, value);
        }
        public bool ChkSummaryEna
        {
            get => _chkSummaryEna;
            set => SetProperty(ref _chkSummaryEna, value);
        }

        /// <summary>
        /// The setter assigns the field directly instead of calling SetProperty, so this property
        /// raises no change notification. The toggle logic runs on every set, even when the value
        /// is unchanged, and resets the format list and check boxes each time.
        /// </summary>
        public bool SwitchEn12Value {
            get { return _switchEn12Value; }
            set
            {
                _switchEn12Value = value;
                SwitchEn12830Value_Toggled(value);
            }
        }

        /// <summary>
        /// Substring searched for in the tag's OptFirm text to decide which firmware label and
        /// which EN 12830 block the page shows.
        /// </summary>
        private string KEY_EN12830 = "12830";
        
        public DataloggerPageViewModel()
        {
            InitSubscribeMessage();
            // PopupText is set on the shared DataHandler before each popup is opened. The popups
            // are navigated to without arguments, so this is the only text given to them.
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("DataloggerGetInfos");
            // Not awaited, so the constructor continues at once and the read chain starts while
            // the popup opens.
            OpenPopUpLoading();
            initExport();
            // First step of the read chain. The coefficient reply sends READ_CALIB_EN, that reply
            // sends READ_REPORT_RES, that reply sends READ_START_DATE, and the start-date reply
            // closes the popup.
            sendCmdPwd(ElaBleAvailableCommand.READ_CALIB_COEF_STR);
            // Three seconds later the loading popup is removed, on the main thread, unless the read
            // chain has already done so with the start date.
            Task.Delay(3000).ContinueWith(t => Device.BeginInvokeOnMainThread(() =>
            {
                // DateStartDatalogger is only assigned by the last step of the read chain. A null
                // value therefore means the chain has not finished, and the popup is still open.
                if (DateStartDatalogger == null)
                {
                    RemovePopup();
                }
            }));
        }

        private void initExport()
        {
            // The switch starts on; the lists and check boxes set below then replace what its
            // Toggled logic chose.
            SwitchEn12Value = true;

            LabelTagName = DataHandler.getInstance().DataToExport.TagName;
            LabelTagFormat = DataHandler.getInstance().Format;
            // When OptFirm contains "12830", the label shows OptFirm and the EN 12830 block is
            // visible. Otherwise the label shows the plain Firmware string and the block is
            // hidden.
            if (DataHandler.getInstance().DataToExport.OptFirm.Contains(KEY_EN12830))
            {
                LabelFirm = DataHandler.getInstance().DataToExport.OptFirm;
                StackEn12830Part = true;
            }
            else
            {
                LabelFirm = DataHandler.getInstance().DataToExport.Firmware;
                StackEn12830Part = false;
            }

            ListFormatSource = AppConfiguration.EXPORT_FORMAT;
            SelectedItemFormat = AppConfiguration.EXPORT_FORMAT[0];
            // Index 0 of the export device list is the default target. ExportAllInfo treats index
            // 1 as sending the file by email.
            ListExportSource = AppConfiguration.EXPORT_DEVICE_ANDROID;
            SelectedItemExport = AppConfiguration.EXPORT_DEVICE_ANDROID[0];

            // File name is the tag name with spaces turned into underscores, then the date as
            // ddMMyyyy and the time as HH, "h", mm, so tag "Tag A" at 14:07 gives
            // "Tag_A_<ddMMyyyy>_14h07". The extension is added only at export time.
            EntryFileName = DataHandler.getInstance().DataToExport.TagName.Replace(' ', '_') + "_" + DateTime.Now.Date.ToString("ddMMyyyy") + "_" + DateTime.Now.ToString("HH'h'mm");

            ChkCalibEna = true;
            ChkSummaryEna = true;
            ChkDataloggerEna = true;

            // Rows and calibration read from an earlier logger are not this one's: the export
            // downloads them again.
            DataHandler.getInstance().DataToExport.ListReportFull.Clear();
            DataHandler.getInstance().DataToExport.NbMeasureEtalon = null;
        }

        /// <summary>
        /// When on, only the EN 12830 formats are offered, just the datalogger box is checked and
        /// all three boxes are disabled. When off, the general formats return and the boxes are
        /// enabled again, but their checked states stay as they were.
        /// </summary>
        private void SwitchEn12830Value_Toggled(bool Value)
        {
            if (Value)
            {
                ListFormatSource = AppConfiguration.EXPORT_FORMAT_EN12830;
                SelectedItemFormat = AppConfiguration.EXPORT_FORMAT_EN12830[0];
                ChkCalib = ChkSummary = false;
                ChkDatalogger = true;

                ChkCalibEna = ChkSummaryEna = ChkDataloggerEna = false;
            }
            else
            {
                ListFormatSource = AppConfiguration.EXPORT_FORMAT;
                SelectedItemFormat = AppConfiguration.EXPORT_FORMAT[0];
                ChkCalibEna = ChkSummaryEna = ChkDataloggerEna = true;
            }
           
        }

        /// <summary>
        /// checkAllInfo is async void and is not awaited. The command therefore completes once the
        /// loading popup is open, before any data is fetched or written.
        /// </summary>
        private async Task ExportClick()
        {
            exportPending = true;
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("ExportStart");
            await OpenPopUpLoadingExport();
            checkAllInfo();  
        }

        /// <summary>
        /// Three cases are possible. With the datalogger box checked and no rows stored, only
        /// GetDataloggerData is called, and the export continues when "DataloggEnd" reaches
        /// OnDataloggReceived. With rows present but calibration wanted and NbMeasureEtalon null,
        /// calibration is requested and the export runs after 500 ms. In every other case the
        /// export runs at once. Because initExport clears both values, the first export from this
        /// page with the datalogger box checked always downloads the rows.
        /// </summary>
        private async void checkAllInfo()
        {
                if (ChkDatalogger && DataHandler.getInstance().DataToExport.ListReportFull.Count == 0)
                {
                    BluetoothService.GetDataloggerData();
                }
                else if (ChkCalib && DataHandler.getInstance().DataToExport.NbMeasureEtalon == null)
                {
                    BluetoothService.GetCalibData();
                    // No reply is awaited here. ExportAllInfo runs after a fixed 500 ms and uses
                    // whatever DataToExport holds at that point.
                    await Task.Delay(500);
                    ExportAllInfo();
                }
                else
                {
                    ExportAllInfo();
                }
        }

        /// <summary>
        /// Runs on every "DataloggEnd" message, and its bool argument is not used. If calibration
        /// is checked and still missing, it requests the calibration data, then waits 500 ms before
        /// exporting. The export itself proceeds only while exportPending is true.
        /// </summary>
        private async void OnDataloggReceived(object sender, bool arg)
        {
            if (ChkCalib && DataHandler.getInstance().DataToExport.NbMeasureEtalon == null)
            {
                BluetoothService.GetCalibData();
            }

            await Task.Delay(500);
            ExportAllInfo(); 
        }

        private async void ExportAllInfo()
        {
            if (exportPending)
            {
                // The file name is the entry text with spaces turned into underscores, a dot, then
                // the selected format item's text. For example, entry "my log" with format item F
                // gives "my_log.F".
                DataHandler.getInstance().DataToExport.FileName =   EntryFileName.Replace(' ', '_') + "." + SelectedItemFormat;

                // The exporter is chosen from the selected format, the three check boxes and the
                // EN 12830 switch. A null result writes nothing and the method returns at once.
                ExportBase exporter = ExportFactory.getInstance().exportData(DataHandler.getInstance().DataToExport, SelectedItemFormat, ChkDatalogger, ChkSummary, ChkCalib, SwitchEn12Value);

                if(exporter == null)
                {
                    return;
                }
                
                // Written under the same name that GetFilePath resolves below, so the mail
                // attachment points to this file.
                FileTools.WriteFile(DataHandler.getInstance().DataToExport.FileName, exporter.DataText);

                // When the second export target is selected, the platform's mail composer opens.
                // The subject holds the current date and time as dd/MM/yyyy and HH:mm:ss, the body
                // holds the file name, and the file is attached.
                if (SelectedItemExport.Equals(AppConfiguration.EXPORT_DEVICE_ANDROID[1]))
                {
                    var message = new EmailMessage
                    {
                        Subject = "Export - " + DateTime.Now.ToString("dd/MM/yyyy") + " - " + DateTime.Now.ToString("HH:mm:ss"),
                        Body = DataHandler.getInstance().DataToExport.FileName
                    };

                    var path = FileTools.GetFilePath(DataHandler.getInstance().DataToExport.FileName);

                    message.Attachments.Add(new EmailAttachment(path));
                    await Email.ComposeAsync(message);
                }
                // The flag is cleared before the popup is removed, so later "DataloggEnd" messages
                // no longer trigger a write.
                exportPending = false;
                await RemovePopup();
            }

        }

        private void InitSubscribeMessage()
        {
            // The first two subscriptions pass the application object, cast to App, as the
            // subscriber. The "DataloggEnd" subscription uses this view model and accepts any
            // sender.
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "DataReceived", (sender, data) => OnDataReceived(sender, data));
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "TagDisconnected", (sender, data) => OnTagDisconnected(sender, data));
            MessagingCenter.Subscribe<Object, bool>(this, "DataloggEnd", (sender, arg) =>
            {
                OnDataloggReceived(sender, arg);
            });
        }

        private Task openReport()
        {
            return OpenReportCalib();
        }
            
        private Task openFullReport()
        {
            return OpenFullReport();
        } 
        
        
        /// <summary>
        /// Sends the stop command only. Success or failure is shown when the reply containing
        /// DATALOGGER_STOP_STR reaches computeSendCommand.
        /// </summary>
        private async Task stopDatalogger()
        {
            sendCmdPwd(ElaBleAvailableCommand.DATALOGGER_STOP_STR);
        }

        private async Task SendCalibState()
        {
            // SetCalibState holds the action label that computeSendCommand and the read chain
            // assign. parseToBool turns that label into the option text appended after the
            // password.
            sendCmdPwd(ElaBleAvailableCommand.SET_CALIB_EN_STR, (DataloggerFactory.getInstance().parseToBool(SetCalibState)));
        }

        private void sendCmdPwd(string cmd, string opt = "")
        {
            // The command, the stored logger password and the option are joined with no separator.
            // For example, command C, password p and option 1 give "Cp1".
            BluetoothService.SendCommand(cmd + DataHandler.getInstance().DataloggerPassword + opt);
        }

        /// <summary>
        /// The tests run in order and the first match wins. Any reply containing "DENIED" or "not"
        /// shows a failure popup and goes no further, and a reply containing "SET" or
        /// "DATALOGGER_S" is never treated as a read reply.
        /// </summary>
        private void OnDataReceived(App sender, string data)
        {
            if (data.Contains("DENIED"))
            {
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtBadPwd");
                OpenFailPage();
            }
            else if (data.Contains("not"))
            {
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtLogAlreadyStoped");
                OpenFailPage();
            } else if (data.Contains("SET") || data.Contains("DATALOGGER_S"))
            {
                computeSendCommand(data);
            }
            else
            {
                computeReceiveCommand(data);
            }
        }

        private void computeSendCommand(string data)
        {
            // "1" is tested before "0", so a reply containing both digits counts as enabled. On
            // success, the state label and the action label swap to the opposite pair.
            if (data.Contains(ElaBleAvailableCommand.SET_CALIB_EN_STR))
            {
                if (data.Contains("1"))
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtSucessActive");
                    OpenSucessPage();
                    StateCalib = TranslateExtension.GetLangRessource("TxtCalibActive");
                    SetCalibState = TranslateExtension.GetLangRessource("SetCalibStateInactive");
                }
                else if (data.Contains("0"))
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtSucessDesactive");
                    OpenSucessPage();
                    StateCalib = TranslateExtension.GetLangRessource("TxtCalibInactive");
                    SetCalibState = TranslateExtension.GetLangRessource("SetCalibStateActive");
                }
                else
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtFailCalib");
                    OpenFailPage();
                }
            }
            else if (data.Contains(ElaBleAvailableCommand.DATALOGGER_START_STR))
            {
                if (data.Contains("Success"))
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtSucessDatalogStart");
                    OpenSucessPage();
                }
                else
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtFailDatalogger");
                    OpenFailPage();
                }
            }
            else if (data.Contains(ElaBleAvailableCommand.DATALOGGER_STOP_STR))
            {
                if (data.Contains("Success"))
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtSucessDatalogStop");
                    OpenSucessPage();
                }
                else
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtFailDatalogger");
                    OpenFailPage();
                }
            }
        }

        private void computeReceiveCommand(string data)
        {
            // The no-coefficient key is tested first, so a reply that contains both keys is
            // treated as having no coefficients. Either branch moves the chain on to
            // READ_CALIB_EN.
            if (data.Contains(ElaBleAvailableCommand.KEY_EN_NO_COEFF))
            {
                PolyCoeff = TranslateExtension.GetLangRessource("DataloggerNoCoeff");
                DataHandler.getInstance().DataToExport.Coeffs = PolyCoeff;
                sendCmdPwd(ElaBleAvailableCommand.READ_CALIB_EN_STR);
               
            }
            else if (data.Contains(ElaBleAvailableCommand.KEY_EN_COEFF))
            {
                PolyCoeff = DataloggerFactory.getInstance().parseCoeff(data);
                DataHandler.getInstance().DataToExport.Coeffs = PolyCoeff;
                sendCmdPwd(ElaBleAvailableCommand.READ_CALIB_EN_STR);
            }
            else if (data.Contains(ElaBleAvailableCommand.READ_CALIB_EN_STR))
            {
                // The same parser is used for the calibration state here and for the report result
                // in the next branch.
                StateCalib = DataloggerFactory.getInstance().parseCalibEn(data);
                DataHandler.getInstance().DataToExport.CalibrationState = StateCalib;
                SetCalibState = DataloggerFactory.getInstance().getCalibAction(data);
                sendCmdPwd(ElaBleAvailableCommand.READ_REPORT_RES_STR);
            }
            else if (data.Contains(ElaBleAvailableCommand.READ_REPORT_RES_STR))
            {
                ResCalibState = DataloggerFactory.getInstance().parseCalibEn(data);
                DataHandler.getInstance().DataToExport.StateReportCalibration = ResCalibState;
                sendCmdPwd(ElaBleAvailableCommand.READ_START_DATE_STR);
            }
            else if (data.Contains(ElaBleAvailableCommand.READ_START_DATE_STR))
            {
                DateStartDatalogger = DataloggerFactory.getInstance().parseDateStart(data);
                DataHandler.getInstance().DataToExport.StartDateReport = DateStartDatalogger;
                // The read chain ends here. Because the start date is now set, the constructor's
                // three-second check skips its own popup removal.
                RemovePopup();
            }
        }
        private void OnTagDisconnected(App sender, string empty)
        {
            // A disconnection only shows the warning popup. An export in progress keeps
            // exportPending set.
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtConnectionError");
            OpenPopUpWarning();
        }
    }
}
