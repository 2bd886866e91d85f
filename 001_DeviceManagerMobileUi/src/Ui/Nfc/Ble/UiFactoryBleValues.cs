/*
 * Builds the editable list of Bluetooth settings shown for a tag, and after the user edits it,
 * copies the edited values back onto the tag. generateWidgets stores the hardware version, clears
 * the shared Items collection and hands off to one per-version builder. That builder appends a
 * header row and one Parameter row per setting, adding beacon and Eddystone sections only when
 * their identifiers are non-empty. getFromUi later dispatches on the stored version to the
 * matching reader, which walks the rows and assigns each row whose localized label it recognises
 * to the corresponding tag field. Because the reader is picked from the version saved by the
 * previous generateWidgets call, the two calls must come in that order on the single shared
 * instance. For versions 0.9 and 1.0.0 the layout is further chosen by whether the tag's log
 * interval is zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration;
using ElaTagClassLibrary.ElaTags.Nfc;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ui.Nfc.Ble
{
    /// <summary>
    /// Display and set Bluetooth configuration
    /// </summary>
    public class UiFactoryBleValues
    {
        /// <summary>
        /// Created lazily by getInstance. Every caller then shares this one object, and with it the
        /// Items collection and the saved version.
        /// </summary>
        private static UiFactoryBleValues instance;
        /// <summary>
        /// Hardware version recorded by the latest generateWidgets call. getFromUi branches on it,
        /// so it must describe the layout currently being edited.
        /// </summary>
        private string version = string.Empty;

        /// <summary>
        /// Ui Singleton
        /// </summary>
        /// <returns></returns>
        public static UiFactoryBleValues getInstance()
        {
            // The first call creates the object and later calls return that same object, so state
            // left by one caller is seen by the next.
            if (instance == null)
            {
                instance = new UiFactoryBleValues();
            }
            return instance;
        }

        /// <summary>
        /// Items for Bluetooth Tag
        /// </summary>
        public  System.Collections.ObjectModel.ObservableCollection<Parameter> Items = new System.Collections.ObjectModel.ObservableCollection<Parameter>();

        /// <summary>
        /// Power
        /// </summary>
        private List<object> PowerList = new List<object> { -40, -20, -16, -12, -8, -4, 0, 3, 4 };

        /// <summary>
        /// Format v0.3
        /// </summary>
        private List<object> FormatListv03 = new List<object> { "iBeacon", "Eddystone", "Id", "Temp"};
        
        /// <summary>
        /// Format v0.5
        /// </summary>
        private List<object> FormatListv05 = new List<object> { "Id", "T", "iBeacon", "Eddystone" };

        /// <summary>
        /// Format v0.9
        /// </summary>
        private List<object> FormatListv09Id = new List<object> { "Id", "iBeacon", "Eddystone" };

        /// <summary>
        /// Format v0.9 Sensor
        /// </summary>
        private List<object> FormatListv09Sensor = new List<object> { "Id", "T", "RHT", "MAG", "MOV", "ANG" };

        /// <summary>
        /// Generate Widget for Bluetooth Tag
        /// </summary>
        /// <param name="version">hardware version</param>
        /// <param name="tag">Tag Ble Values</param>
        /// <returns></returns>
        public ObservableCollection<Parameter> generateWidgets(string version, TagBleValues tag)
        {
            // Rows from any earlier build are dropped first. The collection returned below is this
            // same Items object, so anything bound to it sees the new rows in place of the old
            // ones.
            Items.Clear();
            // Saved for getFromUi, which must later pick the reader that matches the rows built
            // here.
            this.version = version;
            // Versions are matched exactly. 0.6, 0.7 and 0.8 share one layout, and 0.9 and 1.0.0
            // share another. A version that matches none of the keys adds no rows, so Items comes
            // back empty.
            if (version.Equals(TagBleFactory.KEY_VERSION_0_3))
            {
                this.generateBleWidgetsV03(tag);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_5))
            {
                this.generateBleWidgetsV05(tag);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_6) || version.Equals(TagBleFactory.KEY_VERSION_0_7) || version.Equals(TagBleFactory.KEY_VERSION_0_8))
            {
                this.generateBleWidgetsV06(tag);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_9) || version.Equals(TagBleFactory.KEY_VERSION_1_0_0))
            {
                // A zero log interval selects the Id layout, which has no logging rows. Any other
                // value, say 60, selects the sensor layout with log enable, log interval and
                // acceleration threshold rows.
                if (tag.log_interval == 0)
                {
                    this.generateBleWidgetsV09id(tag);
                }
                else
                {
                    this.generateBleWidgetsV09Sensor(tag);
                }
            }
            // Returns Items even when the builder added nothing, for example when the tag has no
            // name.
            return Items;
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag
        /// </summary>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        public TagBleValues getFromUi(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Branches on the version saved by generateWidgets rather than on anything in the tag,
            // so data must be the collection built by that call.
            if (version.Equals(TagBleFactory.KEY_VERSION_0_3))
            {
                tag = this.getFromUiV03(tag, data);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_5))
            {
                tag = this.getFromUiV05(tag, data);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_6) || version.Equals(TagBleFactory.KEY_VERSION_0_7) || version.Equals(TagBleFactory.KEY_VERSION_0_8))
            {
                tag = this.getFromUiV06(tag, data);
            }
            else if (version.Equals(TagBleFactory.KEY_VERSION_0_9) || version.Equals(TagBleFactory.KEY_VERSION_1_0_0))
            {
                // Uses the log interval the tag holds before any row is read, mirroring the choice
                // made in generateWidgets. A value typed into the sensor view's log interval row
                // only affects the next build: entering 0 there makes the next generateWidgets
                // show the Id layout.
                if (tag.log_interval == 0)
                {
                    tag = this.getFromUiV09id(tag, data);
                }
                else
                {
                    this.getFromUiV09sensor(tag, data);
                }
            }
            // The tag passed in comes back with the fields of recognised rows overwritten. For a
            // version matching no branch, this code leaves it as it was.
            return tag;
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag v0.3
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        private TagBleValues getFromUiV03(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Each row is matched by comparing its label with the localized name of each setting,
            // and the first matching branch wins. Rows with unknown labels are ignored, and tag
            // fields with no row keep their incoming values.
            foreach (Parameter item in data)
            {
                // Header rows set only Header, so their null label skips them here.
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        // The name row's text is copied as typed, with no conversion.
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        // Enable comes from the row's switch rather than its text value.
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        // The advertising row is free text entered on a numeric keyboard;
                        // ConverterNfc.toInt turns it into the integer interval.
                        tag.advertising_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        // The picker selection is one of the boxed PowerList integers and is
                        // converted back to int.
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        // The format is stored as the text of the selected FormatListv03 entry,
                        // e.g. "Eddystone".
                        tag.format = item.ItemSelected.ToString();
                    }
                }
            }
            return tag;
        }

        /// <summary>
        /// Generate all item for widgets BLE v0.3
        /// </summary>
        /// <param name="properties">ble properties</param>
        /// <returns>Widgets</returns>
        private void generateBleWidgetsV03(TagBleValues properties)
        {
            // A tag without a name gets no rows at all, so the caller receives an empty
            // collection.
            if (properties.name != null)
            {
                // Every layout starts with this Bluetooth header row, followed by the common
                // settings in a fixed order.
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.name, KeyboardType = Keyboard.Text});
                // The enable row carries its state in SwitchValue, which is where the readers look
                // for it.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = properties.enable });
                // The integer interval is shown as text, and the reader parses it back with
                // ConverterNfc.toInt.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.advertising_interval.ToString(), KeyboardType = Keyboard.Numeric });
                // The current power value is set as the selection alongside the PowerList choices,
                // which are the same for every version.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = PowerList, ItemSelected= properties.power  });
                // v0.3 uses its own format list and has no log interval or beacon rows, which is
                // why getFromUiV03 reads only these five settings.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = FormatListv03, ItemSelected = properties.format.ToString() });
            }
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag v0.5
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        private TagBleValues getFromUiV05(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Same label matching as getFromUiV03, extended with the log interval, beacon and
            // Eddystone fields.
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        // Parsed like the v0.3 interval; a row the reader does not find leaves
                        // advertising_interval unchanged.
                        tag.advertising_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC)))
                    {
                        // The log interval row exists from v0.5 onward and is parsed from text to
                        // int in the same way.
                        tag.log_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        // The text of the selected entry is taken from FormatListv05, whose order
                        // differs from the v0.3 list.
                        tag.format = item.ItemSelected.ToString();
                    }
                    else if (item.PropertieName.Contains(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        // This row's label is the major label followed by the minor label (see
                        // generateBleWidgetsV05), so it is found with Contains on the major part.
                        // Its single text value goes into majorminor.
                        tag.majorminor = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {
                        // The beacon and Eddystone fields are assigned only if their rows were
                        // built, that is, only if the tag had a non-empty uuid or nid when the
                        // rows were generated.
                        tag.uuid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        tag.nid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    { 
                        // bid is copied as typed text, like nid.
                        tag.bid = item.PropertieValue;
                    }
                }
            }
            return tag;
        }

        /// <summary>
        /// Generate all item for widgets BLE v0.5
        /// </summary>
        /// <param name="properties">ble properties</param>
        /// <returns>Widgets</returns>
        private void generateBleWidgetsV05(TagBleValues properties)
        {
            // A null name again yields no rows, including no beacon or Eddystone sections.
            if (properties.name != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.name, KeyboardType = Keyboard.Text});
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = properties.enable  });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.advertising_interval.ToString(), KeyboardType = Keyboard.Numeric });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = PowerList, ItemSelected= properties.power  });
                // FormatListv05 orders the formats differently from FormatListv03, offers "T"
                // where v0.3 had "Temp", and keeps iBeacon and Eddystone.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = FormatListv05, ItemSelected = properties.format.ToString() });
                // The log interval appears as a numeric-keyboard text row and is read back by
                // getFromUiV05.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC), PropertieValue = properties.log_interval.ToString(), KeyboardType = Keyboard.Numeric });
                // The beacon section appears only when the tag already has a non-empty uuid.
                // Otherwise neither the header nor its rows are added, and the reader leaves uuid
                // and majorminor untouched.
                if (properties.uuid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.BEACON });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID), PropertieValue = properties.uuid, KeyboardType = Keyboard.Text });
                    // One combined row holds major and minor together. Its label is the two
                    // localized names joined and its value is the single majorminor string, which
                    // is why getFromUiV05 matches it with Contains.
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR) + TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR), PropertieValue = properties.majorminor, KeyboardType = Keyboard.Text });
                }
                // Eddystone rows are added by the same rule, keyed on a non-empty nid.
                if (properties.nid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.EDDYSTONE });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID), PropertieValue = properties.nid, KeyboardType = Keyboard.Text });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID), PropertieValue = properties.bid, KeyboardType = Keyboard.Text});
                }
                
            }
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag v0.6,7,8
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        private TagBleValues getFromUiV06(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Unlike v0.5, major and minor are separate rows matched exactly and written to
            // separate fields.
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        tag.advertising_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC)))
                    {
                        // The log interval is an integer here; these versions are not split by log
                        // interval the way 0.9 and 1.0.0 are.
                        tag.log_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        // The format choices come from FormatListv05, which this layout reuses.
                        tag.format = item.ItemSelected.ToString();
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        tag.major = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR)))
                    {
                        // minor is stored as the row text; no numeric conversion happens in this
                        // class.
                        tag.minor = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {
                        tag.uuid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        tag.nid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    {
                        tag.bid = item.PropertieValue;
                    }
                }
            }
            return tag;
        }

        /// <summary>
        /// Generate all item for widgets BLE v0.6,7,8
        /// </summary>
        /// <param name="properties">ble properties</param>
        /// <returns>Widgets</returns>
        private void generateBleWidgetsV06(TagBleValues properties)
        {
            if (properties.name != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                // The common rows match those of v0.5, so the readers share their first branches.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.name, KeyboardType = Keyboard.Text});
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = properties.enable  });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.advertising_interval.ToString(), KeyboardType = Keyboard.Numeric });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = PowerList, ItemSelected= properties.power  });
                // Versions 0.6 to 0.8 reuse the v0.5 format choices.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = FormatListv05, ItemSelected = properties.format.ToString() });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC), PropertieValue = properties.log_interval.ToString(), KeyboardType = Keyboard.Numeric });
                // The beacon section still depends on a non-empty uuid, as in v0.5.
                if (properties.uuid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.BEACON });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID), PropertieValue = properties.uuid, KeyboardType = Keyboard.Text});
                    // Major and minor get their own rows here, matching the separate fields read
                    // by getFromUiV06.
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR), PropertieValue = properties.major, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR), PropertieValue = properties.minor, KeyboardType = Keyboard.Text});
                }
                // Eddystone rows follow the beacon rows, so a tag with both identifiers shows
                // Bluetooth, Beacon, then Eddystone sections.
                if (properties.nid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.EDDYSTONE });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID), PropertieValue = properties.nid, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID), PropertieValue = properties.bid, KeyboardType = Keyboard.Text});
                }
                
            }
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag v0.9 format Id
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        private TagBleValues getFromUiV09id(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Reads the Id layout. It has no log interval row, so the tag's log_interval keeps the
            // value that made getFromUi choose this reader.
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        tag.d_advertising_interval = ConverterNfc.toDouble(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        // The format text comes from FormatListv09Id, so only Id, iBeacon or
                        // Eddystone can be selected here.
                        tag.format = item.ItemSelected.ToString();
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        tag.major = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR)))
                    {
                        tag.minor = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {
                        // uuid, nid and bid are written only when their section was built from a
                        // non-empty value.
                        tag.uuid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        tag.nid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    {
                        tag.bid = item.PropertieValue;
                    }
                }
            }
            return tag;
        }

        /// <summary>
        /// Generate all item for widgets BLE v0.9
        /// </summary>
        /// <param name="properties">ble properties</param>
        /// <returns>Widgets</returns>
        private void generateBleWidgetsV09id(TagBleValues properties)
        {
            if (properties.name != null)
            {
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.name, KeyboardType = Keyboard.Text});
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = properties.enable  });
                // Shows d_advertising_interval, the same field getFromUiV09id writes back;
                // advertising_interval is not shown in this layout.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.d_advertising_interval.ToString(), KeyboardType = Keyboard.Numeric });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = PowerList, ItemSelected= properties.power  });
                // The Id layout offers only the Id, iBeacon and Eddystone formats.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = FormatListv09Id, ItemSelected = properties.format.ToString() });

                // Beacon rows are gated on a non-empty uuid, as in the earlier layouts.
                if (properties.uuid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.BEACON });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID), PropertieValue = properties.uuid, KeyboardType = Keyboard.Text });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR), PropertieValue = properties.major, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR), PropertieValue = properties.minor, KeyboardType = Keyboard.Text});
                }
                // Eddystone rows are gated on a non-empty nid.
                if (properties.nid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.EDDYSTONE });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID), PropertieValue = properties.nid, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID), PropertieValue = properties.bid, KeyboardType = Keyboard.Text});
                }
                
            }
        }

        /// <summary>
        /// Retrieve data and send Bluetooth Tag v0.9 Sensor Format
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="data">view</param>
        /// <returns>Updated Tag</returns>
        private TagBleValues getFromUiV09sensor(TagBleValues tag, ObservableCollection<Parameter> data)
        {
            // Sensor-layout reader: besides the Id-layout fields, it reads the log enable switch,
            // the log interval and the acceleration threshold.
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME)))
                    {
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE)))
                    {
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING)))
                    {
                        // Like the Id layout, the sensor layout keeps the advertising interval as
                        // a double.
                        tag.d_advertising_interval = ConverterNfc.toDouble(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER)))
                    {
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC)))
                    {
                        // A zero entered here changes which layout and reader are used on the next
                        // round, since both generateWidgets and getFromUi branch on log_interval.
                        tag.log_interval = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT)))
                    {
                        // The format text is one of the six FormatListv09Sensor entries.
                        tag.format = item.ItemSelected.ToString();
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR)))
                    {
                        tag.major = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR)))
                    {
                        tag.minor = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID)))
                    {
                        tag.uuid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID)))
                    {
                        tag.nid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID)))
                    {
                        tag.bid = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE)))
                    {
                        // Log enable comes from a switch row, like the Bluetooth enable.
                        tag.log_enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES)))
                    {
                        // The threshold is stored as the raw row text, not converted to a number.
                        tag.acceleartionThreshold = item.PropertieValue;
                    }
                }
            }
            return tag;
        }

        /// <summary>
        /// Generate all item for widgets BLE v0.9 Sensor Format
        /// </summary>
        /// <param name="properties">ble properties</param>
        /// <returns>Widgets</returns>
        private void generateBleWidgetsV09Sensor(TagBleValues properties)
        {
            if (properties.name != null)
            {
                // Shares the Id layout's common rows, then adds the logging rows before the
                // optional sections.
                Items.Add(new Parameter { Header = HeaderConstants.BLUETOOTH });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NAME), PropertieValue = properties.name, KeyboardType = Keyboard.Text});
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ENABLE), SwitchValue = properties.enable  });
                // Shows the double interval that getFromUiV09sensor writes back.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ADVERTISING), PropertieValue = properties.d_advertising_interval.ToString(), KeyboardType = Keyboard.Numeric });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_POWER), ItemSource = PowerList, ItemSelected = properties.power });
                // The sensor layout offers six formats: the Id and T entries plus RHT, MAG, MOV
                // and ANG, and no iBeacon or Eddystone entry.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_FORMAT), ItemSource = FormatListv09Sensor, ItemSelected = properties.format.ToString() });
                // The logging rows appear only in this layout, matching the extra fields read by
                // getFromUiV09sensor.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE), SwitchValue = properties.log_enable });
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_LOG_REC), PropertieValue = properties.log_interval.ToString(), KeyboardType = Keyboard.Numeric });
                // The threshold is shown through ToString with a text keyboard and comes back as
                // text.
                Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_ACC_THRES), PropertieValue = properties.acceleartionThreshold.ToString(), KeyboardType = Keyboard.Text });

                // Beacon rows follow the same non-empty uuid rule as every other layout.
                if (properties.uuid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.BEACON });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_UUID), PropertieValue = properties.uuid, KeyboardType = Keyboard.Text });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MAJOR), PropertieValue = properties.major, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_MINOR), PropertieValue = properties.minor, KeyboardType = Keyboard.Text});
                }
                // Eddystone rows come last, after the beacon rows, when nid is non-empty.
                if (properties.nid != string.Empty)
                {
                    Items.Add(new Parameter { Header = HeaderConstants.EDDYSTONE });
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_NID), PropertieValue = properties.nid, KeyboardType = Keyboard.Text});
                    Items.Add(new Parameter { PropertieName = TagBleConstants.getLocalizedParameterName(TagBleConstants.KEY_TAG_BLE_BID), PropertieValue = properties.bid, KeyboardType = Keyboard.Text});
                }
                
            }
        }


    }
}
