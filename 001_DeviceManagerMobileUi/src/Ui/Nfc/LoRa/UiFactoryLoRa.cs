/*
 * Builds the editable parameter list shown for a LoRa tag and reads the edited list back into that
 * tag's properties. generateWidgets clears the shared Items collection and stores the tag's
 * properties. It then appends four header sections in a fixed order, each followed by rows for the
 * properties that are present. validParams and getFromUi both find rows by comparing each row's
 * display name with the localized name of a key; getFromUi writes values back by converting
 * switches and pickers to ints or strings. The sensor row carries one comma-joined string:
 * generateSensorWidgets builds it from slots one to seven, and computeLoraValue splits it back,
 * with computeNbValue counting the filled slots.
 */
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using ElaTagClassLibrary.ElaTags.Common.Json;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Lora;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static ElaTagClassLibrary.ElaTags.Lora.TagLoraConstants;
using static ElaTagClassLibrary.ElaTags.Lora.TagLoraRules;
using Xamarin.Forms;
using static DeviceManagerMobileUi.Constants.HeaderConstants;
using static ElaTagClassLibrary.ElaTags.Lora.Configuration.TagLora;
using static ElaTagClassLibrary.ElaTags.Lora.Configuration.TagLora.LoRaProperties;

namespace DeviceManagerMobileUi.Ui.Nfc.LoRa
{
    public class UiFactoryLoRa
    {
        /// <summary>
        /// The same collection object is returned by every generateWidgets call and cleared at its
        /// start, so a caller still holding an earlier result sees it emptied and refilled.
        /// </summary>
        public ObservableCollection<Parameter> Items = new ObservableCollection<Parameter>();
        /// <summary>
        /// Set on the first getInstance call and never reset in this class; the constructor is
        /// public, so instances made with new have their own Items.
        /// </summary>
        private static UiFactoryLoRa instance = null;
        /// <summary>
        /// Filled by generateSensorWidgets with the seven slot values in order, nulls included, and
        /// read only there.
        /// </summary>
        List<Object> sensorName;

        public UiFactoryLoRa() { }

        /// <summary>
        /// Set by generateWidgets to the tag's own properties object, so it is the same object that
        /// getFromUi writes into when given the same tag.
        /// </summary>
        public LoRaProperties Properties
        {
            get; set;
        }

        /// <summary>
        /// Lazily creates the shared instance on first use and returns it on every later call.
        /// </summary>
        public static UiFactoryLoRa getInstance()
        {
            if (instance == null)
            {
                instance = new UiFactoryLoRa();
            }
            return instance;
        }

        /// <summary>
        /// Returns the display name of the first row that fails its check, or an empty string when
        /// every row passes. Header rows have no name and are skipped. Because valid starts true and
        /// is only ever narrowed, the first false result is the one that returns, so the name
        /// returned belongs to the offending row.
        /// </summary>
        public string validParams(ObservableCollection<Parameter> data)
        {
            Boolean valid = true;
            foreach (var item in data)
            {
                if (item.PropertieName != null)
                {
                    // The name rule depends on the tag version: only an exact match with "2.0.5"
                    // selects matchLoraName105, and any other version string uses matchLoraName.
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_NAME)))
                    {
                        if (TagsFactory.getInstance().getTagVersion().Equals("2.0.5"))
                        {
                            valid &= matchLoraName105(item.PropertieValue);
                        }
                        else
                        {
                            valid &= matchLoraName(item.PropertieValue);
                        }
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPEUI)))
                    {
                        valid &= matchLoraAPPEUI(item.PropertieValue);
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPKEY)))
                    {
                        valid &= matchLoraAPPKEY(item.PropertieValue);
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_STD_PERIOD)))
                    {
                        // Period rows are converted to int before their check, while name, EUI,
                        // key and threshold rows are checked as raw text.
                        valid &= matchLoraStdPeriod(ConverterNfc.toInt(item.PropertieValue));
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_MOTION_PERIOD)))
                    {
                        valid &= matchLoraMotionPeriod(ConverterNfc.toInt(item.PropertieValue));
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_ACC_THRESH)))
                    {
                        valid &= matchLoraAccThresh(item.PropertieValue);
                    }
                }
                // Tested after every row, header rows included, but since valid only turns false
                // on a named row, a header row never reaches the return.
                if (!valid)
                {
                    return item.PropertieName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes each recognized row into the matching field of tag.properties and returns that
        /// same object, so the tag is changed in place. Rows with a null name (headers) and rows
        /// whose name matches no branch, such as the read-only DevEUI row, change nothing. No value
        /// is validated here.
        /// </summary>
        public LoRaProperties getFromUi(TagLora tag, ObservableCollection<Parameter> data)
        {
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_NAME)))
                    {
                        tag.properties.Name.value = item.PropertieValue;
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_EN)))
                    {
                        // The switch state is stored as an int through ConverterNfc, the reverse
                        // of the toBool used when the row was built.
                        tag.properties.EN.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_POWER)))
                    {
                        // Picker selections go through ToString before conversion; power and data
                        // rate mode become ints, while the class picker below keeps the string.
                        tag.properties.tagPower.value = ConverterNfc.toInt(item.ItemSelected.ToString());
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_CLASS)))
                    {
                        tag.properties.LoRaClass.value = item.ItemSelected.ToString();
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_DRMODE)))
                    {
                        tag.properties.tagDRMode.value = ConverterNfc.toInt(item.ItemSelected.ToString());
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_ACK)))
                    {
                        tag.properties.tagLoRaAck.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPEUI)))
                    {
                        tag.properties.LoRaAppEUI.value = item.PropertieValue;
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPKEY)))
                    {
                        tag.properties.LoRaAppKEY.value = item.PropertieValue;
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_MOTION_PERIOD)))
                    {
                        tag.properties.MotionPeriod.value = ConverterNfc.toInt(item.PropertieValue.ToString());
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_STD_PERIOD)))
                    {
                        tag.properties.StandardPeriod.value = ConverterNfc.toInt(item.PropertieValue.ToString());
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_ACC_THRESH)))
                    {
                        tag.properties.AccThresh.value = item.PropertieValue;
                    }
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_SENSORS)))
                    {
                        // Replaces the whole sensor object while keeping the previous items list;
                        // NbSensors is then counted from the new object, so these two lines must
                        // stay in this order.
                        tag.properties.Sensors = computeLoraValue(tag.properties.Sensors.items, item.PropertieSensors);
                        tag.properties.NbSensors.value = computeNbValue(tag.properties.Sensors);
                    }
                }
            }
            return tag.properties;
        }

        /// <summary>
        /// Counts every slot whose value is non-null, whatever its position, so the result is the
        /// number of filled slots and not the index of the last one.
        /// </summary>
        private int computeNbValue(SensorsProperties data)
        {
            int sensNumber = 0;
            if (data.Sensor1.value != null)
                sensNumber++;
            if (data.Sensor2.value != null)
                sensNumber++;
            if (data.Sensor3.value != null)
                sensNumber++;
            if (data.Sensor4.value != null)
                sensNumber++;
            if (data.Sensor5.value != null)
                sensNumber++;
            if (data.Sensor6.value != null)
                sensNumber++;
            if (data.Sensor7.value != null)
                sensNumber++;

            return sensNumber;
        }

        /// <summary>
        /// Splits a comma-separated list into slots Sensor1..Sensor7 in order, writing both value
        /// and init. With "A,B", reading sensors[2] throws, the catch returns prop with Sensor1 =
        /// "A" and Sensor2 = "B", and Sensor3..7 keep the state of a fresh JsonField. Entries past
        /// the seventh are ignored. Empty entries are dropped, so an empty string fills no slot. The
        /// data argument must not be null.
        /// </summary>
        public SensorsProperties computeLoraValue(List<object> lst, string data)
        {
            String[] sensors = data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Every slot starts as a fresh JsonField so values from an earlier sensor object are
            // never carried over.
            SensorsProperties prop = new SensorsProperties()
            {
                items = lst,
                Sensor1 = new JsonField(),
                Sensor2 = new JsonField(),
                Sensor3 = new JsonField(),
                Sensor4 = new JsonField(),
                Sensor5 = new JsonField(),
                Sensor6 = new JsonField(),
                Sensor7 = new JsonField()
            };
            // Filling stops at the first missing index: reading past the end of sensors throws,
            // and the catch turns that into a normal return of the partly filled object.
            try
            {
                prop.Sensor1.value = sensors[0];
                prop.Sensor1.init = sensors[0];
                prop.Sensor2.value = sensors[1];
                prop.Sensor2.init = sensors[1];
                prop.Sensor3.value = sensors[2];
                prop.Sensor3.init = sensors[2];
                prop.Sensor4.value = sensors[3];
                prop.Sensor4.init = sensors[3];
                prop.Sensor5.value = sensors[4];
                prop.Sensor5.init = sensors[4];
                prop.Sensor6.value = sensors[5];
                prop.Sensor6.init = sensors[5];
                prop.Sensor7.value = sensors[6];
                prop.Sensor7.init = sensors[6];

                return prop;
            }
            catch (Exception)
            {
                return prop;
            }
        }

        /// <summary>
        /// Clears Items first so repeated calls do not pile up rows, then builds the sections in
        /// the order ELA, network, sensor, LoRa. That order decides the row order the caller shows
        /// and later passes back to validParams and getFromUi.
        /// </summary>
        public ObservableCollection<Parameter> generateWidgets(TagLora tag)
        {
            Items.Clear();
            Properties = tag.properties;

            generateJalnotorWidgets(tag.properties);
            generateNetworkWidgets(tag.properties);
            generateSensorWidgets(tag.properties);
            generateLoraWidgets(tag.properties);

            return Items;
        }

        /// <summary>
        /// The header row is always added, but each property row only when that property is
        /// non-null, so a section can show a header with no rows under it.
        /// </summary>
        private void generateJalnotorWidgets(LoRaProperties properties)
        {
            Items.Add(new Parameter { Header = ELA });
            if (properties.Name != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_NAME), PropertieValue = properties.Name.value.ToString(), KeyboardType = Keyboard.Text });
            }
            if (properties.EN != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_EN), SwitchValue = ConverterNfc.toBool(properties.EN.value.ToString()) });
            }
            if (properties.tagPower != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_POWER), ItemSource = properties.tagPower.items, ItemSelected = properties.tagPower.value });
            }
        }

        private void generateNetworkWidgets(LoRaProperties properties)
        {
            Items.Add(new Parameter { Header = NETWORK });
            if (properties.LoRaClass != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_CLASS), ItemSource = properties.LoRaClass.items, ItemSelected = properties.LoRaClass.value });
            }
            if (properties.tagDRMode != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_DRMODE), ItemSource = properties.tagDRMode.items, ItemSelected = properties.tagDRMode.value });

            }
            if (properties.tagLoRaAck != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_ACK), SwitchValue = ConverterNfc.toBool(properties.tagLoRaAck.value.ToString()) });
            }
            if (properties.LoRaDEVEUI != null)
            {
                // DevEUI is put in PropertieValueRead instead of PropertieValue, and getFromUi has
                // no branch for it, so it is shown but never written back.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_DEVEUI), PropertieValueRead = properties.LoRaDEVEUI.value.ToString() });

            }
            if (properties.LoRaAppEUI != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPEUI), PropertieValue = properties.LoRaAppEUI.value.ToString(), KeyboardType = Keyboard.Text });

            }
            if (properties.LoRaAppKEY != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_APPKEY), PropertieValue = properties.LoRaAppKEY.value.ToString(), KeyboardType = Keyboard.Text });

            }
        }

        private void generateSensorWidgets(LoRaProperties properties)
        {
            Items.Add(new Parameter { Header = SENSOR });

            // Unlike the other sections, properties.Sensors is used without a null check; the list
            // keeps slot order one to seven.
            sensorName = new List<object>() { properties.Sensors.Sensor1.value, properties.Sensors.Sensor2.value, properties.Sensors.Sensor3.value, properties.Sensors.Sensor4.value, properties.Sensors.Sensor5.value, properties.Sensors.Sensor6.value, properties.Sensors.Sensor7.value };

            string sensorList = string.Empty;
            foreach (var s in sensorName)
            {
                if (s != null)
                {
                    // Each non-null value is followed by a comma: slots "A", null, "B" give
                    // "A,B,", which the trim below turns into "A,B". When read back,
                    // computeLoraValue puts that into slots 1 and 2, so gaps between filled slots
                    // close up.
                    sensorList += (s.ToString() + ",");
                }
            }
            // The trailing comma is only removed when something was added, so Substring is never
            // called with a length of -1 on an empty string.
            if (sensorList.Length > 0)
            {
                sensorList = sensorList.Substring(0, sensorList.Length - 1);
            }

            // The sensor row is always added, even when the joined string is empty; getFromUi then
            // rebuilds the sensors from it with no slot filled.
            Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_SENSORS), PropertieSensors = sensorList });
        }

        private void generateLoraWidgets(LoRaProperties properties)
        {
            Items.Add(new Parameter { Header = LORA });

            // The period rows use a numeric keyboard because getFromUi converts them with toInt;
            // the threshold row uses a text keyboard and is stored back as a string.
            if (properties.StandardPeriod != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_STD_PERIOD), PropertieValue = properties.StandardPeriod.value.ToString(), KeyboardType = Keyboard.Numeric });
            }
            if (properties.MotionPeriod != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_MOTION_PERIOD), PropertieValue = properties.MotionPeriod.value.ToString(), KeyboardType = Keyboard.Numeric });
            }
            if (properties.AccThresh != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(KEY_TAG_LORA_ACC_THRESH), PropertieValue = properties.AccThresh.value.ToString(), KeyboardType = Keyboard.Text });
            }
        }
    }
}
