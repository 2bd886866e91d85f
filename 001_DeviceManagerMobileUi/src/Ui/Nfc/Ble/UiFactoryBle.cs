/*
 * Builds the editable parameter list for a Bluetooth tag, checks the values entered into it, and
 * writes them back into the tag's properties. generateWidgets fills the shared Items collection
 * from the tag's GenericProperties, section by section, adding one row per property the tag
 * actually has; every row is keyed by a localized display name. validParams and getFromUi walk a
 * list of that shape and map rows back to properties by comparing those same localized names, so a
 * row whose name matches no branch is silently ignored. Rows come in three kinds (text entry,
 * switch, picker), and each method reads or writes the member that matches the row's kind.
 */
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;

using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V200;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using ElaTagClassLibrary.ElaTags.Common.Configuration;

using System.Collections.ObjectModel;


namespace DeviceManagerMobileUi.Ui.Nfc.Ble
{
    /// <summary>
    /// Turns tag properties into UI rows and back; the only state is the Items collection, reused
    /// across calls.
    /// </summary>
    public class UiFactoryBle
    {
        /// <summary>
        /// The same collection object is cleared and refilled by every generateWidgets call, so a
        /// list returned earlier changes when widgets are generated again.
        /// </summary>
        public ObservableCollection<Parameter> Items = new ObservableCollection<Parameter>();

        /// <summary>
        /// Lazily created shared instance handed out by getInstance; the public constructor still
        /// allows separate instances with their own Items.
        /// </summary>
        private static UiFactoryBle instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static UiFactoryBle getInstance()
        {
            if(instance == null)
            {
                instance = new UiFactoryBle();
            }
            return instance;
        }

        /// <summary>
        /// Nothing to set up; Items is initialized by its field initializer.
        /// </summary>
        public UiFactoryBle()
        {

        }

        /// <summary>
        /// Returns Items, rebuilt from scratch: sections are appended in the fixed order Bluetooth,
        /// Beacon, Eddystone, Sensor (or only the reduced Bluetooth list), so this call order is
        /// the display order.
        /// </summary>
        public ObservableCollection<Parameter> generateWidgets(TagBle tag)
        {
            // Cleared first so rows from a previously shown tag never mix with this one.
            Items.Clear();
            // A fresh instance of the same title is created and given the tag's values, and the
            // rows are built from that instance; the pattern checks below pick the property layout
            // by its concrete type.
            var tempTag = TagBleFactory.getInstance().createInstance(tag.title) as TagBle;
            tempTag.copy(tag);
            // A tag that is neither a 200 nor a 300 base type falls through both branches, and the
            // method returns an empty Items.
            if (tempTag is TagBleBase200 tagBle200)
            {
                // The IXVETIA_VERSION edition shows only the reduced Bluetooth set from
                // generateBleWidgetsRennetix. Every other build shows all four sections.
                if (AppManager.AppConfiguration.IXVETIA_VERSION)
                {
                    generateBleWidgetsRennetix(tagBle200.properties);
                }
                else
                {
                    generateBleWidgets(tagBle200.properties);
                    generateBeaconWidgets(tagBle200.properties);
                    generateEddystoneWidgets(tagBle200.properties);
                    generateSensorWidgets(tagBle200.properties);
                }
            }
            else if (tempTag is TagBleBase300 tagBle300)
            {
                // Same edition switch as the 200 branch; both branches call the same generators
                // and differ only in the concrete properties object passed in.
                if (AppManager.AppConfiguration.IXVETIA_VERSION)
                {
                    generateBleWidgetsRennetix(tagBle300.properties);
                }
                else
                {
                    generateBleWidgets(tagBle300.properties);
                    generateBeaconWidgets(tagBle300.properties);
                    generateEddystoneWidgets(tagBle300.properties);
                    generateSensorWidgets(tagBle300.properties);
                }
            }
            // The caller receives the shared field itself, not a copy.
            return Items;
        }

        /// <summary>
        /// Returns the localized name of the first row that fails its rule, or string.Empty when
        /// every checked row passes; an empty list also yields string.Empty.
        /// </summary>
        public string validParams(ObservableCollection<Parameter> data)
        {
            // Acts as a running AND over the rules, but because the loop returns as soon as it
            // turns false, it is only ever false for the row just checked.
            var valid = true;
            // Rows are checked in list order, so with two bad rows, say Major then Minor, only
            // Major's name is reported.
            foreach(var item in data)
            {
                // Section header rows carry only a Header and a null name, so they are skipped
                // here.
                if(item.PropertieName != null)
                {
                    // Rows are matched by exact, case-sensitive comparison with the localized
                    // label, the same string generateWidgets put in PropertieName.
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        // The name is passed on as an object, without any conversion.
                        valid &= TagBluetoothRules.matchName((object)item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        // The text entry is converted to a double before the rule runs; the two
                        // trailing arguments are passed as null.
                        valid &= TagBluetoothRules.matchBluetoothAdvertising(ConverterNfc.toDouble(item.PropertieValue), null, null);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {                        
                        // UUID, Major, Minor, NID and BID rules take the raw text exactly as
                        // typed.
                        valid &= TagBluetoothRules.matchiBeaconUUID(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        valid &= TagBluetoothRules.matchiBeaconMajor(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR)))
                    {
                        valid &= TagBluetoothRules.matchiBeaconMinor(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        valid &= TagBluetoothRules.matchEddyNID(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    {
                        valid &= TagBluetoothRules.matchEddyBID(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC)))
                    {
                        // The log record entry is converted to an int before the rule runs.
                        valid &= TagBluetoothRules.matchDataLoggerRec(ConverterNfc.toInt(item.PropertieValue));
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES)))
                    {
                        // Whether the threshold is numeric is decided by the version reported by
                        // the shared Ela.TagsFactory, not by anything in this list; getFromUi
                        // applies the same test, so both agree on the value's type.
                        if (Constants.FirmEla.BLE_ACC_INT.Contains(Ela.TagsFactory.getInstance().getTagVersion()))
                        {
                            // Versions in BLE_ACC_INT get the int overload of the rule.
                            valid &= TagBluetoothRules.matchAccelerationThreshold(ConverterNfc.toInt(item.PropertieValue));
                        }
                        else
                        {
                            // Any other version gets the text overload, with the entry unchanged.
                            valid &= TagBluetoothRules.matchAccelerationThreshold(item.PropertieValue);
                        }
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_ID)))
                    {
                        // The manufacturer ID is checked as text even though its row uses a
                        // numeric keyboard.
                        valid &= TagBluetoothRules.matchManufacturerID(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_EVT_REC)))
                    {
                        // Event period and, below, IT frame count are converted to double before
                        // checking.
                        valid &= TagBluetoothRules.matchEventPeriod(ConverterNfc.toDouble(item.PropertieValue));
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_IT_FR)))
                    {
                        valid &= TagBluetoothRules.matchNumberItFrame(ConverterNfc.toDouble(item.PropertieValue));
                    }
                    // Rows with no rule (switches, pickers, and any unmatched name) leave valid
                    // unchanged and pass.
                    if(!valid)
                    {
                        return item.PropertieName;
                    }
                }
            }
            // string.Empty is the "all valid" signal, so any non-empty return is a row label to
            // show.
            return string.Empty;
        }
                     
        /// <summary>
        /// Writes each recognised row into tag.properties in place and returns that same object; it
        /// does not validate, so validParams is the place to catch bad text first.
        /// </summary>
        public GenericProperties getFromUi(TagBle tag, ObservableCollection<Parameter> data)
        {
            // Rows are applied in list order, so if two rows share a label, the later one's value
            // is the one kept.
            foreach (var item in data)
            {
                // Header rows have no name and are skipped, as in validParams.
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        // Text rows feed PropertieValue, switch rows feed SwitchValue, and picker
                        // rows feed ItemSelected, mirroring how generateWidgets filled each kind.
                        tag.properties.Name.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        // The switch state is stored as an int through ConverterNfc.toInt.
                        tag.properties.EN.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        // The selected picker item is stored as an int; Format, below, keeps its
                        // selection as a string instead.
                        tag.properties.Power.value = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        tag.properties.Format.value = ConverterNfc.toString(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        // The advertising text becomes a double, the same conversion validParams
                        // checked.
                        tag.properties.AdvRec.value = ConverterNfc.toDouble(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {
                        // UUID, Major, Minor, NID and BID are stored as the raw text typed.
                        tag.properties.UUID.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        tag.properties.Major.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR)))
                    {
                        tag.properties.Minor.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        tag.properties.NID.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    {
                        tag.properties.BID.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE)))
                    {
                        // The log enable switch is stored as an int, like the other switches.
                        tag.properties.LogEN.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC)))
                    {
                        // Converted to an int, matching the check in validParams.
                        tag.properties.LogRec.value = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES)))
                    {
                        // Same version test as validParams, so the stored threshold is an int for
                        // versions in BLE_ACC_INT and the raw text otherwise.
                        if (Constants.FirmEla.BLE_ACC_INT.Contains(Ela.TagsFactory.getInstance().getTagVersion()))
                        {
                            tag.properties.AccThresh.value = ConverterNfc.toInt(item.PropertieValue);
                        }
                        else
                        {
                            tag.properties.AccThresh.value = item.PropertieValue;
                        }
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAG_LAT)))
                    {
                        // Magnetic and movement latency come from picker selections and are stored
                        // as ints; generateWidgets adds no row for either, so they only change
                        // when the list came from elsewhere.
                        tag.properties.MagLat.value = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MOV_LAT)))
                    {
                        tag.properties.MovLat.value = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_DATA)))
                    {
                        // The manufacturer data switch is stored as an int.
                        tag.properties.MfrData.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_ID)))
                    {
                        // Stored as text, matching how validParams checked it.
                        tag.properties.MfrID.value = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR)))
                    {
                        ((GenericProperties300)tag.properties).BattVoltSR.value = ConverterNfc.toInt(item.SwitchValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_EVT_REC)))
                    {
                        // Event period and IT frame count are stored as doubles, as validated.
                        tag.properties.EvtRec.value = ConverterNfc.toDouble(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_IT_FR)))
                    {
                        tag.properties.NbITFrames.value = ConverterNfc.toDouble(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_PIR_LVL)))
                    {
                        // The PIR sense level picker selection is stored as an int.
                        tag.properties.PirSenseLvl.value = ConverterNfc.toInt(item.ItemSelected);
                    }
                }
            }
            // The same properties object the tag already held, now updated.
            return tag.properties;
        }
        
        /// <summary>
        /// Adds the full Bluetooth section; each row appears only when its property is non-null on
        /// this tag.
        /// </summary>
        private void generateBleWidgets(GenericProperties properties)
        {
            // The Bluetooth header is added together with Name, so a tag without a Name gets its
            // other Bluetooth rows with no header above them.
            if (properties.Name != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                // Text rows carry the current value as a string; numeric values are shown in their
                // ToString form.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.Name.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });            
            }
            if (properties.EN != null)
            {
                // Switch rows turn the stored value into a bool through its string form.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = ConverterNfc.toBool(properties.EN.value.ToString()) });
            }
            if (properties.Power != null)
            {
                // Picker rows take their choices from the property's items and preselect its
                // current value.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = properties.Power.items, ItemSelected = properties.Power.value });
            }
            if (properties.Format != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = properties.Format.items, ItemSelected = properties.Format.value });
            }
            if (properties.AdvRec != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.AdvRec.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }            
            // Placed after advertising and before the manufacturer ID, which uses a numeric
            // keyboard.
            if (properties.MfrData != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_DATA), SwitchValue = ConverterNfc.toBool(properties.MfrData.value.ToString()) });
            }
            if (properties.MfrID != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAN_ID), PropertieValue = properties.MfrID.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Numeric });
            }
            // Only the 300 properties type has BattVoltSR, so a 200 tag never shows this switch.
            if (properties is GenericProperties300 properties300 && properties300.BattVoltSR != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR), SwitchValue = ConverterNfc.toBool(properties300.BattVoltSR.value.ToString()) });
            }
        }

        /// <summary>
        /// Adds the Beacon section; as in the Bluetooth section, its header depends on the first
        /// property only.
        /// </summary>
        private void generateBeaconWidgets(GenericProperties properties)
        {
            // With UUID null but Major present, the Major and Minor rows follow the previous
            // section with no Beacon header.
            if (properties.UUID != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BEACON });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID), PropertieValue = properties.UUID.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.Major != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR), PropertieValue = properties.Major.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.Minor != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR), PropertieValue = properties.Minor.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
        }

        /// <summary>
        /// Adds the Eddystone section; the header is tied to NID, so a BID row alone would have no
        /// header.
        /// </summary>
        private void generateEddystoneWidgets(GenericProperties properties)
        {            
            if (properties.NID != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.EDDYSTONE });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID), PropertieValue = properties.NID.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.BID != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID), PropertieValue = properties.BID.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
        }

        /// <summary>
        /// Adds the Sensor section, headed only when LogEN exists; rows mix switches, text, a
        /// picker and numeric entries.
        /// </summary>
        private void generateSensorWidgets(GenericProperties properties)
        {
            if (properties.LogEN != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.SENSOR });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE), SwitchValue = ConverterNfc.toBool(properties.LogEN.value.ToString()) });
            }
            if (properties.LogRec != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC), PropertieValue = properties.LogRec.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.AccThresh != null)
            {
                // Shown as plain text whatever the version; only the validation and storage steps
                // treat it as an int.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES), PropertieValue = properties.AccThresh.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.PirSenseLvl != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_PIR_LVL), ItemSource = properties.PirSenseLvl.items, ItemSelected = properties.PirSenseLvl.value });
            }
            if (properties.EvtRec != null)
            {
                // Event period and IT frame count use a numeric keyboard, unlike the other text
                // rows in this section.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_EVT_REC), KeyboardType = Xamarin.Forms.Keyboard.Numeric, PropertieValue = properties.EvtRec.value.ToString() });
            }
            if (properties.NbITFrames != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_IT_FR), KeyboardType = Xamarin.Forms.Keyboard.Numeric, PropertieValue = properties.NbITFrames.value.ToString() });
            }
        }

        /// <summary>
        /// This is the reduced field list for the IXVETIA_VERSION edition. Advertising comes before
        /// Power here, while the full list puts Power first. It has no section header unless Name
        /// is present.
        /// </summary>
        private void generateBleWidgetsRennetix(GenericProperties properties)
        {
            // Same header rule as the full list: Bluetooth header only together with Name.
            if (properties.Name != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.Name.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            if (properties.EN != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = ConverterNfc.toBool(properties.EN.value.ToString()) });
            }
            // Advertising text row, read back and validated by the same branches as in the full
            // list.
            if (properties.AdvRec != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.AdvRec.value.ToString(), KeyboardType = Xamarin.Forms.Keyboard.Text });
            }
            // Power stays a picker here too; Format, manufacturer fields and BattVoltSR are never
            // added, so getFromUi leaves them untouched for this edition.
            if (properties.Power != null)
            {
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = properties.Power.items, ItemSelected = properties.Power.value });
            }            
        }
    }
}
