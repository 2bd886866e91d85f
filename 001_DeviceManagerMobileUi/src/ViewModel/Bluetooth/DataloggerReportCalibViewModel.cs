/*
 * Fetches the datalogger's calibration report over Bluetooth and turns it into a grid of target
 * and measured values. The constructor opens a loading popup, sends the read command with the
 * stored password and then subscribes to incoming data. computeData parses each received chunk on
 * its own: it fills a CalibReport and mirrors the date and measure count into the shared
 * DataHandler export object. Once as many targets as announced measures have arrived,
 * updateDataGrid builds rows for both the view and the export list.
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
    public class DataloggerReportCalibViewModel : Base.ViewModelBase
    {
        public ICommand RefreshCommand { get; set; }
        /// <summary>
        /// Collects the parsed report. Both lists start empty and gain one entry each per Target
        /// chunk, so they stay index-aligned for updateDataGrid.
        /// </summary>
        CalibReport calibReport;
        private bool isRefresh;
        ObservableCollection<CalibTargetMeasure> data;
        public DataloggerReportCalibViewModel()
        {
            RefreshCommand = new Command(CmdRefresh);
            calibReport = new CalibReport();
            calibReport.MeasVal = new List<string>();
            calibReport.TargetVal = new List<string>();
            // BleLoadingViewModel copies PopupText when it is constructed, so the text is set
            // before the popup opens.
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("DataloggerGetInfos");
            // Not awaited, so the command goes out while the popup is still opening.
            OpenPopUpLoading();
            sendCmdPwd(ElaBleAvailableCommand.READ_REPORT_VAL_STR);
            // The loading popup is removed three seconds later, on the main thread.
            Task.Delay(3000).ContinueWith(t => Device.BeginInvokeOnMainThread(() => RemovePopup()));
        }
        /// <summary>
        /// Only shows the refresh indicator for three seconds; nothing is sent to the tag again.
        /// </summary>
        private async void CmdRefresh()
        {
            IsRefresh = true;
            await Task.Delay(3000);
            // Stop refreshing
            IsRefresh = false;
        }

        private Task OpenPopUpWarning()
        {
            return NavigationService.NavigateToPopupAsync<BleWarningViewModel>(true);
        }
        private Task OpenFailPage()
        {
            return NavigationService.NavigateToPopupAsync<BleFailViewModel>(true);
        }
        private Task OpenSucessPage()
        {
            return NavigationService.NavigateToPopupAsync<BleSucessCmdViewModel>(true);
        }
        private Task OpenPopUpLoading()
        {
            return NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(true);
        }
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }

        private void InitSubscribeMessage()
        {
            MessagingCenter.Subscribe<BluetoothService, string>(this, "DataReceived", OnDataReceived);
            MessagingCenter.Subscribe<App, String>(this, "TagDisconnected", OnTagDisconnected);
        }
        /// <summary>
        /// Every raw chunk is appended here, and the same field also backs ReportDate, so the two
        /// share one string.
        /// </summary>
        private string dataReport = string.Empty;
        private void OnDataReceived(BluetoothService sender, string arg)
        {
            dataReport += arg;
            computeData(arg);
        }

        private void OnTagDisconnected(App sender, string arg)
        {
            OpenPopUpWarning();
        }
        /// <summary>
        /// Builds the command as cmd, then DataHandler.DataloggerPassword, then opt.
        /// BlePwdDataloggerViewModel stores the password with a leading space, so the result reads
        /// as the command, a space and the password. The message subscriptions are made only after
        /// the command is sent.
        /// </summary>
        void sendCmdPwd(string cmd, string opt = "")
        {
            BluetoothService.SendCommand(cmd + DeviceManagerMobileUi.Controls.DataHandler.getInstance().DataloggerPassword + opt);
            InitSubscribeMessage();
        }

        void computeData(string arg)
        {
            // The branches are tested in this order, and a chunk takes only the first one that
            // matches. A chunk that matches none still refreshes the bound values below.
            if (arg.Contains("No values"))
            {
                calibReport.CalibDate = TranslateExtension.GetLangRessource("WarningNoCalibReport");
            }
            else if (arg.Contains("date"))
            {
                // For a chunk such as "date: XXXXXXXX:12", Split(':') gives "date", " XXXXXXXX"
                // and "12". The eight characters after the leading space become CalibDate, and 12
                // becomes the measure count. A shorter second piece or a non-numeric third piece
                // throws out of the handler.
                calibReport.CalibDate = arg.Split(':')[1].Substring(1, 8);
                calibReport.NbMeasure = int.Parse(arg.Split(':')[2]);
            }
            else if (arg.Contains("Target"))
            {
                // For "Target: 1.00: 0.98", the four characters after each leading space are kept,
                // giving target "1.00" and measured "0.98".
                calibReport.TargetVal.Add(arg.Split(':')[1].Substring(1, 4));
                calibReport.MeasVal.Add(arg.Split(':')[2].Substring(1, 4));
            }
            // This runs on every chunk; a "No values" warning stands in CalibDate.
            ReportDate = calibReport.CalibDate;
            MeasureNumber = calibReport.NbMeasure.ToString();
            DataHandler.getInstance().DataToExport.NbMeasureEtalon = MeasureNumber;
            DataHandler.getInstance().DataToExport.DateEtalonReport = ReportDate;
            // The grid is rebuilt only when the target count equals the announced measure count
            // exactly, so one extra target stops any further rebuilds.
            if (calibReport.TargetVal.Count == calibReport.NbMeasure)
            {
                IsRefresh = true;
                Data = updateDataGrid();
                IsRefresh = false;
            }
        }
        private string measureNumber = string.Empty;

        public string ReportDate
        {
            get { return dataReport; }
            set { SetProperty(ref dataReport, value); }
        }
        public string MeasureNumber
        {
            get { return measureNumber; }
            set { SetProperty(ref measureNumber, value); }
        }
        public ObservableCollection<CalibTargetMeasure> Data
        {
            get { return data; }
            set { SetProperty(ref data, value); }
        }
        public bool IsRefresh
        {
            get { return isRefresh; }
            set { SetProperty(ref isRefresh, value); }
        }
        /// <summary>
        /// Walks the first NbMeasure entries of the two parallel lists and creates one row per
        /// pair. The export list is cleared first so repeated rebuilds leave no duplicates, and the
        /// same row objects end up in both the grid and the export list.
        /// </summary>
        private ObservableCollection<CalibTargetMeasure> updateDataGrid()
        {
            ObservableCollection<CalibTargetMeasure> rows = new ObservableCollection<CalibTargetMeasure>();
            DataHandler.getInstance().DataToExport.ListEtalonMeasures.Clear();
            for (int i = 0; i < calibReport.NbMeasure; i++)
            {
                CalibTargetMeasure calTarg = (new CalibTargetMeasure { Target = calibReport.TargetVal[i], Measured = calibReport.MeasVal[i] });
                rows.Add(calTarg);
                DataHandler.getInstance().DataToExport.ListEtalonMeasures.Add(calTarg);
            }
            return rows;
        }
    }
}
