/*
 * Builds the editable rows for a Wirepas tag's V110 configuration and maps the edited rows back
 * onto it. generateWidgets clears the shared Items collection and adds Network, Function, Sensor
 * and Bluetooth sections in that order; the last two appear only when the tag reports their key
 * property. validParams checks the numeric and text fields, and getFromUi copies every labelled
 * row into the tag's properties. All three methods reach the properties through the TagWle type
 * and match rows by localized label. A row therefore keeps matching only while the label lookup
 * returns the same text it returned when the row was built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Model;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using ElaTagClassLibrary.ElaTags.Wirepas;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ui.Nfc.Wirepas
{
    public class UiFactoryWleV110
    {
        /// <summary>
        /// Stays null until the first getInstance call. After that, the same object and its Items
        /// are returned every time.
        /// </summary>
        private static UiFactoryWleV110 instance;
        /// <summary>
        /// This is the shared row collection. Each generateWidgets call clears and refills it, so a
        /// collection returned earlier changes as well.
        /// </summary>
        public ObservableCollection<Parameter> Items = new ObservableCollection<Parameter>();

        public static UiFactoryWleV110 getInstance()
        {
            if (instance == null)
                instance = new UiFactoryWleV110();
            return instance;
        }

        /// <summary>
        /// Copies every labelled row into the tag's properties in place and returns that object.
        /// Id, address, channel, class, threshold and BLE name keep the entered text. Pmin, Pmax
        /// and the emit period go through toInt. Role and format store the picker's ItemSelected
        /// object unconverted, and the two switches store toInt(SwitchValue). Unknown labels are
        /// ignored, and nothing is validated here.
        /// </summary>
        public TagWle.Properties getFromUi(TagWleV110 tag, ObservableCollection<Parameter> data)
        {
            // Through the cast, the code uses the properties member as declared on TagWle, the
            // same one generateWidgets reads from.
            TagWle.Properties properties = ((TagWle)tag).properties;
            foreach (Parameter item in data )
            {
                // Rows without a label are skipped. The section headers built below set only
                // Header.
                if (item.PropertieName != null)
                { 
               if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID_110)))
                    properties.Id.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS_110)))
                    properties.Add.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL_110)))
                    properties.Chan.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_110)))
                    properties.Class.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_110)))
                    properties.EN.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.SwitchValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V110)))
                    properties.Role.value = item.ItemSelected;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN)))
                    properties.Pmin.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX)))
                    properties.Pmax.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT_110)))
                    properties.Format.value = item.ItemSelected;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_THRESHOLD)))
                    properties.Thres.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE)))
                    properties.EB.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.SwitchValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME)))
                    properties.Name.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD)))
                    properties.Rec.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER)))
                    {
                        // The power row built by generateBleWidgets is a picker that sets only
                        // ItemSource and ItemSelected. When PropertieValue is null, the selected
                        // item is converted instead; a row that carries text uses PropertieValue.
                        if(item.PropertieValue == null)
                        {
                            properties.Pwr.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.ItemSelected);
                        }
                        else
                        {
                            properties.Pwr.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue);
                        }
                    }
                }

            }

            return properties;
        }


        /// <summary>
        /// Checks rows in order and returns the localized label of the first one that fails, or
        /// string.Empty if none fails. Class, role, format, power and the two switches have no rule
        /// here. For example, with rows [Id valid, address failing, channel failing], the method
        /// returns the address label and never evaluates the channel.
        /// </summary>
        public string validParams(ObservableCollection<Parameter> data)
        {
            // valid can only turn false through &=, and the test at the end of each row returns on
            // that same row.
            bool valid = true;
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                { 

                    // Id, address and channel are converted with toInt before their range rules,
                    // so each rule sees toInt's result rather than the typed text. Pmin, Pmax and
                    // the emit period pass null for the rule's last two arguments. Threshold and
                    // BLE name are checked as raw text.
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID_110)))
                    valid &= TagWleRules.matchTagNameId_110(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue));

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS_110)))
                    valid &= TagWleRules.matchWirepasAddress110(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue));

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL_110)))
                    valid &= TagWleRules.matchWirepasChannel110(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue));

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN)))
                    valid &= TagWleRules.matchEnablePmin(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue), null, null);

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX)))
                    valid &= TagWleRules.matchEnablePmax(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue), null, null);

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_THRESHOLD)))
                    valid &= TagWleRules.matchThresold(item.PropertieValue);

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME)))
                    valid &= TagBluetoothRules.matchName(item.PropertieValue);

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD)))
                    valid &= TagWleRules.matchWirepasBleEmitPeriod(DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.PropertieValue), null, null);

                    // Sits after the whole else-if chain, so it runs for every labelled row.
                    // Unchecked rows leave valid true.
                    if (valid == false)
                    return item.PropertieName;

                }
            }
            // Also returned for an empty collection or one holding only headers.
            return string.Empty;
        }

        /// <summary>
        /// Clears Items, then appends the four sections. The call order fixes the on-screen order,
        /// and the return value is the shared collection, not a copy.
        /// </summary>
        public ObservableCollection<Parameter> generateWidgets(TagWleV110 tag)
        {
            this.Items.Clear();
            this.generateNetworkWidgets(((TagWle)tag).properties);
            this.generateFunctionWidgets(((TagWle)tag).properties);
            this.generateSensorWidgets(((TagWle)tag).properties);
            this.generateBleWidgets(((TagWle)tag).properties);
            return this.Items;
        }

        /// <summary>
        /// Always adds the Network header. Only Id is null-checked, yet Add, Chan and Class are
        /// read whenever Id is present, so a tag that reports Id must also report those three.
        /// </summary>
        public void generateNetworkWidgets(TagWle.Properties properties)
        {
            this.Items.Add(new Parameter
            {
                Header = DeviceManagerMobileUi.Constants.HeaderConstants.NETWORK
            });

            if (properties.Id != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID_110),
                    PropertieValue = properties.Id.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });;

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS_110),
                    PropertieValue = properties.Add.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL_110),
                    PropertieValue = properties.Chan.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_110),
                    PropertieValue = properties.Class.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });
            }
        }

        /// <summary>
        /// Always adds the Function header. EN gates the whole group, so Role, Pmin and Pmax must
        /// be non-null whenever EN is.
        /// </summary>
        public void generateFunctionWidgets(TagWle.Properties properties)
        {
            this.Items.Add(new Parameter
            {
                Header = DeviceManagerMobileUi.Constants.HeaderConstants.FUNCTION
            });

            if (properties.EN!= null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_110),
                    SwitchValue = DeviceManagerMobileUi.Utils.ConverterNfc.toBool(properties.EN.value.ToString())
                });;

                // Role is a picker, and the cast needs its items to be a List<object> at runtime.
                // getFromUi writes the chosen object back to properties.Role unconverted.
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V110),
                    ItemSource = (List<object>) properties.Role.items,
                    ItemSelected = properties.Role.value
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN),
                    PropertieValue = properties.Pmin.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX),
                    PropertieValue = properties.Pmax.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });
            }
        }

        /// <summary>
        /// Unlike the first two sections, the Sensor header itself is left out when Format is null,
        /// so such a tag shows no sensor section. Thres is read unchecked whenever Format is
        /// present.
        /// </summary>
        public void generateSensorWidgets(TagWle.Properties properties)
        {
            if (properties.Format != null)
            {

                this.Items.Add(new Parameter
                {
                    Header = DeviceManagerMobileUi.Constants.HeaderConstants.SENSOR
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT_110),
                    ItemSource = (List<object>)properties.Format.items,
                    ItemSelected = properties.Format.value
                });


                // Threshold uses a text keyboard and is stored and validated as a string, unlike
                // the numeric fields.
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_THRESHOLD),
                    PropertieValue = properties.Thres.value.ToString(),
                    KeyboardType = Keyboard.Text
                });
            }
        }

        /// <summary>
        /// The Bluetooth section, header included, appears only when EB is non-null. Name, Rec and
        /// Pwr are then read without their own null checks.
        /// </summary>
        public void generateBleWidgets(TagWle.Properties properties)
        {
            if (properties.EB != null)
            {

                this.Items.Add(new Parameter
                {
                    Header = DeviceManagerMobileUi.Constants.HeaderConstants.BLUETOOTH
                });

                // The switch shows toBool of the stored value's text, and getFromUi stores
                // toInt(SwitchValue) back into EB.
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE),
                    SwitchValue = DeviceManagerMobileUi.Utils.ConverterNfc.toBool(properties.EB.value.ToString())
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME),
                    PropertieValue = properties.Name.value.ToString(),
                    KeyboardType = Keyboard.Text
                });

                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD),
                    PropertieValue = properties.Rec.value.ToString(),
                    KeyboardType = Keyboard.Numeric
                });

                // Power is offered as a picker, so getFromUi falls back to ItemSelected when
                // PropertieValue is null.
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER),
                    ItemSource = (List<object>)properties.Pwr.items,
                    ItemSelected = properties.Pwr.value
                });
            }
        }
    }
}
