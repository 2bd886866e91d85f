/*
 * Builds, checks and reads back the editable parameter rows for Wirepas tags, with the rows
 * depending on the firmware version that TagsFactory reports. generateWidgets fills the shared
 * Items collection from a TagWleValues object in three sections: Wirepas, network and Bluetooth.
 * validParams checks a row list and returns the name of the first row that fails. getFromUi copies
 * row values back into a TagWleValues. Every stage finds a row by comparing its PropertieName with
 * the localized name of a TagWleConstants key, so a row must keep the name it was generated with.
 * The V100 to V103 family and V006 fill different TagWleValues fields and use different row kinds
 * (text field, picker or switch) for the same setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using ElaTagClassLibrary.ElaTags.Wirepas;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration;
using DeviceManagerMobileUi.Constants;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ui.Nfc.Wirepas
{
    public class UiFactoryWleV100
    {
        /// <summary>
        /// Single shared instance, created lazily by getInstance. Items lives on it, so every
        /// caller works on the same row collection.
        /// </summary>
        private static UiFactoryWleV100 instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so the Items contents carry over from one caller to the next.
        /// </summary>
        public static UiFactoryWleV100 getInstance()
        {
            if (instance == null)
            {
                instance = new UiFactoryWleV100();
            }
            return instance;
        }

        /// <summary>
        /// Shared output of the generate methods. generateWidgets clears it before refilling. The
        /// individual generate*Widgets methods only append, so calling one of them on its own adds
        /// rows after whatever is already there.
        /// </summary>
        public ObservableCollection<Parameter> Items = new ObservableCollection<Parameter>();

        /// <summary>
        /// Checks each named row against the rule for its key and returns the PropertieName of the
        /// first row that fails, or an empty string if none fails. isValid is combined with &amp;=
        /// across rows, but the method returns as soon as it turns false, so the returned name is
        /// always the row whose own check failed. Example: if the PMIN row passes and the PMAX row
        /// fails, PMAX's localized name is returned and later rows are not checked.
        /// </summary>
        public string validParams(ObservableCollection<Parameter> data)
        {
            bool isValid = true;
            // Supplies the firmware version for the branches below, so the rule a row gets depends
            // on both its name and this version.
            var tagsFactory = TagsFactory.getInstance();

            foreach (Parameter p in data)
            {
                // Rows with a null name are skipped. The section header rows built by the generate
                // methods set only Header.
                if (p.PropertieName != null)
                {
                    //Wirepas
                    if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN)))
                    {
                        // This first chain has no version guard, so PMIN, ID, address, channel,
                        // mode and the rest are checked whatever the firmware. PMIN, PMAX and mode
                        // text is converted with ConverterNfc.toInt before the rule sees it.
                        // Threshold, ID, address and channel go to their rules as raw strings.
                        isValid &= TagWleRules.matchEnablePmin(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX)))
                    {
                        isValid &= TagWleRules.matchEnablePmax(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD)))
                    {
                        isValid &= TagWleRules.matchThresold(p.PropertieValue);
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID)))
                    {
                        isValid &= TagWleRules.matchTagNameId(p.PropertieValue);
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS)))
                    {
                        isValid &= TagWleRules.matchWirepasAddress(p.PropertieValue);
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL)))
                    {
                        isValid &= TagWleRules.matchTagChannel(p.PropertieValue);
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_100)))
                    {
                        // On V101 to V103 the class row is a picker, so the chosen ItemSelected
                        // object is validated. On other versions it is typed text, converted with
                        // ConverterNfc.toHexa first. This split matches the row kinds built in
                        // generateNetworkWidgets.
                        if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                        {
                            isValid &= TagWleRules.matchTagClass(p.ItemSelected);
                        }
                        else
                        {
                            isValid &= TagWleRules.matchTagClass(ConverterNfc.toHexa(p.PropertieValue));
                        }
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MODE)))
                    {
                        isValid &= TagWleRules.matchTagMode(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V100)))
                    {
                        // Role follows the same split as class: the picker selection on V101 to
                        // V103, the raw typed text otherwise.
                        if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                        {
                            isValid &= TagWleRules.matchTagRole(p.ItemSelected);
                        }
                        else
                        {
                            isValid &= TagWleRules.matchTagRole(p.PropertieValue);
                        }
                    }

                    //BLUETOOTH
                    if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V100) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                    {
                        // This second chain runs independently of the first, so a row can be
                        // tested by both. The BLE name rule from TagBluetoothRules applies only to
                        // the V100 to V103 family.
                        if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME)))
                        {
                            isValid &= TagBluetoothRules.matchName(p.PropertieValue);
                        }
                    }
                    else if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V006))
                    {
                        // The old emit-period key is generated only for V006, so its rule is tied
                        // to that version here too.
                        if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD)))
                        {
                            isValid &= TagWleRules.matchWirepasBleEmitPeriodOld(ConverterNfc.toInt(p.PropertieValue));
                        }
                    }
                    // A third chain checks these keys on every version, with no version test. Rows
                    // that exist only on one firmware simply never match on the others.
                    if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD)))
                    {
                        isValid &= TagWleRules.matchWirepasBleEmitPeriod(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PERIOD)))
                    {
                        isValid &= TagWleRules.matchEnablePeriod(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_OLD)))
                    {
                        isValid &= TagWleRules.matchTagRoleOld(ConverterNfc.toInt(p.PropertieValue));
                    }
                    else if (p.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG)))
                    {
                        isValid &= TagWleRules.matchTagNodeRoleFlag(p.PropertieValue);
                    }

                    // Checked after all three chains, so a row has been tested by every rule that
                    // matches its name before the method stops on it.
                    if (!isValid)
                    {
                        return p.PropertieName;
                    }
                }
            }
            // Reached when no row failed, including when the list is empty or holds only unnamed
            // rows.
            return string.Empty;
        }

        #region **VALUES FROM UI**

        /// <summary>
        /// Copies row values into the supplied tag field by field and returns that same object.
        /// Fields with no matching row keep their previous values. Values are converted here but
        /// not checked; the rules live in validParams.
        /// </summary>
        public TagWleValues getFromUi(TagWleValues tag, ObservableCollection<Parameter> data)
        {
            var tagsFactory = TagsFactory.getInstance();

            foreach (Parameter item in data)
            {
                if (item.PropertieName != null)
                {
                    //Wirepas
                    if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V100) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                    {
                        // Inside the V100 to V103 check, values go to the v100_ and v101_ fields
                        // and to format and enableRtls. The else branch of that check handles
                        // every other version.
                        if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN)))
                        {
                            tag.v100_pmin = ConverterNfc.toInt(item.PropertieValue);
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX)))
                        {
                            tag.v100_pmax = ConverterNfc.toInt(item.PropertieValue);
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD)))
                        {
                            // Threshold stays a string, matching its text keyboard in
                            // generateWirepasWidgets and the string rule in validParams.
                            tag.v100_threshold = item.PropertieValue;
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID)))
                        {
                            tag.v100_id = item.PropertieValue;
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS)))
                        {
                            tag.v100_add = item.PropertieValue;
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL)))
                        {
                            tag.v100_chan = item.PropertieValue;
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_100)))
                        {
                            // Class mirrors the row kinds from generateNetworkWidgets. V101 to
                            // V103 store the picker choice as text in v101_class. V100 parses the
                            // typed text with toInt into the separate integer field v100_class.
                            if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                            {
                                tag.v101_class = item.ItemSelected.ToString();
                            }
                            else
                            {
                                tag.v100_class = ConverterNfc.toInt(item.PropertieValue);
                            }
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V100)))
                        {
                            // Role uses the same split, but both branches write the one string
                            // field v100_role: the picker choice's ToString() on V101 to V103, the
                            // typed text on V100.
                            if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                            {
                                tag.v100_role = item.ItemSelected.ToString();
                            }
                            else
                            {
                                tag.v100_role = item.PropertieValue;
                            }
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE)))
                        {
                            // The enable state comes from the 0/1/2 picker built in
                            // generateBluetoothWidgets. The selected object is passed through
                            // ConverterNfc.toInt and stored in v100_ble_enabe; for example,
                            // picking 2 hands 2 to toInt.
                            tag.v100_ble_enabe = ConverterNfc.toInt(item.ItemSelected);
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD)))
                        {
                            // The advertising interval is typed text parsed with toInt. The same
                            // key is checked with matchWirepasBleEmitPeriod in validParams' third
                            // chain.
                            tag.v100_ble_adverting_interval = ConverterNfc.toInt(item.PropertieValue);
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER)))
                        {
                            // Power is picked from -8, -4, 0 or 4 and converted the same way into
                            // v100_ble_power.
                            tag.v100_ble_power = ConverterNfc.toInt(item.ItemSelected);
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT)))
                        {
                            tag.format = item.ItemSelected.ToString();
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101)))
                        {
                            // The V101 RTLS switch and the V006 RTLS switch use different keys,
                            // but both end up in enableRtls.
                            tag.enableRtls = item.SwitchValue;
                        }
                        else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME)))
                        {
                            tag.v100_ble_name = item.PropertieValue;
                        }
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS)))
                    {
                        // Reached for any version outside V100 to V103, not only V006. The rows
                        // that feed these legacy fields (bleName, period, name, network_id and the
                        // rest) are generated only on V006.
                        tag.enableRtls = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME)))
                    {
                        tag.bleName = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PERIOD)))
                    {
                        tag.period = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID)))
                    {
                        tag.name = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS)))
                    {
                        tag.network_id = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL)))
                    {
                        tag.network_channel = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_OLD)))
                    {
                        tag.node_role = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG)))
                    {
                        tag.node_role_flag = item.PropertieValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE)))
                    {
                        // On legacy firmware BLE enable is a switch, so its SwitchValue goes into
                        // bleAdv rather than an integer state.
                        tag.bleAdv = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD)))
                    {
                        // advRec receives the old emit period, parsed from text with toInt.
                        tag.advRec = ConverterNfc.toInt(item.PropertieValue);
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER)))
                    {
                        // Same power picker values as the newer family, stored in the legacy power
                        // field.
                        tag.power = ConverterNfc.toInt(item.ItemSelected);
                    }

                    // Enable and mode sit outside the version chain, so they are read on every
                    // version. The enable row exists only when the Wirepas section was generated.
                    // The mode row is always generated.
                    if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE)))
                    {
                        tag.enable = item.SwitchValue;
                    }
                    else if (item.PropertieName.Equals(TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MODE)))
                    {
                        tag.mode = ConverterNfc.toInt(item.PropertieValue);
                    }
                }
            }
            // The argument itself, now updated, is returned.
            return tag;
        }

        #endregion

        #region **GENERATE WIDGETS**

        /// <summary>
        /// Rebuilds the whole list: clears the shared Items, then appends the Wirepas, network and
        /// Bluetooth sections in that order, so the headers appear in that sequence. The returned
        /// collection is the same Items instance each time, so anything bound to it sees the
        /// refill.
        /// </summary>
        public ObservableCollection<Parameter> generateWidgets(TagWleValues tag)
        {
            Items.Clear();
            generateWirepasWidgets(tag);
            generateNetworkWidgets(tag);
            generateBluetoothWidgets(tag);
            return Items;
        }

        /// <summary>
        /// Appends the Wirepas section. The whole section, header included, is left out when
        /// accThres is null, even though accThres itself is not shown as a row. For versions other
        /// than V100 to V103 and V006, only the header and the enable switch are added.
        /// </summary>
        public void generateWirepasWidgets(TagWleValues properties)
        {
            if (properties.accThres != null)
            {
                var tagsFactory = TagsFactory.getInstance();
                //HEADER
                Items.Add(new Parameter
                {
                    Header = HeaderConstants.WIREPAS
                });
                //ENABLE
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE),
                    SwitchValue = properties.enable
                });

                // The V100 to V103 family gets numeric PMIN and PMAX fields and a text threshold.
                // V101 to V103 add a format picker and an RTLS switch on top.
                if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V100) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                {
                    //PMIN
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMIN),
                        PropertieValue = properties.v100_pmin.ToString(),
                        KeyboardType = Keyboard.Numeric
                    });
                    //PMAX
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PMAX),
                        PropertieValue = properties.v100_pmax.ToString(),
                        KeyboardType = Keyboard.Numeric
                    });
                    //THRESHOLD
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_V100_THRESHOLD),
                        PropertieValue = properties.v100_threshold,
                        KeyboardType = Keyboard.Text
                    });
                    // Format offers the FirmEla.WP_101_FORMAT list, and getFromUi reads the choice
                    // back with ItemSelected.ToString().
                    if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                    {
                        //FORMAT
                        Items.Add(new Parameter
                        {
                            PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_FORMAT),
                            ItemSource = FirmEla.WP_101_FORMAT,
                            ItemSelected = properties.format
                        });
                        //RTLS
                        Items.Add(new Parameter
                        {
                            PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101),
                            SwitchValue = properties.enableRtls
                        });
                    }
                }
                else if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V006))
                {
                    // V006 uses its own RTLS key and a period field. getFromUi's legacy branch
                    // reads both back, and validParams checks period with matchEnablePeriod.
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS),
                        SwitchValue = properties.enableRtls
                    });
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_PERIOD),
                        PropertieValue = properties.period.ToString(),
                        KeyboardType = Keyboard.Text
                    });
                }
            }
        }

        /// <summary>
        /// Appends the network section. The header and the final mode row are added for every
        /// version, and the rows between depend on firmware. A version outside V100 to V103 and
        /// V006 gets only the header and mode.
        /// </summary>
        public void generateNetworkWidgets(TagWleValues properties)
        {
            var tagsFactory = TagsFactory.getInstance();

            //HEADER
            Items.Add(new Parameter
            {
                Header = HeaderConstants.NETWORK
            });
            // The V100 family shares ID, address and channel text fields backed by v100_id,
            // v100_add and v100_chan.
            if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V100) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
            {
                //NAME ID
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID),
                    PropertieValue = properties.v100_id,
                    KeyboardType = Keyboard.Text
                });
                //ADRESS
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS),
                    PropertieValue = properties.v100_add,
                    KeyboardType = Keyboard.Text
                });
                //CHANNEL 
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL),
                    PropertieValue = properties.v100_chan,
                    KeyboardType = Keyboard.Text
                });
                // From V101 on, class and role are pickers over fixed FirmEla lists. This is why
                // validParams and getFromUi read ItemSelected for them on those versions, while
                // V100 keeps numeric text fields.
                if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
                {
                    //CLASS
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_100),
                        ItemSource = FirmEla.WP_101_CLASS,
                        ItemSelected = properties.v101_class
                    });
                    //ROLE
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V100),
                        ItemSource = FirmEla.WP_101_ROLE,
                        ItemSelected = properties.v100_role
                    });
                }
                else
                {
                    //CLASS
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CLASS_100),
                        PropertieValue = properties.v100_class.ToString(),
                        KeyboardType = Keyboard.Numeric
                    });
                    //ROLE
                    Items.Add(new Parameter
                    {
                        PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_V100),
                        PropertieValue = properties.v100_role,
                        KeyboardType = Keyboard.Numeric
                    });
                }
            }
            else if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V006))
            {
                //NAME ID
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ID),
                    PropertieValue = properties.name,
                    KeyboardType = Keyboard.Text
                });
                //ADRESS
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ADDRESS),
                    PropertieValue = properties.network_id,
                    KeyboardType = Keyboard.Text
                });
                //CHANNEL 
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_CHANNEL),
                    PropertieValue = properties.network_channel,
                    KeyboardType = Keyboard.Text
                });
                //ROLE
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_ROLE_OLD),
                    PropertieValue = properties.node_role,
                    KeyboardType = Keyboard.Text
                });
                //ROLE FLAG 
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG),
                    PropertieValue = properties.node_role_flag,
                    KeyboardType = Keyboard.Text
                });
            }
            //MODE
            Items.Add(new Parameter
            {
                PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_MODE),
                PropertieValue = properties.mode.ToString(),
                KeyboardType = Keyboard.Numeric
            });
        }

        /// <summary>
        /// Appends the Bluetooth section, with the header always present. V100 to V103 use a
        /// three-value enable-state picker and V006 a plain switch. Both offer the same
        /// transmit-power choices. Other versions get the header alone.
        /// </summary>
        public void generateBluetoothWidgets(TagWleValues properties)
        {
            var tagsFactory = TagsFactory.getInstance();
            //HEADER
            Items.Add(new Parameter
            {
                Header = HeaderConstants.BLUETOOTH
            });

            // This family's name, enable state and interval are read back into the v100_ble_*
            // fields. The name is checked by TagBluetoothRules.matchName in validParams only on
            // these versions.
            if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V100) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V101) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V102) || tagsFactory.getTagVersion().Contains(FirmEla.WLE_V103))
            {
                //BT ENABLED
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE),
                    ItemSource = new List<Object>() { 0, 1, 2 },
                    ItemSelected = properties.v100_ble_enabe
                });
                //BT CHARACTERISTIC NAME HEADER 8
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME),
                    PropertieValue = properties.v100_ble_name,
                    KeyboardType = Keyboard.Text
                });
                //BT ADVERT INTERVAL
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD),
                    PropertieValue = properties.v100_ble_adverting_interval.ToString(),
                    KeyboardType = Keyboard.Numeric
                });
                //BT TX POWER
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER),
                    ItemSource = new List<Object>() { -8, -4, 0, 4 },
                    ItemSelected = properties.v100_ble_power
                });
            }
            else if (tagsFactory.getTagVersion().Contains(FirmEla.WLE_V006))
            {
                //BLUETOOTH
                //BT ENABLED
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE),
                    SwitchValue = properties.bleAdv
                });
                //BT CHARACTERISTIC NAME HEADER 8
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_NAME),
                    PropertieValue = properties.bleName.ToString(),
                    KeyboardType = Keyboard.Numeric
                });
                //BT ADVERT INTERVAL
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD),
                    PropertieValue = properties.advRec.ToString(),
                    KeyboardType = Keyboard.Numeric
                });
                //BT TX POWER
                Items.Add(new Parameter
                {
                    PropertieName = TagBleConstants.getLocalizedParameterName(TagWleConstants.KEY_TAG_WP_BLE_POWER),
                    ItemSource = new List<Object>() { -8, -4, 0, 4 },
                    ItemSelected = properties.power
                });
            }
        }

        #endregion
    }
}
