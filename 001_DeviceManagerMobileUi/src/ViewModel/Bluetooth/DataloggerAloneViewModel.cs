/*
 * Drives a datalogger screen: on creation it shows a loading popup, subscribes to Bluetooth and
 * disconnect messages, and sends one download command chosen by the tag's firmware. Reply chunks
 * from BluetoothService build up in fullReport until an end marker appears. computeData then
 * parses the buffer as the older or the newer text layout into a dictionary keyed by timestamp.
 * The updateUi methods publish that dictionary as the Data table and DataReport, clear the buffer
 * and close the popup. ExportClick separately writes DataHandler's DataToExport to a file and can
 * attach it to an email draft.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Ela.Export;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Service;
using DeviceManagerMobileUi.Service.Bluetooth;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using static ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected.ElaBleAvailableCommand;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth
{
    public class DataloggerAloneViewModel : ViewModelBase
    {
        #region declaration

        public ICommand RefreshCommand { get; set; }

        private string tagName;
        private string tagMac;
        private string tagFirm;
        private string reportStartDate;

        /// <summary>
        /// Receive buffer for the current reply; OnDataReceived appends to it and the updateUi
        /// methods reset it to empty once a reply has been parsed.
        /// </summary>
        private string fullReport;
        /// <summary>
        /// Result of the newer layout; computeNewData replaces it on every parse and generateTabNew
        /// reads its Data dictionary.
        /// </summary>
        FullReport Report;
        /// <summary>
        /// Result of the older layout, filled by computeOldData and read by updateUiOld.
        /// </summary>
        OldReport OldReport;

        private bool isRefresh;
        private ObservableCollection<TableReport> data;

        private Chart chartData;

        //Export
        private Dictionary<String, String> dataReport;

        private string entryFileName;
        private object selectedItemFormat;
        private object selectedItemExport;
        private bool chkDatalogger;
        private bool chkSummary;
        private bool chkCalib;
        private bool switchEn12830Format;
        private bool chkDataloggerEna;
        private bool chkSummaryEna;
        private bool chkCalibEna;
        private string labelTagName;
        private string labelTagFormat;
        private string labelFirm;
        private bool stackEn12830Part;
        private bool switchEn12Value;

        private List<String> listFormatSource;
        private List<String> listExportSource;

        #endregion

        #region Open view
        private Task OpenPopUpWarning() => NavigationService.NavigateToPopupAsync<BleWarningViewModel>(true);

        private Task OpenPopUpLoading() => NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(true);

        private Task OpenFailPage() => NavigationService.NavigateToPopupAsync<BleFailViewModel>(true);

        private Task RemovePopup() => NavigationService.RemovePopupAsync(true);

        private Task OpenPopUpLoadingExport() => NavigationService.NavigateToPopupAsync<ExportLoadingViewModel>(true);

        private Task OpenFileListPage() => NavigationService.NavigateToAsync<FileListViewModel>(true);

        #endregion

        #region Behaviour : ICommand

        /// <summary>
        /// Both properties build a new AsyncCommand each time they are read.
        /// </summary>
        public ICommand ExportData => new AsyncCommand(ExportClick);
        public ICommand OpenFileList => new AsyncCommand(OpenFileListPage);

        #endregion

        #region constructor

        public DataloggerAloneViewModel()
        {
            RefreshCommand = new Command(CmdRefresh);
            fullReport = String.Empty;

            Report = new FullReport();

            // initExport reads DataHandler's DataToExport, so that object must already be set when
            // this view model is created.
            initExport();

            // Subscribing before the command is sent means no reply chunk can arrive unhandled.
            InitSubscribeMessage();

            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("DataloggerGetInfos");
            // The popup task is not awaited, so the command below goes out while the popup is
            // still opening; the reply handlers later close it.
            OpenPopUpLoading();

            // Firmware listed in BLE_DATALOGGER_NEW gets COMMAND_LOG_UART_STR with an empty
            // option, and any other firmware gets COMMAND_DATA_LOGGER_GET; the reply format is
            // detected later from the buffer, not from this choice.
            if (FirmEla.BLE_DATALOGGER_NEW.Contains(DataHandler.getInstance().Firmware))
            {
                sendCommand(COMMAND_LOG_UART_STR, "");
            }
            else
            {
                sendCommand(COMMAND_DATA_LOGGER_GET);
            }
        }

        private void initExport()
        {
            LabelTagName = DataHandler.getInstance().DataToExport.TagName;
            LabelTagFormat = DataHandler.getInstance().Format;
            LabelFirm = DataHandler.getInstance().DataToExport.Firmware;

            ListFormatSource = AppConfiguration.EXPORT_FORMAT;
            // Defaults to the first format and the first export target; ExportClick treats the
            // second export entry as the email route, so that list needs at least two items.
            SelectedItemFormat = AppConfiguration.EXPORT_FORMAT[0];
            ListExportSource = AppConfiguration.EXPORT_DEVICE_ANDROID;
            SelectedItemExport = AppConfiguration.EXPORT_DEVICE_ANDROID[0];

            // Spaces in the tag name become underscores, then the date as ddMMyyyy and the time as
            // HH'h'mm are appended, e.g. tag "Cold Box" at 14:07 gives
            // "Cold_Box_<ddMMyyyy>_14h07".
            EntryFileName = DataHandler.getInstance().DataToExport.TagName.Replace(' ', '_') + "_" + DateTime.Now.Date.ToString("ddMMyyyy") + "_" + DateTime.Now.ToString("HH'h'mm");
        }

        private async Task ExportClick()
        {
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("ExportStart");
            await OpenPopUpLoadingExport();

            // Spaces are replaced again because the user may have edited EntryFileName; the
            // selected format's text becomes the extension.
            DataHandler.getInstance().DataToExport.FileName = EntryFileName.Replace(' ', '_') + "." + SelectedItemFormat.ToString();
             
            var exporter = ExportFactory.getInstance().exportData(DataHandler.getInstance().DataToExport, SelectedItemFormat, true, false, false, false);

            // The file is always written, and the email branch below only attaches that same file
            // by its path.
            FileTools.WriteFile(DataHandler.getInstance().DataToExport.FileName, exporter.DataText);

            // Equals compares against the second configured export entry; any other selection
            // leaves just the written file.
            if (SelectedItemExport.Equals(AppConfiguration.EXPORT_DEVICE_ANDROID[1]))
            {
                var message = new EmailMessage
                {
                    Subject = "Export - " + DateTime.Now.ToString("dd/MM/yyyy") + " - " + DateTime.Now.ToString("HH:mm:ss"),
                    Body = DataHandler.getInstance().DataToExport.FileName,
                };
                var filePath = FileTools.GetFilePath(DataHandler.getInstance().DataToExport.FileName);
                message.Attachments.Add(new EmailAttachment(filePath));
                await Email.ComposeAsync(message);
            }

            // The export popup is removed whether or not an email draft was opened.
            await RemovePopup();
        }

        #endregion

        /// <summary>
        /// Only toggles IsRefresh for three seconds; no command is sent to the tag.
        /// </summary>
        private async void CmdRefresh()
        {
            IsRefresh = true;
   
            await Task.Delay(3000);
            
            IsRefresh = false;
        }

        private void sendCommand(String cmd, string opt = "")
        {
            // The option is appended directly with no separator, so an empty option sends the
            // command unchanged.
            BluetoothService.SendCommand((cmd + opt));
        }

        /// <summary>
        /// Parses the newer layout one line at a time, and each keyword check ends with continue,
        /// so a line containing several keywords is taken by the first check that matches: Firm,
        /// then Mac, Name, Unit, DATA_START, date, CRC.
        /// </summary>
        private void computeNewData()
        {
            Report = new FullReport();
            Report.Data = new Dictionary<string, string>();

            // Splitting on all three line-ending styles lets replies using any of them parse the
            // same way.
            var lines = fullReport.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            try
            {
                for (int i = 0; i < lines.Length; i++)
                {

                    if (lines[i].Contains("Firm"))
                    {
                        // Takes the field after the second colon; a line with fewer colons throws,
                        // and the outer catch ends parsing there.
                        Report.FirmVersion = lines[i].Split(':')[2];
                        continue;
                    }

                    if (lines[i].Contains("Mac"))
                    {
                        Report.MacAddress = lines[i].Split(' ')[1];
                        continue;
                    }

                    if (lines[i].Contains("Name"))
                    {
                        Report.Name = lines[i].Split(':')[1];
                        continue;
                    }

                    if (lines[i].Contains("Unit"))
                    {
                        Report.Unit = lines[i].Split(':')[1];
                        continue;
                    }

                    if (lines[i].Contains("DATA_START"))
                    {
                        var k = i + 1;
                        // Reads rows until one contains DATA_END; if that marker is missing, the
                        // index runs past the last line and the outer catch stops parsing with the
                        // rows read so far.
                        while (!lines[k].Contains("DATA_END"))
                        {
                            try
                            {
                                // The first three space-separated tokens form the key "day time
                                // gmt" and the fourth is the value, e.g. "D1 10:00 +1 21.5" gives
                                // key "D1 10:00 +1" and value "21.5"; a short row or a repeated
                                // key throws and is skipped.
                                Report.Data.Add($"{lines[k].Split(' ')[0]} {lines[k].Split(' ')[1]} {lines[k].Split(' ')[2]}", lines[k].Split(' ')[3]);
                                k++;
                            }
                            catch (Exception)
                            {
                                k++;
                            }
                        }

                        continue;
                    }

                    if (lines[i].Contains("date"))
                    {
                        // Tokens two to four of the date line go to Date, Hour and Gmt.
                        Report.Date = lines[i].Split(' ')[2];
                        Report.Hour = lines[i].Split(' ')[3];
                        Report.Gmt = lines[i].Split(' ')[4];
                        continue;
                    }

                    if (lines[i].Contains("CRC"))
                    {
                        Report.Crc = lines[i].Split(':')[1];
                        continue;
                    }

                }
            }
            catch (Exception)
            {
            }

            // Runs even after a parse exception, so the view shows whatever was collected before
            // the failure.
            updateUiNew();
        }

        /// <summary>
        /// Parses the older layout, where each data row holds a day, the letter d, a time, a colon
        /// and a value.
        /// </summary>
        private void computeOldData()
        {
            OldReport = new OldReport();
            OldReport.Data = new Dictionary<string, string>();

            var lines = fullReport.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            try
            {
                for (int i = 0; i < lines.Length; i++)
                {

                    if (lines[i].Contains("LOG"))
                    {
                        var logIndex = lines[i].IndexOf("LOG");
                        // The sensor type is the text before the first "LOG" on that line.
                        OldReport.SensorType = lines[i].Substring(0, logIndex);
                        continue;
                    }

                    if (lines[i].Contains("DATA_START"))
                    {
                        var k = i + 1;
                        // Data rows continue until a line containing END_OF_DATA.
                        while (!lines[k].Contains("END_OF_DATA"))
                        {
                            try
                            {
                                // Splits on every 'd' but uses only the first two parts, e.g.
                                // "3d12:25.4" gives day "3", time "12" and value "25.4", so the
                                // key becomes "3 12".
                                var dayAndRest = lines[k].Split('d');
                                var timeAndValue = dayAndRest[1].Split(':');

                                // A repeated day and time adds the new value to the existing entry
                                // with a space, e.g. a second "3d12:25.6" turns the value into
                                // "25.4 25.6".
                                if (OldReport.Data.ContainsKey($"{dayAndRest[0]} {timeAndValue[0]}"))
                                {
                                    OldReport.Data[$"{dayAndRest[0]} {timeAndValue[0]}"] = OldReport.Data[$"{dayAndRest[0]} {timeAndValue[0]}"] + " " + timeAndValue[1];
                                }
                                else
                                {
                                    OldReport.Data.Add($"{dayAndRest[0]} {timeAndValue[0]}", timeAndValue[1]);
                                }

                                k++;
                            }
                            catch (Exception)
                            {
                                // A malformed old-format line is skipped, as in the new format.
                                k++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Unlike computeNewData, a failure here returns without calling updateUiOld, so
                // the buffer is not cleared and the loading popup stays open.
                return;
            }
            updateUiOld();

        }

        /// <summary>
        /// A buffer containing "LOG:" is treated as the older layout; any other buffer goes to the
        /// newer parser.
        /// </summary>
        private void computeData()
        {
            if (fullReport == null)
                return;

            if (fullReport.Contains("LOG:"))
            {
                computeOldData();
                return;
            }
            else
            {
                computeNewData();
                return;
            }
        }

        private void updateUiNew()
        {
            // IsRefresh is raised around the table swap so the list shows its refresh state while
            // Data is replaced.
            IsRefresh = true;
            Data = generateTabNew();
            IsRefresh = false;

            DataReport = Report.Data;
            // Clearing the buffer matters because OnDataReceived appends and checks for end
            // markers; a leftover marker would make every later chunk parse the whole reply again.
            fullReport = String.Empty;
            // Not awaited, so this returns before the loading popup has closed.
            RemovePopup();
        }

        private void updateUiOld()
        {
            IsRefresh = true;
            // The older layout builds its table through DataloggerFactory instead of
            // generateTabNew.
            Data = DataloggerFactory.getInstance().generateTable(OldReport.Data);
            IsRefresh = false;

            DataReport = OldReport.Data;
            fullReport = String.Empty;
            RemovePopup();
        }

        /// <summary>
        /// Splits each key back into day, time and GMT, which relies on the three-token keys built
        /// in computeNewData.
        /// </summary>
        private ObservableCollection<TableReport> generateTabNew()
        {
            ObservableCollection<TableReport> newData = new ObservableCollection<TableReport>();
            foreach (var part in Report.Data)
            {
                newData.Add(new TableReport
                {
                    Day = part.Key.Split(' ')[0],
                    Time = part.Key.Split(' ')[1],
                    Gmt = part.Key.Split(' ')[2],
                    Value1 = part.Value
                });
            }
            // Stored on DataToExport so that a later ExportClick writes these rows.
            DataHandler.getInstance().DataToExport.ListReportFull = newData.ToList();

            return newData;
        }

        private void OnDataReceived(BluetoothService sender, string arg)
        {
            // Replies arrive in chunks, so every chunk is appended to the buffer before the end
            // markers are checked; parsing runs only once "DOWNLOAD_END" or "END_OF_DATA" is seen
            // in the buffer, also when a marker came split across two chunks.
            fullReport += arg;
            if (fullReport.Contains("DOWNLOAD_END") || fullReport.Contains("END_OF_DATA"))
            {
                computeData();
            }
            else
            {
                // These checks look only at the current chunk, while that chunk still stays in the
                // buffer.
                if (arg.Contains("Disabled"))
                {
                    DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtNotDatalogger");
                    // "Disabled" means the tag is not logging, so the failure popup replaces the
                    // loading one with the TxtNotDatalogger text.
                    OpenFailPage();
                }
                else
                {
                    // These replies just close the loading popup and leave the table as it was.
                    if (arg.Contains("Wrong command") || arg.Contains("LOG Mode Unavailable"))
                        RemovePopup();
                }
            }
        }

        private void OnTagDisconnected(App sender, string arg)
        {
            OpenPopUpWarning();
        }

        private void InitSubscribeMessage()
        {
            // The message names and sender types must match the senders exactly, or the handler is
            // never called.
            MessagingCenter.Subscribe<BluetoothService, String>(this, "DataReceived", OnDataReceived);
            MessagingCenter.Subscribe<App, String>(this, "TagDisconnected", OnTagDisconnected);
        }

        public string EntryFileName
        {
            get => entryFileName;
            set => SetProperty(ref entryFileName, value);
        }

        public Object SelectedItemFormat
        {
            get => selectedItemFormat;
            set => SetProperty(ref selectedItemFormat, value);
        }
        public Object SelectedItemExport
        {
            get => selectedItemExport;
            set => SetProperty(ref selectedItemExport, value);
        }

        public string LabelTagName
        {
            get => labelTagName;
            set => SetProperty(ref labelTagName, value);
        }

        public string LabelTagFormat
        {
            get => labelTagFormat;
            set => SetProperty(ref labelTagFormat, value);
        }
        public string LabelFirm
        {
            get => labelFirm;
            set => SetProperty(ref labelFirm, value);
        }
        public List<string> ListFormatSource
        {
            get => listFormatSource;
            set => SetProperty(ref listFormatSource, value);
        }
        public List<string> ListExportSource
        {
            get => listExportSource;
            set => SetProperty(ref listExportSource, value);
        }
        /// <summary>
        /// Holds the same dictionary as Report.Data or OldReport.Data; it is not a copy.
        /// </summary>
        public Dictionary<string, string> DataReport
        {
            get => dataReport;
            set => SetProperty(ref dataReport, value);
        }
        /// <summary>
        /// Rows bound to the report table, rebuilt each time a reply is parsed.
        /// </summary>
        public ObservableCollection<TableReport> Data
        {
            get => data;
            set => SetProperty(ref data, value);
        }

        public bool IsRefresh
        {
            get => isRefresh;
            set => SetProperty(ref isRefresh, value);
        }

        public Chart ChartData
        {
            get => chartData;
            set => SetProperty(ref chartData, value);
        }
    }
}
