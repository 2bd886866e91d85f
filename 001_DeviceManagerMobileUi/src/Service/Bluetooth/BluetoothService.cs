/*
 * Finds BLE tags by scanning and connects to one of them. It sends ASCII commands to the tag and
 * turns its notification replies into datalogger and calibration reports, which are stored in the
 * DataHandler singleton. Scan results are kept in a dictionary keyed by advertised name, and
 * SetCurrentTag must pick a tag from it before Connect can do anything. Discovery and connection
 * callbacks fill the RX and TX characteristic fields. SendCommand writes to TX. Every chunk
 * received on RX goes through DataReceived to both report parsers and is then broadcast through
 * MessagingCenter. Most failures are caught here and never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using Plugin.BluetoothLE;
using Xamarin.Forms;
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;

namespace DeviceManagerMobileUi.Service.Bluetooth
{
    /// <summary>
    /// Service bluetooth.
    /// </summary>
    public class BluetoothService : IBluetoothService
    {
        //Rapport de données
        private string fullReport = string.Empty;
        /// <summary>
        /// Replaced by a fresh instance on every newer-format parse, so fields from an earlier
        /// report never carry over.
        /// </summary>
        private FullReport Report = new FullReport();

        //Rapport de calibrage
        private CalibReport calibReport = new CalibReport();
        /// <summary>
        /// Replaced by a fresh instance each time an older-format report is parsed.
        /// </summary>
        private OldReport OldReport = new OldReport();

        //Details
        private Dictionary<string, IScanResult> devices = new Dictionary<string, IScanResult> { };
        /// <summary>
        /// Compared with the upper-cased local name using Contains, so only a filter without
        /// lowercase letters can match names that contain letters.
        /// </summary>
        public string Filter = string.Empty;
        /// <summary>
        /// When a scan result's name equals this value, an extra "NewTagReceive" message is sent
        /// for it.
        /// </summary>
        private string tagToSearch = "";

        //Connection
        public IScanResult CurrentTag { get; set; }
        /// <summary>
        /// Set true in TagConnected and false in Disconnect.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Name of the tag whose RX notifications were last subscribed. CharacteristicDiscovered
        /// compares against it so the same tag is not subscribed twice.
        /// </summary>
        public string OldTagName = string.Empty;

        private const string UUID_RX = "6e400003-b5a3-f393-e0a9-e50e24dcca9e";
        private const string UUID_TX = "6e400002-b5a3-f393-e0a9-e50e24dcca9e";
        private const string UART = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
        /// <summary>
        /// Both characteristics are also mirrored in DataHandler, and SendCommand falls back to the
        /// stored TX one when this field is null.
        /// </summary>
        private IGattCharacteristic UuidRx;
        private IGattCharacteristic UuidTx;
        /// <summary>
        /// Clears the buffer first, so a leftover partial chunk is not glued to the new reply. The
        /// reply arrives later, chunk by chunk, through DataReceived.
        /// </summary>
        public void GetDataloggerData()
        {
            fullReport = string.Empty;
            SendCommand(ElaBleAvailableCommand.READ_DATA_STR + DataHandler.getInstance().DataloggerPassword);
        }
        public void ComputeDataloggerValue(string arg)
        {
            // Every notification chunk is appended here, calibration replies included. They only
            // leave the buffer once an end marker shows up.
            fullReport += arg;

            // Chunks arrive in pieces and pile up in fullReport. Parsing waits for an end marker in
            // the buffer, which may have come split over two chunks. A report containing "LOG:" goes
            // to the older-format parser. Only the newer format stores the raw text and raises
            // "DataloggEnd". The buffer then starts again for the next report.
            if (fullReport.Contains("DOWNLOAD_END") || fullReport.Contains("END_OF_DATA"))
            {
                //l'ancienne version du Datalogger n'envoie pas les metta donnée.
                if (fullReport.Contains("LOG:"))
                {
                    computeOldData();
                }
                else
                {
                    computeDataNew();
                    DataHandler.getInstance().FullRerport = fullReport;
                    MessagingCenter.Send<object, bool>(this, "DataloggEnd", true);
                }
                // The buffer is cleared even when the parser returned early on bad input.
                fullReport = string.Empty;


            }
        }

        private void computeOldData()
        {
            OldReport = new OldReport();
            OldReport.Data = new Dictionary<string, string>();

            // Splitting on all three line-ending forms handles CRLF, CR and LF alike. Empty lines
            // are kept as empty entries.
            string[] lines = fullReport.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            try
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Contains("LOG"))
                    {
                        // The sensor type is the text before "LOG". For example, a line "TEMPLOG:"
                        // gives "TEMP".
                        int index = lines[i].IndexOf("LOG");
                        OldReport.SensorType = lines[i].Substring(0, index);
                    }
                    else if (lines[i].Contains("DATA_START"))
                    {
                        int j = i + 1;
                        // The scan runs until a line containing END_OF_DATA. A line that does
                        // not split is skipped. If END_OF_DATA is missing, the exception returns
                        // early and no table is built.
                        while (!lines[j].Contains("END_OF_DATA"))
                        {
                            try
                            {
                                // A data line is split at 'd' and then at ':'. For example,
                                // "3d12:25.1" gives the key "3 12" and the value "25.1".
                                string[] dayAndRest = lines[j].Split('d');
                                string[] timeAndValue = dayAndRest[1].Split(':');

                                // When a key repeats, the new value is appended after a space. A
                                // second "3d12:26.0" turns the value into "25.1 26.0".
                                if (OldReport.Data.ContainsKey(dayAndRest[0] + " " + timeAndValue[0]))
                                {
                                    OldReport.Data[dayAndRest[0] + " " + timeAndValue[0]] = OldReport.Data[dayAndRest[0] + " " + timeAndValue[0]] + " " + timeAndValue[1];
                                }
                                else
                                {
                                    OldReport.Data.Add(dayAndRest[0] + " " + timeAndValue[0], timeAndValue[1]);
                                }
                                j++;
                            }
                            catch (Exception)
                            {
                                // A line missing 'd' or ':' throws on indexing, and it is skipped
                                // here.
                                j++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On an early return the export list keeps its previous rows.
                return;
            }

            // The day/time dictionary is turned into rows by the factory, and those rows replace
            // the export list's contents.
            var table = DataloggerFactory.getInstance().generateTable(OldReport.Data);
            DataHandler.getInstance().DataToExport.ListReportFull.Clear();
            foreach (var item in table)
            {
                DataHandler.getInstance().DataToExport.ListReportFull.Add(item);
            }
        }

        private void computeDataNew()
        {
            if (fullReport == null) { return; };

            // Report is rebuilt so the fields of an earlier download are not mixed in.
            Report = new FullReport();
            Report.Data = new Dictionary<string, string>();

            string[] lines = fullReport.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            try
            {
                // The outer loop does not jump past lines already read by the inner loops. Those
                // lines are tested again against the keyword checks below.
                for (int i = 0; i < lines.Length; i++)
                {
                    // This check is not part of the else-if chain, so the same line still goes
                    // through the field checks that follow.
                    if (lines[i].Contains("---DOWNLOAD_START---"))
                    {
                        DataHandler.getInstance().DataloggReport = "---DOWNLOAD_START---" + "\n";
                        DataHandler.getInstance().DataloggReport += lines[i].Split(new[] { "---DOWNLOAD_START---" }, StringSplitOptions.None)[1] + "\n";
                        // Copies every line up to the DOWNLOAD_END line. If no line contains it,
                        // the index runs past the array and the outer catch ends parsing.
                        for (int j = i + 1; !lines[j].Contains("DOWNLOAD_END"); j++)
                        {
                            DataHandler.getInstance().DataloggReport += lines[j] + "\n";
                        }
                        DataHandler.getInstance().DataloggReport += "---DOWNLOAD_END---";
                    }
                    if (lines[i].Contains("Firm"))
                    {
                        // Takes the third colon-separated field. For example, "A:B:C" gives "C".
                        // The checks are tested in order, so a line containing both "Firm" and
                        // "Mac" only sets the firmware.
                        Report.FirmVersion = lines[i].Split(':')[2];
                    }
                    else if (lines[i].Contains("Mac"))
                    {
                        // The MAC is the second space-separated field.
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
                        int j = i + 1;
                        // If no DATA_END line follows, this condition indexes past the array,
                        // outside the inner try, and the outer catch returns.
                        while (!lines[j].Contains("DATA_END"))
                        {
                            try
                            {
                                // In the new format the key is the first three space-separated
                                // fields (date, hour, GMT) and the value is the fourth. A short
                                // line or a duplicate key makes Add throw, and that line is
                                // skipped.
                                Report.Data.Add(lines[j].Split(' ')[0] + " " + lines[j].Split(' ')[1] + " " + lines[j].Split(' ')[2], lines[j].Split(' ')[3]);
                                j++;
                            }
                            catch (Exception)
                            {
                                {
                                    j++;
                                }
                            }
                        }
                    }
                    else if (lines[i].Contains("date"))
                    {
                        // Fields 2 to 4 of the date line by spaces. For example, "x date A B C"
                        // gives Date A, Hour B and Gmt C.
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
            catch (Exception e)
            {
                // Returning here skips the export update. DataloggReport may already hold text
                // from this run.
                return;
            }

            // The export list is cleared first, so it only holds the latest report.
            DataHandler.getInstance().DataToExport.ListReportFull.Clear();
            foreach (var item in Report.Data)
            {
                var row = new TableReport();
                // This splits the key built from three fields back into date, hour and GMT.
                row.Date = item.Key.Split(' ')[0];
                row.Hour = item.Key.Split(' ')[1];
                row.Gmt = item.Key.Split(' ')[2];
                row.Value = item.Value;
                DataHandler.getInstance().DataToExport.ListReportFull.Add(row);
            }
            // With no date line, the three fields are null and the start date becomes two spaces.
            DataHandler.getInstance().DataToExport.TagMacAdress = Report.MacAddress;
            DataHandler.getInstance().DataToExport.StartDateReport = Report.Date + " " + Report.Hour + " " + Report.Gmt;
        }

        /// <summary>
        /// The reply comes back in chunks, and DataReceived hands each one to ComputeDataCalib.
        /// </summary>
        public void GetCalibData()
        {
            SendCommand(ElaBleAvailableCommand.READ_REPORT_VAL_STR + DataHandler.getInstance().DataloggerPassword);
        }

        /// <summary>
        /// Each chunk is parsed on its own, with no buffering. A header or target line split across
        /// two chunks is not recognised, or it throws and is dropped.
        /// </summary>
        public void ComputeDataCalib(string arg)
        {
            try
            {
                if (arg.Contains("date"))
                {
                    // For example, "date: 12345678:3" gives CalibDate "12345678" and NbMeasure 3.
                    // The leading space of each field is skipped by Substring or allowed by
                    // Int32.Parse.
                    calibReport.CalibDate = arg.Split(':')[1].Substring(1, 8);
                        calibReport.NbMeasure = Int32.Parse(arg.Split(':')[2]);
                        // A new report starts: the pairs of an earlier read are dropped.
                        calibReport.TargetVal.Clear();
                        calibReport.MeasVal.Clear();
                        DataHandler.getInstance().DataToExport.DateEtalonReport = calibReport.CalibDate;
                        DataHandler.getInstance().DataToExport.NbMeasureEtalon = calibReport.NbMeasure.ToString();
                }
                else if (arg.Contains("Target"))
                {
                    // Four characters after the leading character of the second and third fields.
                    // For example, "Target: 1000: 0998" gives "1000" and "0998". A shorter field
                    // throws, and the chunk is dropped by the catch.
                    calibReport.TargetVal.Add(arg.Split(':')[1].Substring(1, 4));
                    calibReport.MeasVal.Add(arg.Split(':')[2].Substring(1, 4));
                }
                else if (arg.Contains("entered")) //Si le dernier étalon n'a pas de valeur, on renseigne zero dans le nb de mesures pour eviter que le programme attende une valeur de plus.
                {
                    // Only the exported count changes here. calibReport.NbMeasure keeps the
                    // announced value that the check below compares against.
                    DataHandler.getInstance().DataToExport.NbMeasureEtalon = "0";
                }
                else
                {
                    // Any other chunk is not part of a calibration report.
                    return;
                }
                // The export list is rebuilt, and "DataloggEnd" sent, once as many targets have
                // been collected as the announced measure count.
                if (calibReport.TargetVal.Count == calibReport.NbMeasure)
                {
                    // Pairs are rebuilt in arrival order. An announced count of 0 makes the check
                    // true right after the date line, which gives an empty list and sends the
                    // message at once.
                    DataHandler.getInstance().DataToExport.ListEtalonMeasures.Clear();
                    for (int i = 0; i < calibReport.NbMeasure; i++)
                    {
                        var pair = new CalibTargetMeasure { Target = calibReport.TargetVal[i], Measured = calibReport.MeasVal[i] };
                        DataHandler.getInstance().DataToExport.ListEtalonMeasures.Add(pair);
                    }
                    MessagingCenter.Send<object, bool>(this, "DataloggEnd", true);
                }
            }
            catch (Exception e)
            {
                return;
            }
        }

        /// <summary>
        /// Under IXVETIA_VERSION an empty filter is replaced by the default filter. Any other
        /// filter is kept as given.
        /// </summary>
        public void setFilter(string filter)
        {
            Filter = filter;
            if (AppManager.AppConfiguration.IXVETIA_VERSION && Filter == string.Empty)
            {
                Filter = AppManager.AppConfiguration.DEFAULT_RENNETIX_FILTER;
            }
        }

        public void StartScanner()
        {
            try
            {
                // Repeats the default-filter rule, so a scan started without setFilter still
                // filters.
                if (AppManager.AppConfiguration.IXVETIA_VERSION && Filter == string.Empty)
                {
                    Filter = AppManager.AppConfiguration.DEFAULT_RENNETIX_FILTER;
                }

                if (!CheckBluetoothState())
                {
                    // Android switches the adapter on and goes on to scan. Other platforms open
                    // the settings and return without scanning.
                    if (Device.RuntimePlatform == "Android") 
                    {
                        CrossBleAdapter.Current.SetAdapterState(true);
                    }
                    else
                    {
                        CrossBleAdapter.Current.OpenSettings();
                        return;
                    }
                }

                // Results without a local name are dropped before receiveScanResult. The
                // subscription is not stored here. StopScanner stops the adapter scan.
                CrossBleAdapter.Current.ScanExtra(new ScanConfig { }, false).Subscribe(scanResult =>
                {
                    if (scanResult.AdvertisementData.LocalName != null)
                    {
                        receiveScanResult(scanResult);
                    }
                });

            }
            catch (Exception e)
            {
            }

        }

        public void resetScan()
        {
            // After clearing, tags seen again raise "NewTagReceive" rather than the update
            // messages.
            devices.Clear();
        }

        public bool CheckBluetoothState()
        {
            try
            {
                // These four statuses count as unusable. Any other status, including unknown,
                // returns true.
                if (CrossBleAdapter.Current.Status == AdapterStatus.PoweredOff || CrossBleAdapter.Current.Status == AdapterStatus.Resetting || CrossBleAdapter.Current.Status == AdapterStatus.Unauthorized || CrossBleAdapter.Current.Status == AdapterStatus.Unsupported)
                {
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                return false;
            }
        }

        public void StopScanner()
        {
            CrossBleAdapter.Current.StopScan();
        }

        public void SetTagToSearch(string tag)
        {
            tagToSearch = tag;
        }

        public void SetCurrentTag(string name)
        {
            try
            {
                // Picking the same tag again returns early, so its event handlers are not
                // subscribed a second time.
                if (CurrentTag != null && CurrentTag.AdvertisementData.LocalName == name)
                    return;

                // A name not found by the scan throws KeyNotFoundException, which is caught, and
                // CurrentTag stays unchanged.
                CurrentTag = devices[name];
                CurrentTag.Device.WhenAnyCharacteristicDiscovered().Subscribe(x => CharacteristicDiscovered(x));
                CurrentTag.Device.WhenAnyDescriptorDiscovered().Subscribe(x => DescriptorsDiscovered(x));
                CurrentTag.Device.WhenConnected().Subscribe(x => TagConnected(x));
                CurrentTag.Device.WhenConnectionFailed().Subscribe(x => TagFailConnection(x));
                CurrentTag.Device.WhenDisconnected().Subscribe(x => TagDisconnected(x));
                CurrentTag.Device.WhenMtuChanged().Subscribe(x => MtuChanged(x));
            }
            catch (Exception exception)
            {
            }
        }

        public string getTagName()
        {
            // Throws if no tag has been selected yet.
            return CurrentTag.AdvertisementData.LocalName;
        }

        private void receiveScanResult(IScanResult scanResult)
        {
            // An empty name is ignored, so it never becomes a dictionary key.
            if (scanResult.AdvertisementData.LocalName.Equals(""))
                return;

            if (Filter == string.Empty)
            {
                // A first sighting sends "NewTagReceive". A later sighting refreshes the stored
                // result and sends the RSSI and advertisement updates.
                if (!devices.ContainsKey(scanResult.AdvertisementData.LocalName))
                {
                    devices.Add(scanResult.AdvertisementData.LocalName, scanResult);
                    MessagingCenter.Send((App)Application.Current, "NewTagReceive", scanResult);
                }
                else
                {
                    devices[scanResult.AdvertisementData.LocalName] = scanResult;
                    MessagingCenter.Send((App)Application.Current, "UpdateRssi", scanResult);
                    MessagingCenter.Send((App)Application.Current, "UpdateAdv", scanResult);
                }

                // This runs after the first-sighting message, so the searched tag's first sighting
                // sends "NewTagReceive" twice.
                if (tagToSearch.Equals(scanResult.AdvertisementData.LocalName))
                {
                    MessagingCenter.Send((App)Application.Current, "NewTagReceive", scanResult);
                }
            }
            else
            {
                if (scanResult.AdvertisementData.LocalName.ToUpper().Contains(Filter))
                {
                    // Under IXVETIA_VERSION a name must also contain the default filter, even when
                    // a different filter is set.
                    if (AppManager.AppConfiguration.IXVETIA_VERSION && !scanResult.AdvertisementData.LocalName.ToUpper().Contains(AppManager.AppConfiguration.DEFAULT_RENNETIX_FILTER))
                    {
                        return;
                    }
                    if (!devices.ContainsKey(scanResult.AdvertisementData.LocalName))
                    {
                        devices.Add(scanResult.AdvertisementData.LocalName, scanResult);
                        MessagingCenter.Send((App)Application.Current, "NewTagReceive", scanResult);
                    }
                    else
                    {
                        devices[scanResult.AdvertisementData.LocalName] = scanResult;
                        MessagingCenter.Send((App)Application.Current, "UpdateRssi", scanResult);
                        MessagingCenter.Send((App)Application.Current, "UpdateAdv", scanResult);
                    }

                    if (tagToSearch.Equals(scanResult.AdvertisementData.LocalName))
                    {
                        MessagingCenter.Send((App)Application.Current, "NewTagReceive", scanResult);
                    }
                }
            }
        }

        /// <summary>
        /// Obtenir la valeur de la propriété donnée d'un objet.
        /// </summary>
        /// <param name="src">Objet</param>
        /// <param name="propName">Nom de la propriété.</param>
        public object GetPropValue(object src, string propName)
        {
            // Reads a property by name through reflection. A name that does not exist makes
            // GetProperty return null, and the call then throws.
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }


        /// <summary>
        /// Connect this instance.
        /// </summary>
        public async void Connect()
        {
            try
            {
                if (CurrentTag != null)
                {
                    await CurrentTag.Device.ConnectWait(new ConnectionConfig { AndroidConnectionPriority = ConnectionPriority.LowPower, AutoConnect = false });
                }
            }
            catch (Exception exception)
            {
                MessagingCenter.Send((App)Application.Current, "TagDisconnected", string.Empty);
            }
        }

        /// <summary>
        /// Disconnect this instance.
        /// </summary>
        public void Disconnect()
        {
            if (CurrentTag != null)
            {
                // Only the current tag is cancelled. Its subscriptions and the RX characteristic
                // stay in place.
                CurrentTag.Device.CancelConnection();
                connected = false;
            }
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="cmd">Command.</param>
        public async void SendCommand(string cmd)
        {
            if (cmd == null || cmd == string.Empty)
            {
                return;
            }

            // When no TX characteristic has been found on either side, the command is dropped
            // without notice.
            if (UuidTx == null)
            {
                if (DataHandler.getInstance().UuidTx == null)
                {
                    return;
                }
                UuidTx = DataHandler.getInstance().UuidTx;
            }
            try
            {
                // ASCII encoding turns any non-ASCII character into '?'.
                var data = Encoding.ASCII.GetBytes(cmd);
                var pauseBetweenInvocation = CrossBleAdapter.AndroidConfiguration.PauseBetweenInvocations;
                if (pauseBetweenInvocation.TotalMilliseconds > 0)
                {
                    // Wait blocks the calling thread for the configured pause before the write.
                    Task.Delay(pauseBetweenInvocation).Wait();
                }

                try
                {
                    if (UuidTx.CanWriteWithoutResponse())
                    {
                        await UuidTx.WriteWithoutResponse(data);
                    }
                    else
                    {
                        // Nothing is written in this case. Listeners are asked to retry.
                        MessagingCenter.Send((App)Application.Current, "RetrySend", string.Empty);
                    }
                }
                catch (Exception exception)
                {
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Datas the received.
        /// </summary>
        /// <param name="data">Data.</param>
        private void DataReceived(string data)
        {
            // Both parsers see every chunk, and each ignores text it does not recognise. The
            // broadcasts come after parsing, so listeners see results the parsers have already
            // stored.
            ComputeDataloggerValue(data);
            ComputeDataCalib(data);
            MessagingCenter.Send((App)Application.Current, "DataReceived", data);
            // Sent a second time with this service as sender, for subscribers registered against
            // that sender type.
            MessagingCenter.Send(this, "DataReceived", data);
        }

        /// <summary>
        /// Characteristics the discovered.
        /// </summary>
        /// <param name="characteristic">Charac.</param>
        private async void CharacteristicDiscovered(IGattCharacteristic characteristic)
        {
            try
            {
                if (characteristic.Uuid.ToString().Equals(UUID_RX))
                {
                    // For the same tag as last time, only notifications are re-enabled on the
                    // stored characteristic. The existing subscription is reused, so chunks are
                    // not delivered twice.
                    if (OldTagName.Equals(CurrentTag.AdvertisementData.LocalName))
                    {
                        await UuidRx.EnableNotifications();
                    }
                    else
                    {
                        UuidRx = characteristic;
                        DataHandler.getInstance().UuidRx = characteristic;
                        await UuidRx.EnableNotifications();
                        var pauseBetweenInvocation = CrossBleAdapter.AndroidConfiguration.PauseBetweenInvocations;
                        if (pauseBetweenInvocation.TotalMilliseconds > 0)
                        {
                            Task.Delay(pauseBetweenInvocation).Wait();
                        }
                        // Chunks are decoded as UTF-8 before parsing. The tag name is recorded
                        // only after this subscription is set up.
                        UuidRx.WhenNotificationReceived().Subscribe(notification => DataReceived(Encoding.UTF8.GetString(notification.Data)));
                        OldTagName = CurrentTag.AdvertisementData.LocalName;
                    }
                }

                if (characteristic.Uuid.ToString().Equals(UUID_TX))
                {
                    // The TX characteristic is replaced only when discovery reports a different
                    // one.
                    if (!characteristic.Equals(UuidTx))
                    {
                        UuidTx = characteristic;
                        DataHandler.getInstance().UuidTx = characteristic;
                    }
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Descriptors the discovered.
        /// </summary>
        /// <param name="descriptor">Descriptor.</param>
        private void DescriptorsDiscovered(IGattDescriptor descriptor)
        {
        }

        /// <summary>
        /// Tags the connected.
        /// </summary>
        /// <param name="device">Device.</param>
        private async void TagConnected(IDevice device)
        {
            try
            {
                connected = true;
                // The one-second delay comes before the service's characteristics are requested.
                await Task.Delay(1000);

                // Up to five characteristics of the service are taken. Index 1 is used as RX and
                // index 0 as TX, so this depends on the order they are returned in. Fewer than two
                // throws, the error is swallowed, and "TagConnected" is never sent.
                var gattCharacteristics = await device.GetCharacteristicsForService(new Guid(UART)).Take(5).ToArray().ToTask();
                UuidRx = gattCharacteristics[1];
                UuidTx = gattCharacteristics[0];
                // The larger MTU is requested before listeners are told the tag is connected.
                await device.RequestMtu(260);
                MessagingCenter.Send((App)Application.Current, "TagConnected", string.Empty);
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// If the connection with the tag fails.
        /// </summary>
        /// <param name="error">Object.</param>
        private void TagFailConnection(BleException error)
        {
            // A failed connection is reported with the same message Connect sends on error.
            MessagingCenter.Send((App)Application.Current, "TagDisconnected", string.Empty);
        }

        /// <summary>
        /// Tags the disconnected.
        /// </summary>
        /// <param name="device">Device.</param>
        private void TagDisconnected(IDevice device)
        {
            if (UuidRx != null)
            {
                // Only notifications are disabled. OldTagName is kept, so reconnecting the same
                // tag re-enables notifications without subscribing again.
                UuidRx.DisableNotifications();
            }
        }

        /// <summary>
        /// Mtu changed.
        /// </summary>
        /// <param name="mtu">Mtu.</param>
        private void MtuChanged(int mtu)
        {
        }
    }
}
