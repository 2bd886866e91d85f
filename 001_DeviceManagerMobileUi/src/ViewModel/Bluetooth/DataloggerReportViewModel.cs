/*
 * Downloads the datalogger's full record over Bluetooth and parses it into device details and
 * timestamped readings for the report page and the shared export object. The constructor
 * subscribes to incoming data before sending the read command. OnDataReceived then keeps appending
 * chunks to one buffer until it holds the end marker. computeData splits that text into lines and
 * fills a fresh FullReport. updateUi copies the result into bindable properties, builds table rows
 * through generateTab, clears the buffer and closes the loading popup that the constructor opened.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Service.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth
{
    public class DataloggerReportViewModel : Base.ViewModelBase
    {
        private string tagName;
        private string tagMac;
        private string tagFirm;
        private string reportStartDate;
        /// <summary>
        /// Replaced with a new instance on each parse, so values from an earlier download never mix
        /// into the next one.
        /// </summary>
        FullReport Report;
        private bool isRefresh;
        ObservableCollection<TableReport> data;
        private Microcharts.Chart chartData;
        private Dictionary<string, string> dataReport;
        public ICommand RefreshCommand { get; set; }
        private Task OpenPopUpWarning()
        {
            return NavigationService.NavigateToPopupAsync<BleWarningViewModel>(true);
        }
        private Task OpenPopUpLoading()
        {
            return NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(true);
        }
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }

        /// <summary>
        /// Holds the raw text of the download in progress. It grows chunk by chunk and is emptied
        /// by updateUi after a parse.
        /// </summary>
        string fullReport = string.Empty;
        public DataloggerReportViewModel()
        {
            RefreshCommand = new Command(CmdRefresh);
            fullReport = string.Empty;
            Report = new FullReport();
            // Subscribing before sending lets the handler see the first reply chunk.
            InitSubscribeMessage();
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("DataloggerGetInfos");
            OpenPopUpLoading();
            sendCmdPwd(ElaBleAvailableCommand.READ_DATA_STR);
        }
        private async void CmdRefresh()
        {
            IsRefresh = true;
            await Task.Delay(3000);
            // Stop refreshing
            IsRefresh = false;
        }
        void computeData()
        {
            if(fullReport == null)
            {
                return;
            }
            Report = new FullReport();
            Report.Data = new Dictionary<string, string>();
            // Any of the three line-ending styles splits a line, so mixed endings in one download
            // are handled.
            string[] lines = fullReport.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            try
            {
                // Each line takes only the first keyword that matches, in the order below, so a
                // line holding both "Name" and "date" is read as a name.
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Contains("Firm"))
                    {
                        // Keeps the third colon-separated piece of the line, not the text after
                        // the first colon.
                        Report.FirmVersion = lines[i].Split(':')[2];
                    }
                    else if (lines[i].Contains("Mac"))
                    {
                        Report.MacAddress = lines[i].Split(' ')[1];
                    }
                    else if (lines[i].Contains("Name"))
                    {
                        Report.Name = lines[i].Split(':')[1];
                    }
                    else if (lines[i].Contains("Unit"))
                    {
                        Report.Unit = lines[i].Split(':')[1];
                    }
                    else if (lines[i].Contains("DATA_START"))
                    {
                        // Reads the lines after the start marker up to the first one containing
                        // DATA_END. If no such line exists, j runs past the array, and the
                        // IndexOutOfRangeException ends parsing through the outer catch. The outer
                        // loop does not skip the block, so these lines are afterwards tested
                        // against the other keywords as well.
                        Int32 j = i + 1;
                        while (!lines[j].Contains("DATA_END"))
                        {
                            try
                            {
                                // A line "A B C 21.5" gives the key "A B C" and the value "21.5".
                                // A line with fewer than four tokens, or a key already present,
                                // throws and is skipped by the empty catch, so only the first
                                // reading for a timestamp is kept.
                                Report.Data.Add((lines[j].Split(' ')[0] + " " + lines[j].Split(' ')[1] + " " + lines[j].Split(' ')[2]),
                                                (lines[j].Split(' ')[3]));
                            }
                            catch (Exception ex) { }
                            j++;
                        }
                    }
                    else if (lines[i].Contains("date"))
                    {
                        // The third, fourth and fifth space-separated tokens are taken as the
                        // date, hour and offset.
                        Report.Date = lines[i].Split(' ')[2];
                        Report.Hour = lines[i].Split(' ')[3];
                        Report.Gmt = lines[i].Split(' ')[4];
                    }
                    else if (lines[i].Contains("CRC"))
                    {
                        Report.Crc = lines[i].Split(':')[1];
                    }
                }
            }
            catch (Exception ex)
            { }
            // Runs even when the outer catch ended parsing early, so the page shows whatever was
            // read up to that point.
            updateUi();
        }
        void updateUi()
        {
            TagFirm = Report.FirmVersion;
            TagName = Report.Name;
            TagMac = Report.MacAddress;
            // A field that was not found is null and becomes empty text between the spaces.
            ReportStartDate = Report.Date + " " + Report.Hour + " " + Report.Gmt;
            IsRefresh = true;
            Data = generateTab();
            IsRefresh = false;
            DataReport = Report.Data;
            // The buffer is cleared for the next download; the caller copied it to FullRerport.
            fullReport = string.Empty;
            DataHandler.getInstance().DataToExport.TagMacAdress = TagMac;
            DataHandler.getInstance().DataToExport.StartDateReport = ReportStartDate;
            // The loading popup opened in the constructor is removed only here, after a complete
            // download has been parsed, and the removal is not awaited.
            RemovePopup();
        }
        /// <summary>
        /// Each key was built from three space-free tokens, so splitting it again yields exactly
        /// the date, hour and offset. The export list is cleared and refilled with the same row
        /// objects shown in the grid.
        /// </summary>
        private ObservableCollection<TableReport> generateTab()
        {
            ObservableCollection<TableReport> rows = new ObservableCollection<TableReport>();
            foreach (KeyValuePair<string,string> kvp in Report.Data)
            {
                rows.Add(new TableReport
                {
                    Date = kvp.Key.Split(' ')[0],
                    Hour = kvp.Key.Split(' ')[1],
                    Gmt = kvp.Key.Split(' ')[2],
                    Value = kvp.Value
                });
            }
            DataHandler.getInstance().DataToExport.ListReportFull.Clear();
            foreach(TableReport row in rows)
            {
                DataHandler.getInstance().DataToExport.ListReportFull.Add(row);
            }
            return rows;
        }
        private void OnDataReceived(BluetoothService sender, string arg)
        {
            fullReport += arg;
            // Chunks are accumulated until the end marker appears in the buffer, and only then is
            // the whole text parsed.
            if (fullReport.Contains("DOWNLOAD_END"))
            {
                // The raw text, end marker included, is kept in DataHandler before parsing.
                DataHandler.getInstance().FullRerport = fullReport;
                computeData();
            }
        }

        private void OnTagDisconnected(App sender, string arg)
        {
            OpenPopUpWarning();
        }

        private void InitSubscribeMessage()
        {
            MessagingCenter.Subscribe<BluetoothService, string>(this, "DataReceived", OnDataReceived);
            MessagingCenter.Subscribe<App, String>(this, "TagDisconnected", OnTagDisconnected);
        }
        void sendCmdPwd(string cmd, string opt = "")
        {
            // Sends without subscribing, because the constructor has already subscribed.
            BluetoothService.SendCommand(cmd + DeviceManagerMobileUi.Controls.DataHandler.getInstance().DataloggerPassword + opt);
        }
        public Dictionary<string,string> DataReport
        {
            get { return dataReport; }
            set { SetProperty(ref dataReport, value); }
        }
        public ObservableCollection<TableReport> Data
        {
            get { return data; }
            set { SetProperty(ref data, value); }
        }
        public bool IsRefresh
        {
            get { return isRefresh; }
            set { SetProperty(ref isRefresh, value); }
        }
        public string TagName
        {
            get { return tagName; }
            set { SetProperty(ref tagName, value); }
        }
        public string TagMac
        {
            get { return tagMac; }
            set { SetProperty(ref tagMac, value); }
        }
        public string TagFirm
        {
            get { return tagFirm; }
            set { SetProperty(ref tagFirm, value); }
        }
        public string ReportStartDate
        {
            get { return reportStartDate; }
            set { SetProperty(ref reportStartDate, value); }
        }
        public Microcharts.Chart ChartData
        {
            get { return chartData; }
            set { SetProperty(ref chartData, value); }
        }
    }
}
