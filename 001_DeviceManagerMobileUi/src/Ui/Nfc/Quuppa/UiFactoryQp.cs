/*
 * Turns a Quuppa tag's properties into a flat list of editable UI rows, then reads the edited rows
 * back into that tag. generateWidgets clears the shared Items collection and fills it with an ELA
 * section and then a Quuppa section, adding one row for each property the tag reports. validParams
 * checks the edited rows, and getFromUi writes them into tag.properties. Rows are found only by
 * their localized label, so each method looks the label up the same way and skips rows that have
 * none. getInstance returns one object that owns Items, so each call to generateWidgets refills
 * the collection that earlier callers still hold.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Quuppa;
using ElaTagClassLibrary.ElaTags.Quuppa.Configuration;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ui.Nfc.Quuppa
{
    public class UiFactoryQp
    {
        private static UiFactoryQp instance;
        /// <summary>
        /// These are the rows for the current tag. generateWidgets clears and refills them in
        /// place, so bound views see the change through ObservableCollection notifications.
        /// </summary>
        public ObservableCollection<Parameter> Items = new ObservableCollection<Parameter>();

        public static UiFactoryQp getInstance()
        {
            if (instance == null)
                instance = new UiFactoryQp();
            return instance;
        }


        /// <summary>
        /// Returns the localized label of the first row that fails its rule, or string.Empty if
        /// none fails. Only the name and acceleration-threshold rows are checked. For example, with
        /// rows [header, name failing matchTagName, threshold], the method returns the name label
        /// and never evaluates the threshold row.
        /// </summary>
        public string validParams(ObservableCollection<Parameter> data)
        {
            bool valid = true;
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                { 

                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_NAME)))
                    valid &= TagQpRules.matchTagName(item.PropertieValue);

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_TH)))
                    {
                        // For tag versions listed in FirmEla.QP_ACC_INT, the threshold is
                        // converted to int and checked by the 110 rule. Other versions check the
                        // raw text. getFromUi repeats this same version test to decide which type
                        // it stores.
                        if (FirmEla.QP_ACC_INT.Contains(TagsFactory.getInstance().getTagVersion()))
                    valid &= TagQpRules.matchAccThreshold110(ConverterNfc.toInt(item.PropertieValue));
                        else
                    valid &= TagQpRules.matchAccThreshold(item.PropertieValue);
                    }

                    // Unchecked rows leave valid true, so this fires only on the row that just
                    // failed.
                    if (valid == false)
                        return item.PropertieName;
                }
            }
            return string.Empty;
        }




        /// <summary>
        /// Writes each labelled row back into tag.properties in place and returns that same object.
        /// Switch rows go through toInt(SwitchValue), and the move-latency picker goes through
        /// toInt(ItemSelected). The MAC row and unknown labels are ignored. No rule is checked
        /// here.
        /// </summary>
        public TagQp.Properties getFromUi(TagQp tag, ObservableCollection<Parameter> data)
        {
            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                { 
                
                if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_NAME)))

                    tag.properties.Name.value = item.PropertieValue;
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ENABLE)))
                    tag.properties.EN.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.SwitchValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_EN)))
                    tag.properties.AccEN.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.SwitchValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_TH)))
                    {
                        // Must match the version test in validParams: versions in QP_ACC_INT store
                        // an int, and others keep the text as entered.
                        if (FirmEla.QP_ACC_INT.Contains(TagsFactory.getInstance().getTagVersion()))
                    tag.properties.AccThresh.value = ConverterNfc.toInt(item.PropertieValue);
                        else
                    tag.properties.AccThresh.value = item.PropertieValue;
                    }

                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_STORAGE_LS)))
                    tag.properties.StorageLS.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.SwitchValue);
                else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_MOV_LAT)))
                    tag.properties.MovLat.value = DeviceManagerMobileUi.Utils.ConverterNfc.toInt(item.ItemSelected);
                }
            }

            return tag.properties;
        }

        /// <summary>
        /// Clears Items first so rows from a previously shown tag do not remain. It returns the
        /// shared collection itself, not a copy.
        /// </summary>
        public ObservableCollection<Parameter> generateWidgets(TagQp tag)
        {
            this.Items.Clear();
            this.generateElaWidgets(tag.properties);
            this.generateQuuppaWidgets(tag.properties);
            return this.Items;
        }

        /// <summary>
        /// Always adds the ELA header, then adds a row for each of name, enable and MAC that is
        /// non-null.
        /// </summary>
        public void generateElaWidgets(TagQp.Properties properties)
        {
            this.Items.Add(new Parameter
            {
                Header = DeviceManagerMobileUi.Constants.HeaderConstants.ELA
            });

            if (properties.Name != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_NAME),
                    PropertieValue = properties.Name.value.ToString(),
                    KeyboardType = Keyboard.Text
                });
            }

            if (properties.EN != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ENABLE),
                    SwitchValue = DeviceManagerMobileUi.Utils.ConverterNfc.toBool(properties.EN.value.ToString())
                });
            }

            // MAC goes into PropertieValueRead, which getFromUi never reads, so it is display
            // only.
            if (properties.MacAddr != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_MAC_ADD),
                    PropertieValueRead = properties.MacAddr.value.ToString(),
                });
            }
        }

        /// <summary>
        /// The Quuppa header is added even when none of the properties below exist.
        /// </summary>
        public void generateQuuppaWidgets(TagQp.Properties properties)
        {
            this.Items.Add(new Parameter
            {
                Header = DeviceManagerMobileUi.Constants.HeaderConstants.QUUPPA
            })  ;

            if (properties.AccEN != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_EN),
                    SwitchValue = DeviceManagerMobileUi.Utils.ConverterNfc.toBool(properties.AccEN.value.ToString())
                });
            }

            if (properties.AccThresh != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_ACC_TH),
                    PropertieValue = properties.AccThresh.value.ToString(),
                    KeyboardType = Keyboard.Text
                });
            }

            if (properties.StorageLS != null)
            {
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_STORAGE_LS),
                    SwitchValue = DeviceManagerMobileUi.Utils.ConverterNfc.toBool(properties.StorageLS.value.ToString())
                }) ;

            }

            if (properties.MovLat != null)
            {
                // The explicit cast needs MovLat.items to be a List<object> at runtime. getFromUi
                // converts the selection back with toInt.
                this.Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagQpConstants.KEY_TAG_QP_MOV_LAT),
                    ItemSource = (List<object>) properties.MovLat.items,
                    ItemSelected = properties.MovLat.value
                });
            }
        }
    }
}
