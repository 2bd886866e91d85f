/*
 * Turns the tag held in TagsFactory.CurrentTag into a list of editable Parameter widgets, checks
 * edited widgets, and writes them back. It writes by serializing the tag to JSON and publishing it
 * on the Xamarin.Forms MessagingCenter as a "TagWrite" message. Each public method tests the
 * current tag's runtime type and delegates to the matching per-technology factory singleton. So
 * generateExpandView, validUi and getUi must see the same current tag, or the widgets will not
 * match the factory that reads them. No state is kept here apart from the shared instance.
 */
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Ui.Nfc.Ble;
using DeviceManagerMobileUi.Ui.Nfc.LoRa;
using DeviceManagerMobileUi.Ui.Nfc.Quuppa;
using DeviceManagerMobileUi.Ui.Nfc.Wirepas;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V200;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300;
using ElaTagClassLibrary.ElaTags.Common.Configuration;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using ElaTagClassLibrary.ElaTags.Quuppa.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ui.Nfc
{
    public class UiFactory
    {
        /// <summary>
        /// Created on the first getInstance call and returned by every later one.
        /// </summary>
        private static UiFactory instance;

        public static UiFactory getInstance()
        {
            if (instance == null)
            {
                instance = new UiFactory();
            }

            return instance;
        }

        /// <summary>
        /// Returns the widget list from the factory that matches the current tag, or null when the
        /// tag is none of the six handled types, so callers must handle null. The firmware version
        /// string is passed only to the BLE values factory.
        /// </summary>
        public ObservableCollection<Parameter> generateExpandView()
        {
            Object obj = TagsFactory.getInstance().CurrentTag;
            String firmwareType = TagsFactory.getInstance().getTagVersion();

            // Type tests run top to bottom and the first match wins, so a tag that passes more
            // than one test is handled by the earlier branch.
            if (obj is TagBle)
            {
                return UiFactoryBle.getInstance().generateWidgets((TagBle)(obj));
            }

            if (obj is TagLora)
            {
                return UiFactoryLoRa.getInstance().generateWidgets((TagLora)(obj));
            }
            
            if (obj is TagQp)
            {
                return UiFactoryQp.getInstance().generateWidgets((TagQp)(obj));
            }

            if (obj is TagWleV110)
            {
                return UiFactoryWleV110.getInstance().generateWidgets((TagWleV110)(obj));
            }

            if (obj is TagWleValues)
            {
                return UiFactoryWleV100.getInstance().generateWidgets((TagWleValues)(obj));
            }

            if (obj is TagBleValues)
            {
                return UiFactoryBleValues.getInstance().generateWidgets(firmwareType, (TagBleValues)(obj));
            }

            return null;
        }

        /// <summary>
        /// Returns the message from the matching factory's validParams; TagBleValues and any
        /// unhandled type get string.Empty.
        /// </summary>
        public String validUi(ObservableCollection<Parameter> uiWidgets)
        {
            Object obj = TagsFactory.getInstance().CurrentTag;

            if (obj is TagBle)
            {
                return UiFactoryBle.getInstance().validParams(uiWidgets);
            }

            if (obj is TagLora)
            {
                return UiFactoryLoRa.getInstance().validParams(uiWidgets);
            }

            if (obj is TagQp)
            {
                return UiFactoryQp.getInstance().validParams(uiWidgets);
            }
            
            if (obj is TagWleV110)
            {
                return UiFactoryWleV110.getInstance().validParams(uiWidgets);
            }
            
            if (obj is TagWleValues)
            {
                return UiFactoryWleV100.getInstance().validParams(uiWidgets);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the JSON to write for the current tag and publishes it as "TagWrite". For BLE
        /// tags the arguments pick the case: no widgets and no security sends datalogger settings,
        /// no widgets and no datalogger sends only the security block, and widgets send the edited
        /// properties. With widgets null and both security and datalogger set, nothing is sent.
        /// </summary>
        public void getUi(ObservableCollection<Parameter> uiWidgets = null, Security bleSecurity = null, Datalogger datalogger = null)
        {
            Object obj = TagsFactory.getInstance().CurrentTag;

            if (obj is TagBle)
            {
                TagBle bleTag = (TagBle)obj;

                if (uiWidgets == null && bleSecurity == null)
                {
                    // The datalogger write is built on a new instance from TagBleFactory, keyed by
                    // the current tag's title, not on the tag read from the device. If that
                    // instance is neither TagBleBase200 nor TagBleBase300, nothing is sent.
                    TagBle bluetoothTag = TagBleFactory.getInstance().createInstance(bleTag.title) as TagBle;

                    if (bluetoothTag is TagBleBase200)
                    {
                        TagBleBase200 ble = (TagBleBase200)bluetoothTag;
                        ble.datalogger = datalogger;
                        MessagingCenter.Send(Application.Current as App, "TagWrite", ble.toJson());
                    }

                    else if (bluetoothTag is TagBleBase300)
                    {
                        TagBleBase300 ble300 = (TagBleBase300)bluetoothTag;
                        ble300.calibration = (Calibration)datalogger;
                        // For version 300 the same datalogger object is assigned as calibration
                        // (cast to Calibration), and its report and calibration fields are copied
                        // into a new DataLoggerV300, with TargetVal and MeasVal cast to
                        // List<object>.
                        ble300.datalogger = new DataLoggerV300() { ReportDate = datalogger.ReportDate, NbCalibVal = datalogger.NbCalibVal, TargetVal = (List<object>)datalogger.TargetVal, MeasVal = (List<object>)datalogger.MeasVal, EtalResult = datalogger.EtalResult, CalibDate = datalogger.CalibDate, CalibHour = datalogger.CalibHour, CalibTZ = datalogger.CalibTZ };
                        ble300.toJson();
                        MessagingCenter.Send(Application.Current as App, "TagWrite", ble300.toJson());
                    }
                }

                else if (uiWidgets == null && datalogger == null)
                {
                    // Reached with bleSecurity set: a new TagBle whose only assigned member is
                    // security is serialized.
                    TagBle ble = new TagBle();
                    ble.security = bleSecurity;

                    MessagingCenter.Send(Application.Current as App, "TagWrite", ble.toJson());
                }
                else if (uiWidgets != null)
                {
                    // Unlike the datalogger case, this updates and serializes the tag read from
                    // the device, replacing its properties with the values taken from the widgets.
                    bleTag.properties = UiFactoryBle.getInstance().getFromUi(bleTag, uiWidgets);
                    MessagingCenter.Send(Application.Current as App, "TagWrite", bleTag.toJson());
                }
            }

            else if (obj is TagLora)
            {
                TagLora lora = (TagLora)obj;
                // LoRa, Quuppa and Wirepas V110 follow one pattern: replace properties with the
                // values read from uiWidgets, then send the tag's JSON.
                lora.properties = UiFactoryLoRa.getInstance().getFromUi(lora, uiWidgets);
                MessagingCenter.Send(Application.Current as App, "TagWrite", lora.toJson());
            }
            
            else if (obj is TagQp)
            {
                TagQp qp = (TagQp)obj;
                qp.properties = UiFactoryQp.getInstance().getFromUi(qp, uiWidgets);
                MessagingCenter.Send(Application.Current as App, "TagWrite", qp.toJson());
            }

            else if (obj is TagWleV110)
            {
                TagWleV110 wle110 = (TagWleV110)obj;
                wle110.properties = UiFactoryWleV110.getInstance().getFromUi(wle110, uiWidgets);
                MessagingCenter.Send(Application.Current as App, "TagWrite", wle110.toJson());
            }
            
            else if (obj is TagWleValues)
            {
                TagWleValues wle = (TagWleValues)obj;
                // The V100 factory returns the object to serialize. The message is the current
                // config's JSON and the values' JSON joined by a fixed separator. CurrentConfig
                // must be a TagWleConfig or the cast throws InvalidCastException.
                wle = UiFactoryWleV100.getInstance().getFromUi(wle, uiWidgets);
                String str = ((TagWleConfig)TagsFactory.getInstance().CurrentConfig).toJson() + "...r/json" + wle.toJson();
                MessagingCenter.Send(Application.Current as App, "TagWrite", str);
            }

            else if (obj is TagBleValues)
            {
                TagBleValues ble = (TagBleValues)obj;
                // Same two-part message as the Wirepas V100 case, with CurrentConfig cast to
                // TagBleConfig.
                ble = UiFactoryBleValues.getInstance().getFromUi(ble, uiWidgets);
                String str = ((TagBleConfig)TagsFactory.getInstance().CurrentConfig).toJson() + "...r/json" + ble.toJson();
                MessagingCenter.Send(Application.Current as App, "TagWrite", str);
            }
        }
    }
}
