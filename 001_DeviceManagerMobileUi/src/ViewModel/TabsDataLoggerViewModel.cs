/*
 * Builds the datalogger settings form as eight Parameter rows, identified only by their localized
 * names. Calibration and polynomial rows start as "N/A". They are filled through MessagingCenter
 * ("DataloggerUpdateUi", "UpdatePolyExpUi") by the pages that ModifyTemp and ModifyExpo open.
 * Writing runs in a fixed order: validDatalogger checks the rows and reports the first failing
 * name. Only then does getFromUiDatalogger turn the rows into a Datalogger, which goes to the
 * UiFactory instance; on Android an NFC approach popup follows. Because rows are found by name,
 * the names in UiCompute must match those compared in both methods.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Ui.Nfc;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    public class TabsDataloggerViewModel : ViewModelBase
    {
        public ICommand WriteTagDatalogger => new AsyncCommand(GetDataAndWriteDatalogger);

        public ICommand ModifyTemp => new AsyncCommand(OpenTempValueCalib);

        public ICommand ModifyExpo => new AsyncCommand(OpenExpoPoly);

        private ObservableCollection<Parameter> itemsD = new ObservableCollection<Parameter>();
        /// <summary>
        /// These are offsets in "±hh:mm" form, running from +00:00 to +12:00 and then -01:00 to
        /// -12:00. They are the choices offered by the GMT row.
        /// </summary>
        private List<object> timeZone = new List<object> { "+00:00", "+01:00", "+02:00", "+03:00", "+04:00", "+05:00", "+06:00", "+07:00", "+08:00", "+09:00", "+10:00",
        "+11:00", "+12:00", "-01:00", "-02:00", "-03:00", "-04:00", "-05:00", "-06:00", "-07:00", "-08:00", "-09:00", "-10:00", "-11:00", "-12:00"};

        public TabsDataloggerViewModel()
        {
            // Rows are created and both message subscriptions are made before TextWrite is set. A
            // message arriving later therefore always finds the rows in place.
            initDatalogger();
            TextWrite = TranslateExtension.GetLangRessource("TxtWriteTag");
        }

        private Task OpenTempValueCalib()
        {
            return NavigationService.NavigateToAsync<TargetTempViewModel>(true);
        }

        private Task OpenExpoPoly()
        {
            return NavigationService.NavigateToAsync<ExpoPolyViewModel>(true);
        }

        private void initDatalogger()
        {
            addUiItems();
            // The payload is the calibration string for the first message and the polynomial
            // string or "N/A" for the second.
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "DataloggerUpdateUi", OnUpdateTempDatalogger);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "UpdatePolyExpUi", OnUpdateExpoPolyDatalogger);
        }

        private void addUiItems()
        {
            ItemsD = new ObservableCollection<Parameter>();
            ItemsD = UiCompute();
        }

        private async Task GetDataAndWriteDatalogger()
        {
            IsBusy = true;

            // An empty result means every checked row passed. Otherwise the result is the
            // localized name of the first failing row, which is appended to the alert text.
            string err = validDatalogger();
            if (!err.Equals(string.Empty))
            {
                showAlert("TxtErrorParameter", err);
                IsBusy = false;
                return;
            }

            // The Datalogger is built only after validation succeeds. It is handed to the
            // UiFactory instance as the third argument, with null for the first two.
            UiFactory.getInstance().getUi(null, null, getFromUiDatalogger());
            // The approach popup opens only on Android. On other platforms the method ends right
            // after the handoff.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                await OpenPopUpApproach();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Because this is async void and called without await, the caller clears IsBusy without
        /// waiting for the alert to be dismissed. The error text is appended directly after the
        /// localized message.
        /// </summary>
        private async void showAlert(string messageKey, string error = "")
        {
            await DialogService.ShowAlertAsync(TranslateExtension.GetLangRessource(messageKey) + error, TranslateExtension.GetLangRessource("TxtError"), "Ok");
        }

        private void OnUpdateTempDatalogger(App sender, string calibValue)
        {
            // Only the calibration row is created with a non-null PropertieCalibSensor ("N/A"), so
            // the first non-null match is that row and the loop stops there.
            foreach (Parameter item in itemsD)
            {
                if (item.PropertieCalibSensor != null)
                {
                    item.PropertieCalibSensor = calibValue;
                    break;
                }
            }
        }

        private void OnUpdateExpoPolyDatalogger(App sender, string expoPolyValue)
        {
            foreach (Parameter item in itemsD)
            {
                // The same lookup applies to the polynomial row, the only one created with a
                // non-null PropertieExpoPoly.
                if (item.PropertieExpoPoly != null)
                {
                    item.PropertieExpoPoly = expoPolyValue;
                    break;
                }
            }
        }

        private string validDatalogger()
        {
            bool isDataLoggerOk = true;
            string errorPropertie = string.Empty;
            foreach (Parameter item in ItemsD)
            {
                // Rows without a name are skipped. Every row built by UiCompute has one.
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE)))
                    {
                        // The date is checked as day, month and four-digit year with no
                        // separators, the same text that getFromUiDatalogger stores in ReportDate.
                        isDataLoggerOk &= TagBluetoothRules.matchDataloggerDate(item.ActualDate.ToString("ddMMyyyy"));
                    }

                    // "N/A" means no calibration was entered, and that row then passes without a
                    // rule check.
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE)) && !item.PropertieCalibSensor.Equals("N/A"))
                    {
                        isDataLoggerOk &= TagBluetoothRules.matchDataloggerCalibrationValues(item.PropertieCalibSensor);
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_CAL)))
                    {
                        isDataLoggerOk &= TagBluetoothRules.matchDataloggerDate(item.ActualDate.ToString("ddMMyyyy"));
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_HOUR)))
                    {
                        // ItemSelected holds a TimeSpan, first set from the current time of day.
                        // Nine hours, five minutes and seven seconds becomes "09:05:07".
                        isDataLoggerOk &= TagBluetoothRules.matchDataloggerHour(((TimeSpan)item.ItemSelected).ToString(@"hh\:mm\:ss"));
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_POLY_EXPO_COEFF)) && !item.PropertieExpoPoly.Equals("N/A"))
                    {
                        isDataLoggerOk &= TagBluetoothRules.matchDataloggerPolynomialValues(item.PropertieExpoPoly);
                    }

                    // The &= keeps the flag false once a check fails. Testing it after each row
                    // means the reported name is that of the first row that failed.
                    if (!isDataLoggerOk)
                    {
                        errorPropertie = item.PropertieName;
                        break;
                    }
                }
            }

            return errorPropertie;
        }

        public Datalogger getFromUiDatalogger()
        {
            Datalogger datalogger = new Datalogger();

            foreach (Parameter item in ItemsD)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE)))
                    {
                        datalogger.ReportDate = item.ActualDate.ToString("ddMMyyyy");
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE)))
                    {
                        // "N/A" sets the count and both lists to null together, so an absent
                        // calibration is never half-filled.
                        if (item.PropertieCalibSensor.Equals("N/A"))
                        {
                            datalogger.NbCalibVal = null;
                            datalogger.TargetVal = null;
                            datalogger.MeasVal = null;
                        }
                        else
                        {
                            // The string is split at ';', with the first part for target values
                            // and the second for measured values. The count comes from the number
                            // of slash-separated entries in the first part.
                            datalogger.NbCalibVal = getNumberParseValues(item.PropertieCalibSensor);
                            datalogger.TargetVal = ConverterNfc.toListInt(item.PropertieCalibSensor.Split(';')[0]);
                            datalogger.MeasVal = ConverterNfc.toListInt(item.PropertieCalibSensor.Split(';')[1]);
                        }
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_CALIB_RESULT)))
                    {
                        // Both switch rows store their bool through ConverterNfc.toInt.
                        datalogger.EtalResult = ConverterNfc.toInt(item.SwitchValue);
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_POLY_EXPO_COEFF)))
                    {
                        if (item.PropertieExpoPoly.Equals("N/A"))
                        {
                            datalogger.NbPolyVal = null;
                            datalogger.PolyCoef = null;
                            datalogger.PolyExpo = null;
                        }
                        else
                        {
                            // For example, "[1/2];[1/3]" gives NbPolyVal 2, with "[1/2]" passed
                            // for coefficients and "[1/3]" for exponents.
                            datalogger.NbPolyVal = getNumberParseValues(item.PropertieExpoPoly);
                            datalogger.PolyCoef = ConverterNfc.toListInt(item.PropertieExpoPoly.Split(';')[0]);
                            datalogger.PolyExpo = ConverterNfc.toListInt(item.PropertieExpoPoly.Split(';')[1]);
                        }
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_CALIB_ENABLE)))
                    {
                        datalogger.CalibEN = ConverterNfc.toInt(item.SwitchValue);
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_CAL)))
                    {
                        datalogger.CalibDate = item.ActualDate.ToString("ddMMyyyy");
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_HOUR)))
                    {
                        // The same hh:mm:ss format used in validation is used here, so the stored
                        // text is exactly what passed matchDataloggerHour.
                        datalogger.CalibHour = ((TimeSpan)item.ItemSelected).ToString(@"hh\:mm\:ss");
                    }

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_GMT)))
                    {
                        // The GMT row's selection is copied unchanged, either the default constant
                        // or one of the timeZone strings.
                        datalogger.CalibTZ = item.ItemSelected;
                    }

                }
            }

            return datalogger;
        }

        private int getNumberParseValues(string raw)
        {
            // Only the part before ';' is counted: "[1/2/3];[1/2/3]" splits into 3 pieces.
            return raw.Split(';')[0].Split('/').Length;
        }

        private ObservableCollection<Parameter> UiCompute()
        {
            // This list order is the display order. Each row sets only the fields its kind uses:
            // dates, text, switches, a time or a picker.
            return new ObservableCollection<Parameter>()
            {
                new Parameter
                {
                    // Both date rows and the hour row start from the current time when the form is
                    // built, and the GMT row starts at TagBleConstants.CONST_VAL_BLE_DL_GMT.
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE),
                    ActualDate = DateTime.Now,
                    DateFormat = "ddMMyyyy"
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE),
                    PropertieCalibSensor = "N/A"
                 },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_CALIB_RESULT),
                    SwitchValue = false
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_CALIB_ENABLE),
                    SwitchValue = false
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_CAL),
                    ActualDate = DateTime.Now,
                    DateFormat = "ddMMyyyy"
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_HOUR),
                    ActualDate = DateTime.Now,
                    ItemSelected = DateTime.Now.TimeOfDay,
                    DateFormat = "HH:mm:ss"
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_GMT),
                    ItemSource = timeZone,
                    ItemSelected = TagBleConstants.CONST_VAL_BLE_DL_GMT
                },
                new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_DL_POLY_EXPO_COEFF),
                    PropertieExpoPoly = "N/A"
                }
            };
        }

        public ObservableCollection<Parameter> ItemsD
        {
            get => itemsD;
            set => SetProperty(ref itemsD, value);
        }

        private string textWrite;
        public string TextWrite
        {
            get => textWrite;
            set => SetProperty(ref textWrite, value);
        }

        /// <summary>
        /// This command is created on first read and reused afterwards, as in ExpoPolyViewModel.
        /// </summary>
        Xamarin.Forms.Command helpTapped;

        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<HelpViewModel>(true);
        }

        public ICommand HelpTapped
        {
            get
            {
                return helpTapped ??
                    (helpTapped = new Xamarin.Forms.Command<string>(async (string param) =>
                                             await OnHelpTapped(param)
                                   ));
            }
        }

        private async Task OnHelpTapped(string helpTitle)
        {
            // The title is stored before navigation so it is already set when the help page opens.
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
        }

        private Task OpenPopUpApproach()
        {
            // The page is opened as a popup, not pushed as a page, and only
            // GetDataAndWriteDatalogger on Android calls this.
            return NavigationService.NavigateToPopupAsync<NfcApproachTagViewModel>(true);
        }
    }
}
