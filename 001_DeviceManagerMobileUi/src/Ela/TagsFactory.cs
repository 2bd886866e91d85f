/*
 * Builds the current tag object from JSON read from a tag and keeps it in one shared TagsFactory,
 * reached through getInstance. createTagFromJson decides whether the text holds one record, or a
 * configuration record followed by a values record. It splits the text to match, stores the raw
 * records in Json, and sets CurrentTag, plus CurrentConfig when there are two records. The other
 * public methods read or change these fields, so their results only have meaning after
 * createTagFromJson has run; until then CurrentTag is null. Type checks on CurrentTag choose how
 * the enable flag is read and written for each tag family.
 */
using ElaTagClassLibrary.ElaTags;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V200;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300;
using ElaTagClassLibrary.ElaTags.Common.Configuration;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using ElaTagClassLibrary.ElaTags.Quuppa.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Ela
{
    public class TagsFactory
    {
        private static TagsFactory instance = null;
        /// <summary>
        /// createTagFromJson looks for the first separator on Android and for the second on every
        /// other platform.
        /// </summary>
        private static string RECORD_SEPARATOR_ANDROID = "r/json";
        private static string RECORD_SEPARATOR_IOS = "}{";

        /// <summary>
        /// Holds the raw JSON records behind CurrentTag: one entry for a single record, or each
        /// record split from a combined text. In the split case createTagFromJson replaces this
        /// list object, so a reference kept from before still sees the old records.
        /// </summary>
        public List<string> Json = new List<string>();
        public object CurrentTag;
        public object CurrentConfig;

        public static TagsFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagsFactory();
            }
            return instance;
        }

        public void createTagFromJson(string json)
        {
            // Resetting CurrentConfig first stops a configuration from an earlier tag being paired
            // with this one, so isWleNfc, isBle1k and getTagVersion see only the new tag's state.
            Json.Clear();
            CurrentConfig = null;
            if (TagFactory.getInstance().isWirepas(json))
            {
                // Any occurrence of "2.0" in the text selects the single-record path, not only one
                // inside a version field.
                if (json.Contains("2.0"))
                {
                    CurrentTag = TagWleFactory.getInstance().getTag(json);
                    Json.Add(json);

                }
                else
                {
                    // Wirepas text is always split with the Android rules, whatever the platform.
                    // When no separator is found it falls back to a single record.
                    List<string> records = parseRecordAndroid(json);
                    Json = records;
                    if (records.Count >= 2)
                    {
                        CurrentConfig = TagWleFactory.getInstance().getConfig(records[0]);
                        // The values record is parsed with the firmware version read from the
                        // configuration record, so the configuration must be parsed first. Records
                        // after the second are kept in Json but are not parsed.
                        CurrentTag = TagWleFactory.getInstance().getvalues(((TagWleConfig)CurrentConfig).FirmwareVersion, records[1]);
                    }
                    else
                    {
                        // With fewer than two records, the whole text goes to the generic factory
                        // and CurrentConfig stays null.
                        CurrentTag = TagFactory.getInstance().getConfig(json);
                    }


                }
            }
            else
            {
                if (Device.RuntimePlatform == "Android")
                {
                    if (json.Contains(RECORD_SEPARATOR_ANDROID))
                    {
                        List<string> records = parseRecordAndroid(json);
                        Json = records;
                        CurrentConfig = TagBleFactory.getInstance().getConfig(records[0]);
                        CurrentTag = TagBleFactory.getInstance().getvalues(((TagBleConfig)CurrentConfig).FirmwareVersion, records[1]);
                    }
                    else
                    {
                        CurrentTag = TagFactory.getInstance().getConfig(json);
                        Json.Add(json);
                    }
                }
                else
                {
                    if (json.Contains(RECORD_SEPARATOR_IOS))
                    {
                        List<string> records = parseRecordIos(json);
                        Json = records;
                        CurrentConfig = TagBleFactory.getInstance().getConfig(records[0]);
                        CurrentTag = TagBleFactory.getInstance().getvalues(((TagBleConfig)CurrentConfig).FirmwareVersion, records[1]);
                    }
                    else
                    {
                        CurrentTag = TagFactory.getInstance().getConfig(json);
                        Json.Add(json);
                    }
                }
            }
        }

        public bool isWleNfc()
        {
            // True only when createTagFromJson took a two-record Wirepas path and stored a
            // TagWleConfig.
            if (CurrentConfig is TagWleConfig)
                return true;
            else
                return false;
        }

        public bool isBle1k()
        {
            // True only after a two-record Bluetooth path stored a TagBleConfig.
            if (CurrentConfig is TagBleConfig)
                return true;
            else
                return false;
        }

        public ElaTagTechno getTagTechno()
        {
            return TagFactory.getInstance().getTagTechno(CurrentTag);
        }

        public string getTagVersion()
        {
            // Reads the version from CurrentConfig when a two-record text was parsed, and from
            // CurrentTag otherwise.
            if (CurrentConfig == null)
            {
                return TagFactory.getInstance().getTagVersion(CurrentTag);
            }
            else
            {
                return TagFactory.getInstance().getTagVersion(CurrentConfig);
            }
            
        }

        public string getFirmVersion()
        {
            return TagFactory.getInstance().getTagFwRs(CurrentTag);

        }

        public string getTagActivation()
        {
            bool activationEnable = false;

            // The values types carry a plain bool. The other families are checked through their EN
            // property, which counts as enabled only when its text is exactly "1". A tag of no
            // listed type, or a null CurrentTag, is reported as disabled.
            if (CurrentTag is TagBleValues)
            {
                var tmp = (TagBleValues)CurrentTag;
                activationEnable = tmp.enable;
            }
            else if (CurrentTag is TagBle)
            {
                var tmp = CurrentTag as TagBle;
                // For a TagBleBase300, its own properties are cast to GenericProperties and copied
                // into the TagBle properties before EN is read, so this read also changes the tag
                // object.
                if (CurrentTag is TagBleBase300)
                    tmp.properties = (GenericProperties)(CurrentTag as TagBleBase300).properties;

                if (tmp.properties.EN.value.ToString().Equals("1"))
                    activationEnable = true;
                else
                    activationEnable = false;

            }
            else if (CurrentTag is TagLora)
            {
                var tmp = CurrentTag as TagLora;

                if (tmp.properties.EN.value.ToString().Equals("1"))
                {
                    activationEnable = true;
                }
                else
                {
                    activationEnable = false;
                }
            }
            else if (CurrentTag is TagQp)
            {
                var tmp = CurrentTag as TagQp;
                if (tmp.properties.EN.value.ToString().Equals("1"))
                {
                    activationEnable = true;
                }
                else
                {
                    activationEnable = false;
                }
            }
            else if (CurrentTag is TagWleValues)
            {
                var tmp = CurrentTag as TagWleValues;
                activationEnable = tmp.enable;
            }
            else if (CurrentTag is TagWle)
            {
                var tmp = CurrentTag as TagWle;
                if (tmp.properties.EN.value.ToString().Equals("1"))
                {
                    activationEnable = true;
                }
                else
                {
                    activationEnable = false;
                }
            }
            // Returns one of two fixed single-character strings, one for enabled and one for
            // disabled, rather than a bool.
            if (activationEnable)
                return "\uf00c";

            else
                return "\uf011";
        }

        public void changeTagState(bool enable)
        {
            // Mirrors getTagActivation: the values types take the bool, and the other families get
            // EN set to 1 or 0. Unlike getTagActivation, a TagWle is changed only when it is a
            // TagWleV110. Any other TagWle, or any unknown type, is left as it was.
            if (CurrentTag is TagBleValues)
            {
                var tmp = (TagBleValues)CurrentTag;
                tmp.enable = enable;
            }
            else if (CurrentTag is TagBle)
            {
                var tmp = CurrentTag as TagBle;
                if (enable)
                    tmp.properties.EN.value = 1;
                else
                    tmp.properties.EN.value = 0;
            }
            else if (CurrentTag is TagLora)
            {
                var tmp = CurrentTag as TagLora;
                if (enable)
                    tmp.properties.EN.value = 1;
                else
                    tmp.properties.EN.value = 0;
            }
            else if (CurrentTag is TagQp)
            {
                var tmp = CurrentTag as TagQp;
                if (enable)
                    tmp.properties.EN.value = 1;
                else
                    tmp.properties.EN.value = 0;
            }
            else if (CurrentTag is TagWleValues)
            {
                var tmp = CurrentTag as TagWleValues;
                tmp.enable = enable;
            }
            else if (CurrentTag is TagWleV110)
            {
                TagWle tmp = CurrentTag as TagWleV110;
                if (enable)
                    tmp.properties.EN.value = 1;
                else
                    tmp.properties.EN.value = 0;
            }
        }

        /// <summary>
        /// When "r/json" is present, splits on it and drops the last three characters of the first
        /// record. Otherwise it splits on "}{" and puts back the braces the split removed: "{a}{b}"
        /// gives "{a}" and "{b}". Only the first two records are repaired.
        /// </summary>
        private List<string> parseRecordAndroid(string text)
        {
            List<string> result = new List<string>();
            if (text.Contains(RECORD_SEPARATOR_ANDROID))
            {

                foreach (string record in text.Split(new string[] { RECORD_SEPARATOR_ANDROID }, StringSplitOptions.None))
                {
                    result.Add(record);
                }
                result[0] = result[0].Substring(0, (result[0].Length - 3));
                return result;
            }
            else
            {
                foreach (string record in text.Split(new string[] { "}{" }, StringSplitOptions.None))
                {
                    result.Add(record);
                }
                // A single record has no separator and is returned whole.
                if (result.Count < 2)
                {
                    return result;
                }
                result[0] = result[0] + "}";
                result[1] = "{" + result[1];
                return result;
            }
        }
        /// <summary>
        /// Splits on "}{". The first record loses its last three characters and then has "}{"
        /// appended; the other records are kept as split. createTagFromJson calls this only when
        /// the text contains "}{", so the first branch is the one taken from there.
        /// </summary>
        private List<string> parseRecordIos(string text)
        {
            List<string> result = new List<string>();
            if (text.Contains(RECORD_SEPARATOR_IOS))
            {

                foreach (string record in text.Split(new string[] { RECORD_SEPARATOR_IOS }, StringSplitOptions.None))
                {
                    result.Add(record);
                }
                result[0] = result[0].Substring(0, (result[0].Length - 3)) + RECORD_SEPARATOR_IOS;
                return result;
            }
            else
            {
                foreach (string record in text.Split(new string[] { "}{" }, StringSplitOptions.None))
                {
                    result.Add(record);
                }
                result[0] = result[0] + "}";
                result[1] = "{" + result[1];
                return result;
            }
        }
    }
}
